/*
 * Pauses the mission behind a centred briefing window until the player dismisses it. Start caches
 * the level's state script, audio player, oxygen supply and Quick Help, then opens the window at
 * once. Show and Dismiss set the same five things (the state's briefing flag, oxygen freeze, Quick
 * Help, mouse look and cursor lock) to opposite values, and only the first Dismiss plays the
 * welcome clip. The state and the audio player are reached by method name, so any mission's
 * variant that has those methods will do.
 */
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Shows the mission's objectives (the State's GetObjectivesText) when the mission starts,
/// with the State's briefing active: oxygen is frozen and the mouse look is off until the
/// player dismisses it. Then Quick Help may show and Mission Control's welcome (Capcom8)
/// plays. P shows the briefing again.
/// </summary>

[System.Serializable]
public class MissionBriefing : MonoBehaviour {
    public AudioSource clickSound;

    /// <summary>
    /// With the stub's 800x600 screen, the 400x300 group starts at (800/2 - 200, 600/2 - 150) =
    /// (200, 150), which centres it.
    /// </summary>
    private int GROUP_WIDTH = 400;
    private int GROUP_HEIGHT = 300;

    private bool isActive = false;
    private bool welcomed = false;

    private LevelInfo info;
    /// <summary>
    /// Typed as object because the state script and audio player differ by mission;
    /// GetObjectivesText, IsEscMenuActive, SetBriefingActive and Play are called through
    /// UnityRuntimeServices.Invoke by name, so a script without one of these methods fails only
    /// when it is called.
    /// </summary>
    private object state;
    private object audioPlayer;
    private OxygenSupply oxygen;
    private QuickHelp qh;
    private object guiSkin;

    public void Start() {
        info = (LevelInfo)GetComponent(typeof(LevelInfo));
        state = info.GetStateObject();
        audioPlayer = info.GetAudioPlayer();
        oxygen = (OxygenSupply)GetComponent(typeof(OxygenSupply));
        qh = (QuickHelp)GetComponent(typeof(QuickHelp));
        guiSkin = Resources.Load("StationSkin");

        Show();
    }

    public void OnGUI() {
        if (isActive) {
            GUI.skin = (GUISkin)guiSkin;
            GUI.BeginGroup(new Rect(Screen.width / 2 - GROUP_WIDTH / 2, Screen.height / 2 - GROUP_HEIGHT / 2, GROUP_WIDTH, GROUP_HEIGHT));
            GUI.Box(new Rect(0, 0, GROUP_WIDTH, GROUP_HEIGHT), string.Empty);
            GUI.Label(new Rect(20, 10, GROUP_WIDTH - 40, 25), "Mission Briefing", "heading");
            GUI.Label(new Rect(20, 40, GROUP_WIDTH - 40, GROUP_HEIGHT - 90), (string)UnityRuntimeServices.Invoke(state, "GetObjectivesText", new object[0], typeof(MonoBehaviour)));

            // Either the Continue button or a released C, Return or keypad Enter closes the
            // window; Use consumes the event so later GUI code in the same frame does not act on
            // it.
            if (GUI.Button(new Rect(GROUP_WIDTH / 2 - 50, GROUP_HEIGHT - 40, 100, 25), "Continue") ||
                Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode == KeyCode.C || Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.KeypadEnter)) {
                Event.current.Use();
                Dismiss();
            }
            GUI.Label(new Rect(GROUP_WIDTH / 2 - 50 + 26, GROUP_HEIGHT - 35, 100, 25), "_");
            GUI.EndGroup();
        }
        else if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.P &&
                 !(bool)UnityRuntimeServices.Invoke(state, "IsEscMenuActive", new object[0], typeof(MonoBehaviour))) {
            // Reached only while the window is closed and the state reports no Esc menu, so P
            // never opens the briefing on top of the Esc menu.
            Event.current.Use();
            Show();
        }
    }

    public void Show() {
        isActive = true;
        UnityRuntimeServices.Invoke(state, "SetBriefingActive", new object[] { true }, typeof(MonoBehaviour));
        oxygen.Freeze(true);
        qh.SetOkToShow(false);
        ((Behaviour)GetComponent("FreeMouseLook")).enabled = false;
        // The cursor is freed so the player can click Continue; Dismiss locks it again and turns
        // mouse look back on.
        Screen.lockCursor = false;
    }

    public void Dismiss() {
        isActive = false;
        if (clickSound != null) clickSound.Play();
        UnityRuntimeServices.Invoke(state, "SetBriefingActive", new object[] { false }, typeof(MonoBehaviour));
        oxygen.Freeze(false);
        qh.SetOkToShow(true);
        ((Behaviour)GetComponent("FreeMouseLook")).enabled = true;
        Screen.lockCursor = true;

        // The welcome flag makes Capcom8 play on the first dismissal only; briefings reopened
        // later with P close silently.
        if (!welcomed) {
            welcomed = true;
            UnityRuntimeServices.Invoke(audioPlayer, "Play", new object[] { "Capcom8" }, typeof(MonoBehaviour));
        }
    }
}
