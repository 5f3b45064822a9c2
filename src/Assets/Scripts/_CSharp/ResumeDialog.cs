/*
 * Shows a centred pause box with a Resume button. Activate stops game time, disables the escape
 * menu and quick help, and outside EVA number 6 also disables the briefing and mouse look. It also
 * tells the state object to hide the interface. Deactivate reverses each step and then disables
 * this component. Awake must run before either call, since both rely on the components and state
 * object it fetches.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ResumeDialog : MonoBehaviour {
    private int GROUP_WIDTH;
    private int GROUP_HEIGHT;

    private int evaNum;

    private bool isActive;

    private MissionBriefing briefing;
    private EscMenu escapeMenu;
    private object freeMouseLook;
    private LevelInfo info;
    private QuickHelp qh;
    private object state;
    private Achievements achievements;

    public AudioSource clickSound;
    
    public ResumeDialog() {
        GROUP_WIDTH = 150;
        GROUP_HEIGHT = 90;
        
        isActive = false;
    }

    public void Awake() {
        briefing = (MissionBriefing)GetComponent(typeof(MissionBriefing));
        escapeMenu = (EscMenu)GetComponent(typeof(EscMenu));
        freeMouseLook = GetComponent("FreeMouseLook");
        info = (LevelInfo)GetComponent(typeof(LevelInfo));
        qh = GetComponent<QuickHelp>();
        state = info.GetStateObject();
        achievements = (Achievements)GetComponent(typeof(Achievements));
        
        evaNum = info.GetEVANumber();
    }
    
    public void OnGUI() {
        if (isActive) {
            GUI.BeginGroup (new Rect (
                Screen.width / 2 - GROUP_WIDTH / 2,
                Screen.height / 2 - GROUP_HEIGHT / 2,
                GROUP_WIDTH,
                GROUP_HEIGHT
                ));
            
            GUI.Box (new Rect(0, 0, GROUP_WIDTH, GROUP_HEIGHT), "\nGame Paused");
            
            // A button click or a released R key both resume, and the event is used so no other
            // GUI code acts on that R release.
            if (GUI.Button(new Rect (
                GROUP_WIDTH / 2 - 45,
                50,
                90,
                25
                ), "Resume") ||
                Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.R) {
                    Event.current.Use();
                    clickSound.Play();
                    Deactivate();
            }
            
            GUI.Label(new Rect (
                GROUP_WIDTH / 2 - 45 + 23,
                55,
                90,
                25
                ), "_");
            
            GUI.EndGroup();
        }
    }
    
    public void Activate() {
        clickSound.Play();

        isActive = true;
        // A timeScale of 0 stops Time.deltaTime-based motion and WaitForSeconds, but OnGUI still
        // runs, so the dialog stays usable.
        Time.timeScale = 0;

        escapeMenu.enabled = false;
        UnityRuntimeServices.Invoke(state, "ToggleInterfaceDisplay", new object[] { false }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(state, "SetResumeDialogActive", new object[] { true }, typeof(MonoBehaviour));
        qh.enabled = false;
        achievements.SetOkToShow(false);
        
        // EVA number 6 skips the briefing and mouse look toggles; Deactivate checks the same
        // evaNum, so the two calls stay paired.
        if (evaNum != 6) {
            briefing.enabled = false;
            ((Behaviour)freeMouseLook).enabled = false;
        }
    }
    
    public void Deactivate() {
        isActive = false;
        Time.timeScale = 1;

        escapeMenu.enabled = true;
        UnityRuntimeServices.Invoke(state, "ToggleInterfaceDisplay", new object[] { true }, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(state, "SetResumeDialogActive", new object[] { false }, typeof(MonoBehaviour));
        qh.enabled = true;
        achievements.SetOkToShow(true);

        if (evaNum != 6) {
            briefing.enabled = true;
            ((Behaviour)freeMouseLook).enabled = true;
        }

        // Disabling this component stops its OnGUI calls until something enables it again.
        this.enabled = false;
    }
}
