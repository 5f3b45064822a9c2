/*
 * Shows a full-screen terminal menu for the sphere with three choices: run the diagnostic suite,
 * start the experiment, or abort to the debriefing screen. Start and OnEnable freeze the oxygen
 * supply, turn off inertial movement and mark the terminal active in the level state object, and
 * CloseTerminalMenu undoes those steps and disables this component. Each OnGUI pass starts
 * DisplayMenu, which draws the buttons and handles the choice. Options 1 and 2 wait one second
 * before enabling their component, and selectionPending stops later passes from repeating either
 * of them during that wait.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class TerminalMenu : MonoBehaviour
{
    private User user;
    private LevelInfo info;
    private GameObject sphere;
    /// <summary>
    /// Level state object from LevelInfo.GetStateObject; its methods are called through dynamic, so
    /// they are bound only at runtime.
    /// </summary>
    private object stats;
    private OxygenSupply battery;
    private TestSuite testSuite;
    private Experiment6 experiment;
    private bool terminalBooted = false;
    private bool diagnosticsCompleted = false;
    /// <summary>
    /// Set once option 1 or 2 is taken, so passes during the one-second wait ignore those options;
    /// OnEnable clears it.
    /// </summary>
    private bool selectionPending = false;
    public AudioSource clickSound;
    private Color guiColor;
    private Color guiColorDim;
    private Color guiColorAttn;
    private object guiSkin;
    /// <summary>
    /// Size in pixels of the menu group that OnGUI centers on the screen.
    /// </summary>
    private int GROUP_WIDTH = 720;
    private int GROUP_HEIGHT = 520;
    private string outputText = string.Empty;
    private string abortText = "3. Abort";
    private string diagnosticsText = "1. Run SPHERES diagnostic suite (Optional)";
    private string experimentText = "2. Perform experiment";

    public void Start()
    {
      // find the active SPHERE
      this.sphere = GameObject.Find("Sphere1");
		
      // get references to scripts
      this.user = (User) this.sphere.GetComponent(typeof(User));
      this.info = (LevelInfo) this.sphere.GetComponent(typeof(LevelInfo));
      // Must follow the LevelInfo lookup, since every later stats call goes through this object.
      this.stats = info.GetStateObject();
      this.battery = (OxygenSupply) this.sphere.GetComponent(typeof(OxygenSupply));
      this.testSuite = (TestSuite) this.sphere.GetComponent(typeof(TestSuite));
      this.experiment = (Experiment6) this.sphere.GetComponent(typeof(Experiment6));
      ((dynamic)this.stats).SetTerminalMenuActive(true);
		
      // freeze our battery
      this.battery.Freeze(true);
		
      // deactivate inertial controls to prevent cursor from doing weird things
      ((Behaviour)this.sphere.GetComponent(typeof(InertialMovementWO2))).enabled = false;
		
      // set GUI defaults
      this.guiColor = new Color(1, 1, 1, 1);
      this.guiColorDim = new Color(0, 1, 0, 1);
      this.guiColorAttn = new Color(1, 0, 0, 1);
      this.guiSkin = Resources.Load("StationSkin");
    }

    public void OnEnable()
    {
      // reset
      if (this.stats != null && (!(this.stats is UnityEngine.Object) || (UnityEngine.Object)this.stats))
      { 
        ((dynamic)this.stats).SetTerminalMenuActive(true);
        // Reading objective 1 here lets a finished diagnostic run show OK beside option 1 when the
        // menu returns.
        this.diagnosticsCompleted = ((dynamic)this.stats).GetObjective1Complete();
      }
      if (this.battery) this.battery.Freeze(true);
      if (this.sphere) ((Behaviour)this.sphere.GetComponent(typeof(InertialMovementWO2))).enabled = false;
      this.outputText = string.Empty;
      this.selectionPending = false;
      Screen.lockCursor = false;
      Screen.showCursor = true;
    }

    public void OnGUI()
    {
      GUI.skin = (GUISkin)this.guiSkin;
		
      // blur and darken background
      GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
      GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
      GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
      GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
		
      // start grouping controls
      GUI.BeginGroup(new Rect(Screen.width / 2 - this.GROUP_WIDTH / 2, Screen.height / 2 - this.GROUP_HEIGHT / 2, this.GROUP_WIDTH, this.GROUP_HEIGHT));
		
	  // On a 1920x1080 screen the group starts at (600, 280). StartCoroutine runs DisplayMenu at
	  // once up to its first yield, so its controls are laid out inside this group during this
	  // call.
	  StartCoroutine(DisplayMenu());
      GUI.color = this.guiColorAttn;
      // Status line, drawn in the red attention color under the menu.
      GUILayout.Label("\n" + this.outputText, "heading");
      GUI.color = this.guiColor;
		
      // end grouping controls
      GUI.EndGroup();
    }

    public void BootTerminal()
    {
    }

    public IEnumerator DisplayMenu()
    {	
      GUILayout.BeginVertical();
      GUILayout.Label("\n\nPlease make a selection:\n----------------------------------------", "heading");
		
      GUILayout.BeginHorizontal();
      // Fires on a click or on releasing 1 on the number row or keypad.
      if ((GUILayout.Button(this.diagnosticsText, "heading") || (Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode == KeyCode.Alpha1 || Event.current.keyCode == KeyCode.Keypad1))) && !this.selectionPending)
      {
        // Using the event marks it consumed, so no later key check in this pass sees the same
        // release.
        Event.current.Use();
        if (this.clickSound) this.clickSound.Play();
        if (this.diagnosticsCompleted)
        {
          this.outputText = "Proceed with experiment.";
        }
        else
        {
          this.outputText = "Initializing diagnostic suite ...";
          // Both layout groups are closed before yielding, because the rest of this method never
          // runs in this OnGUI pass and unbalanced Begin/End calls break the layout.
          GUILayout.EndHorizontal();
          GUILayout.EndVertical();
          this.selectionPending = true;
          yield return new WaitForSeconds(1);
          // Runs after the wait, when the diagnostic suite takes over and the menu shuts itself.
          this.testSuite.enabled = true;
          this.CloseTerminalMenu();
          yield break;
        }
      }
      if (this.diagnosticsCompleted)
      {
        GUI.color = this.guiColorDim;
        GUILayout.Label("\tOK", "heading");
        GUI.color = this.guiColor;
      }
      GUILayout.EndHorizontal();
		
      if ((GUILayout.Button(this.experimentText, "heading") || (Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode == KeyCode.Alpha2 || Event.current.keyCode == KeyCode.Keypad2))) && !this.selectionPending)
      {
        Event.current.Use();
        if (this.clickSound) this.clickSound.Play();
        this.outputText = "Preparing experiment ...";
        // Only the vertical group is still open at this point.
        GUILayout.EndVertical();
        this.selectionPending = true;
        yield return new WaitForSeconds(1);
        this.experiment.enabled = true;
        this.CloseTerminalMenu();
        yield break;
      }
		
      // Abort does not check selectionPending and does not wait; it acts within this pass.
      if (GUILayout.Button(this.abortText, "heading") || (Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode == KeyCode.Alpha3 || Event.current.keyCode == KeyCode.Keypad3)))
      {
        Event.current.Use();
        if (this.clickSound) this.clickSound.Play();
        this.outputText = "Loading ...";
        this.user.StayLoggedIn();
        ((dynamic)this.stats).LoadDebriefingScreen();
      }
		
      GUILayout.EndVertical();
    }

    /// <summary>
    /// Reverses the setup from Start and OnEnable. Disabling the component stops OnGUI, and the
    /// next enable runs OnEnable to reset the menu.
    /// </summary>
    public void CloseTerminalMenu()
    {
      ((dynamic)this.stats).SetTerminalMenuActive(false);
      this.battery.Freeze(false);
      ((Behaviour)this.sphere.GetComponent(typeof(InertialMovementWO2))).enabled = true;
      this.enabled = false;
    }

    public void Main()
    {
    }
}
