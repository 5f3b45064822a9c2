/*
 * Runs the in-game pause menu. Escape, checked in Update, calls ToggleMenu, which pauses time,
 * frees the cursor, disables mouse look and shows the panel that OnGUI draws on each GUI event.
 * OnGUI builds mission stats, a mouse-sensitivity slider, display-option toggles and a tabbed
 * scrolling text area, plus Abort and Close buttons; every control also has a keyboard shortcut.
 * Other components such as User, FreeMouseLook and the level's state object are reached by name
 * through the reflection helpers at the bottom, so a renamed member there fails or is ignored only
 * at run time. Option toggles save straight to User, while sensitivity is saved only by
 * WritePrefs, when the menu closes or the mission is aborted.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;

[Serializable]
public class EscMenu : MonoBehaviour
{
    /// <summary>
    /// guiColor is the neutral background tint that each section restores after switching to red
    /// (guiColorAttn) or green (guiColorGreen).
    /// </summary>
    private Color guiColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    private Color guiColorDim = new Color(0.6f, 0.6f, 0.6f, 1.0f);
    private Color guiColorAttn = new Color(1.0f, 0f, 0.0f, 1.0f);
    private Color guiColorGreen = new Color(0.0f, 1.0f, 0.0f, 1.0f);

    /// <summary>
    /// Stored as object and cast to GUISkin in OnGUI; loaded from Resources in Start.
    /// </summary>
    private object guiSkin;
    public AudioSource clickSound;

    public Texture sts119Title;
    /// <summary>
    /// Pixel layout constants that most Rects are computed from; e.g. the bottom button row sits at
    /// y = 20+25+5+420+5 = 475.
    /// </summary>
    private int BUTTON_WIDTH = 100;
    private int BUTTON_HEIGHT = 25;
    private int TEXTFIELD_WIDTH = 250;
    private int PAD = 5;
    private int GROUP_WIDTH = 720;
    private int GROUP_HEIGHT = 520;

    /// <summary>
    /// Index of the active tab. It indexes both labels and texts, so those two arrays must keep the
    /// same four-entry order.
    /// </summary>
    private int selectionGridInt = 0;
    /// <summary>
    /// Each temp field keeps a control's value from before the control is drawn. Comparing it
    /// afterwards detects a change made by either mouse or hotkey in the current GUI event.
    /// </summary>
    private int tempSelectionGridInt = 0;
    private string[] labels = new string[] {"Controls", "Objectives", "Badges", "About"};

    private bool tempCaptionToggleVal;
    private bool captionToggleVal;
    private bool tempModuleToggleVal;
    private bool moduleToggleVal;
    private bool tempQuickHelpToggleVal;
    private bool quickHelpToggleVal;
    private bool tempGoodGraphicsToggleVal;
    private bool goodGraphicsToggleVal;

    private string ABOUT_TEXT = "Developed by Example Studio on behalf of the Example Flight Office.\n\nSpecial thanks to voice talent Sam Doe and Alex Roe.";

    private string CONTROLS_TEXT = "MOVEMENT" + "\n\n" + "You are equipped with a Simplified Aid for EVA Rescue (SAFER) unit, " + "a propulsive backpack system that allows you to fly around freely. " + "Movement in microgravity, however, is a tricky thing! When you apply force in " + "a direction you'll continue to move in that direction. Force is " + "always applied relative to the direction that you are facing. " + "Any force that you exert will deplete your oxygen supply, so try to conserve energy. " + "\n\n" +
"  Q      E        Upward, Downward" + "\n\n" +
"     W            Forward" + "\n" +
"  A  S  D        Left, Backward, Right" + "\n\n" +
"  Z                Emergency Stop Motion" + "\n\n" +
"VISION" + "\n\n" + "Look around by moving the mouse. You can also use the keyboard.\n\n" +
"     I\t\t\t\tLook Up" + "\n" +
"  J  K  L\t\t\tLook Left, Down, Right" + "\n\n" +
"EQUIPMENT" + "\n\n" + "As highly trained Astronaut you have an array of neat equipment " + "at your disposal." + "\n\n" +
"  H                Helmet Lamp On / Off" + "\n\n" +
"  T                Cycle Through Tools" + "\n\n" +
"  Enter /        Use Active Tool" + "\n" + 
"  Space /" + "\n" + 
"  Left Mouse" + "\n\n" + 
"COMMUNICATION & HELP\n\n" + "During the mission, you'll be in constant communication with Mission Control. " + "They'll monitor your activity via the feed from your helmet camera and provide you with instruction." +
"\n\n" +
"  G                HUD Guide Arrow" + "\n\n" +    
"  P                Repeat Mission Briefing\n\n" +
"  X                Quick Help" + "\n\n" +
"HINT\n\n" +
"Sparkles signal an area or object critical to your mission. They indicate that you need to use a tool or move to a specific location.";

    private string badgesText = "As you play the Station Spacewalk Game you can earn badges for doing certain things. The requirements and your progress toward them are detailed below. Badges are displayed with your player statistics during mission selection.";
    /// <summary>
    /// Filled in Start from the state object. badgesDetail is fetched again from Achievements
    /// whenever the Badges tab is shown.
    /// </summary>
    private string objectivesText = "";
    private string badgesDetail = "";

    /// <summary>
    /// Tab bodies, built in Start and rebuilt whenever badge detail is refreshed.
    /// </summary>
    private string[] texts;

    private bool showMenu = false;

    /// <summary>
    /// Sensitivity shared by the slider, the hotkeys and FreeMouseLook. It is pushed to both axes
    /// on every GUI event but saved only in WritePrefs.
    /// </summary>
    private float sens;

    private object audioPlayer;
    private object inventory;
    private object mouseLook;
    private object state;
    /// <summary>
    /// Cached from LevelInfo in Start; ToggleMenu branches on it.
    /// </summary>
    private int evanum;
    private GraphicsModule graphics;

    private LevelInfo info;
    public ModuleInfo moduleInfo;
    private OxygenSupply oxygen;
    private QuickHelp quickHelp;
    private Achievements achievements;

    private string barLabel = "Oxygen";
    
   	/// <summary>
   	/// Scroll offset of the text area. It resets to zero on a tab change and is moved by the J and
   	/// K keys.
   	/// </summary>
   	private Vector2 scrollPosition = Vector2.zero;

    public void Start()
    {
        // Looked up by type name, so mouseLook is null if no FreeMouseLook component exists, and
        // the SetMember calls below would then throw.
        mouseLook = gameObject.GetComponent("FreeMouseLook");
        
        // This local shadows the field. IsTrue treats a null or zero result as missing and falls
        // back to 10; e.g. a stored 0 becomes 10.
        object sens = CallMethod(GetComponent("User"), "GetMouseSensitivity");
        if(!IsTrue(sens))
            sens = 10f;
        
        // SetMember converts the value to the member's own type via ConvertTo. Copying X into Y
        // starts both axes equal.
        SetMember(mouseLook, "sensitivityX", sens);
        SetMember(mouseLook, "sensitivityY", GetMember(mouseLook, "sensitivityX"));
        
        // Read back from mouseLook, so the field holds the converted value actually stored there.
        this.sens = Convert.ToSingle(GetMember(mouseLook, "sensitivityX"));

        // These are unboxing casts: each getter must return a bool, or the cast throws.
        captionToggleVal = (bool) CallMethod(GetComponent("User"), "GetClosedCaptions");
        moduleToggleVal = (bool) CallMethod(GetComponent("User"), "GetModuleInfo");
        quickHelpToggleVal = (bool) CallMethod(GetComponent("User"), "GetQuickHelp");

        info = (LevelInfo) gameObject.GetComponent("LevelInfo");
        audioPlayer = info.GetAudioPlayer();
        inventory = info.GetInventory();
        state = info.GetStateObject();
        evanum = info.GetEVANumber();

        achievements = (Achievements) gameObject.GetComponent("Achievements");
        graphics = (GraphicsModule) gameObject.GetComponent("GraphicsModule");
        goodGraphicsToggleVal = (bool) CallMethod(GetComponent("User"), "GetGoodGraphics");
        // Applies the saved quality at once; SetGraphicsQuality also writes the value back to
        // User.
        SetGraphicsQuality(goodGraphicsToggleVal);

        oxygen = (OxygenSupply) gameObject.GetComponent("OxygenSupply");

        // Found by GameObject name, so the scene needs an object called Main Camera that carries
        // ModuleInfo.
        moduleInfo = (ModuleInfo) GameObject.Find("Main Camera").GetComponent("ModuleInfo");
        quickHelp = (QuickHelp) gameObject.GetComponent("QuickHelp");

	// Must run before texts is built, because texts stores this string and the objectives text is
	// read only this once.
	objectivesText = ((string) CallMethod(state, "GetObjectivesText"));

        // Order must match labels: 0 Controls, 1 Objectives, 2 Badges, 3 About.
        texts = new string[] {CONTROLS_TEXT, objectivesText, badgesText, ABOUT_TEXT};

        guiSkin =  Resources.Load("StationSkin");

	// EVA 6 labels its resource bar Battery; every other EVA keeps Oxygen.
	int evaNumber = info.GetEVANumber();
	if (evaNumber == 6)
	    barLabel = "Battery";
	else
	    barLabel = "Oxygen";
    }
    
    public void Update()
    {
        // GetKeyUp fires once per release. While the state object reports an active briefing,
        // Escape is ignored, so the menu cannot open over the briefing.
        if(Input.GetKeyUp("escape") && !IsTrue(CallMethod(state, "IsBriefingActive")))
            ToggleMenu();
    }

    public void OnGUI()
    {
        // guiSkin holds the object loaded from Resources, cast here to GUISkin.
        GUI.skin = (GUISkin) guiSkin;
        
        if(showMenu)
        {
            // "Dim" the stuff outside of the GUI box
            GUI.Box(new Rect((Screen.width-(GROUP_WIDTH+40))/2,(Screen.height-(GROUP_HEIGHT+40))/2, (GROUP_WIDTH+40), (GROUP_HEIGHT+40)), "");
            GUI.Box(new Rect((Screen.width-(GROUP_WIDTH+40))/2,(Screen.height-(GROUP_HEIGHT+40))/2, (GROUP_WIDTH+40), (GROUP_HEIGHT+40)), "");
            GUI.Box(new Rect((Screen.width-(GROUP_WIDTH+40))/2,(Screen.height-(GROUP_HEIGHT+40))/2, (GROUP_WIDTH+40), (GROUP_HEIGHT+40)), "");
                    
            // The group is centred at 720 by 520 inside a 760 by 560 backdrop, and every Rect
            // inside it is group-relative. E.g. on a 1280 by 720 screen the group origin is (280,
            // 100).
            GUI.BeginGroup(new Rect((Screen.width-GROUP_WIDTH)/2,(Screen.height-GROUP_HEIGHT)/2,GROUP_WIDTH,GROUP_HEIGHT));

            GUI.Label(new Rect(0, 20, 300, 100), sts119Title);

            // Each Display method draws its section and also polls its own hotkeys from
            // Event.current during this pass.
            DisplayStats();

            DisplayMouseSensitivityControl();
            
            DisplayDisplayOptions();
            
            DisplayInformation();

            GUI.backgroundColor = guiColorAttn;
            // && binds tighter than ||, so this reads as a button click OR a key-up of A. The
            // button sits at x = 700-200-10 = 490, y = 475. Use marks the event consumed, so no
            // later check in this pass reacts to the same key.
            if (GUI.Button(new Rect(700-2*BUTTON_WIDTH-10, 20+BUTTON_HEIGHT+PAD+420+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Abort Mission") || Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.A) {
                Event.current.Use();
                // Sensitivity is saved here because this path loads the debriefing without going
                // through ToggleMenu.
                WritePrefs();
                clickSound.Play();
                CallMethod(state, "LoadDebriefingScreen");
            }

            // The underscore sits inside the Abort button's rect, 12 px right and 5 px down. It
            // does not follow the caption, so a change to the caption needs this offset moved too.
            GUI.Label(new Rect(700 - 2 * BUTTON_WIDTH -10 +12, 20 + BUTTON_HEIGHT + PAD + 420 + PAD + 5, BUTTON_WIDTH, BUTTON_HEIGHT), "_");

            GUI.backgroundColor = guiColor;

            GUI.backgroundColor = guiColorAttn;
            // Close runs the same ToggleMenu as Escape, which unpauses and saves sensitivity.
            if (GUI.Button(new Rect(700-BUTTON_WIDTH, 20+BUTTON_HEIGHT+PAD+420+PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Close") || Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.C) {
                Event.current.Use();
                ToggleMenu();
            }

            GUI.Label(new Rect(700 - BUTTON_WIDTH + 35, 20 + BUTTON_HEIGHT + PAD + 420 + PAD + 5, BUTTON_WIDTH, BUTTON_HEIGHT), "_");

            GUI.backgroundColor = guiColor;

            GUI.EndGroup();
        }
    }

    public void DisplayInformation()
    {
        GUI.backgroundColor = guiColorAttn;
        tempSelectionGridInt = selectionGridInt;
        selectionGridInt = GUI.SelectionGrid(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 20 - 2, 20+BUTTON_HEIGHT+PAD,BUTTON_WIDTH,4*BUTTON_HEIGHT), selectionGridInt, labels, 1, "Toggle");

        // Hotkeys select a tab directly: N Controls, B Objectives, S Badges, U About.
        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.N) {
          Event.current.Use();
          selectionGridInt = 0;
        }
        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.B) {
          Event.current.Use();
          selectionGridInt = 1;
        }
        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.S) {
          Event.current.Use();
          selectionGridInt = 2;
        }
        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.U) {
          Event.current.Use();
          selectionGridInt = 3;
        }

        // Runs after a tab change by click or hotkey. The scroll returns to the top, and the
        // Badges body is rebuilt with fresh detail so the shown progress is current.
        if (tempSelectionGridInt != selectionGridInt)
        {
            scrollPosition = Vector2.zero;
            clickSound.Play();

            if (selectionGridInt == 2)
            {
                badgesDetail = achievements.GetDetail();
                texts = new string[] {CONTROLS_TEXT, objectivesText, badgesText + badgesDetail, ABOUT_TEXT};
            }
        }

        // Underscores drawn over the tab buttons, one per tab row, each stepped 26 px further
        // down.
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 20 - 2 + 34, 20+BUTTON_HEIGHT+PAD+4,BUTTON_WIDTH,3*BUTTON_HEIGHT), "_");
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 20 - 2 + 26, 20+BUTTON_HEIGHT+PAD+4+26,BUTTON_WIDTH,3*BUTTON_HEIGHT), "_");
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 20 - 2 + 40 + 11, 20+BUTTON_HEIGHT+PAD+4+26+26,BUTTON_WIDTH,3*BUTTON_HEIGHT), "_");
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH - 60 - 20 - 2 + 40, 20+BUTTON_HEIGHT+PAD+4+26+26+26,BUTTON_WIDTH,3*BUTTON_HEIGHT), "_");

        GUI.backgroundColor = guiColor;

        // The box and the scroll view share one Rect at x = 250+20+100 = 370, y = 45, 330 by 420,
        // so the box frames the scrolling text.
        GUI.Box(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH, 20+BUTTON_HEIGHT, 330, 420), "");

        // The content is 314 wide (330 minus 16 for the vertical scrollbar) and a fixed 775 tall,
        // whatever the tab's text length.
        scrollPosition = GUI.BeginScrollView(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH, 20+BUTTON_HEIGHT, 330, 420), scrollPosition, new Rect(0, 0, 330-16, 775));

        Rect text = new Rect(PAD, PAD, 330-16-2*PAD, 775-2*PAD);

        // selectionGridInt stays within 0 to 3, because the grid and the hotkeys only produce
        // those values, which matches the length of texts.
        GUI.Label(text, texts[selectionGridInt]); 

        GUI.EndScrollView();

        // The k and j labels sit at the top and bottom of the scrollbar track, each with an
        // underscore just below it.
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + 330 + 3 - 10 - 3, 20+BUTTON_HEIGHT, 20, 20), "k");
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + 330 + 3 - 10 - 3, 20+BUTTON_HEIGHT + 4, 20, 20), "_");

        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + 330 + 4 - 10 - 3, 20+BUTTON_HEIGHT + 420 - 20 - 8, 20, 20), "j");
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + 330 + 3 - 10 - 3, 20+BUTTON_HEIGHT + 420 - 20 + 4 - 8, 20, 20), "_");

        // Keyboard scrolling uses KeyDown steps of 10 px. J adds 10 only while the result stays at
        // or below 365, and K subtracts 10 only while the result stays at or above 0. E.g. at y =
        // 360, J is ignored because 370 > 365.
        int speed = 10;
        if (Event.current.type.Equals(EventType.KeyDown) && Event.current.keyCode == KeyCode.J) {
          Event.current.Use();
          if (scrollPosition.y + speed <= 365)
            scrollPosition.y = scrollPosition.y + speed;
        }
        if (Event.current.type.Equals(EventType.KeyDown) && Event.current.keyCode == KeyCode.K) {
          Event.current.Use();
          if (scrollPosition.y - speed >= 0)
            scrollPosition.y = scrollPosition.y - speed;
        }
    }

    public void DisplayMouseSensitivityControl()
    {
        // Rows are spaced 30 px (PAD + BUTTON_HEIGHT), so this heading sits at y = 20 + 7*30 =
        // 230.
        GUI.Label(new Rect(20, 20 + 7 * (PAD + BUTTON_HEIGHT), 250, BUTTON_HEIGHT), "Mouse Sensitivity", "heading");
        GUI.Label(new Rect(20, 20 + 8 * (PAD + BUTTON_HEIGHT) + PAD + 3, 280, BUTTON_HEIGHT), "-                                          +", "heading");
        GUI.Label(new Rect(20, 20 + 8 * (PAD + BUTTON_HEIGHT) + PAD + 3 + 5, 280, BUTTON_HEIGHT), "_                                                                _");
        // The slider spans 3 to 15.
        sens = GUI.HorizontalSlider(new Rect(29, 20 + 8 * (PAD + BUTTON_HEIGHT) + PAD + PAD + PAD, 248, BUTTON_HEIGHT), sens, 3, 15);

        // Minus and plus step by 0.125 but stop at the guards. E.g. 3.25 steps down to 3.125, and
        // 3.125 then stays put because it is not above 3.125; the top end behaves the same way at
        // 14.875.
        if (Event.current.type.Equals(EventType.KeyDown) && (Event.current.keyCode == KeyCode.Minus || (Event.current.keyCode == KeyCode.KeypadMinus)))
	{
		Event.current.Use();
		if (sens > 3.125f)
			sens -= .125f;
	}
		
        if (Event.current.type.Equals(EventType.KeyDown) && (Event.current.keyCode == KeyCode.Equals || Event.current.keyCode == KeyCode.Plus || (Event.current.keyCode == KeyCode.KeypadPlus)))
	{
		Event.current.Use();
		if (sens < 14.875f)
			sens += .125f;
	}

        // Written on every GUI event, so mouse look follows the slider immediately; the value
        // reaches User only through WritePrefs.
        SetMember(mouseLook, "sensitivityX", sens);
        SetMember(mouseLook, "sensitivityY", sens);
    }

    public void DisplayDisplayOptions()
    {
        GUI.Label(new Rect(20, 20 + 10 * (PAD + BUTTON_HEIGHT)+PAD+PAD, 250, BUTTON_HEIGHT), "Display Options", "heading");
        
        GUI.backgroundColor = guiColorGreen;
        // All four toggles follow one pattern: keep the old value, draw, apply a hotkey flip (O,
        // D, Q, R), then on a change push the new value to its subsystem and to User and play the
        // click.
        tempCaptionToggleVal = captionToggleVal;
        captionToggleVal = GUI.Toggle(new Rect(20, 20 + 11 * (PAD + BUTTON_HEIGHT) + 4 * PAD ,200, 1 * BUTTON_HEIGHT), captionToggleVal, "Closed Captioning");

        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.O) {
          Event.current.Use();
          captionToggleVal = !captionToggleVal;
        }
        if (tempCaptionToggleVal != captionToggleVal)
        {
            // Captions take effect at once in the audio player and are also saved in User.
            CallMethod(audioPlayer, "SetShowCaptions", captionToggleVal);
            CallMethod(GetComponent("User"), "SetClosedCaptions", captionToggleVal);
            clickSound.Play();
        }

        GUI.Label(new Rect(20+30, 20 + 11 * (PAD + BUTTON_HEIGHT) + 4 * PAD +5 ,200, 1 * BUTTON_HEIGHT), "_");

        tempModuleToggleVal = moduleToggleVal;
        moduleToggleVal = GUI.Toggle(new Rect(20, 20 + 12 * (PAD + BUTTON_HEIGHT) + 4 * PAD ,200, 1 * BUTTON_HEIGHT), moduleToggleVal, "Module Information");

        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.D) {
          Event.current.Use();
          moduleToggleVal = !moduleToggleVal;
        }
        if (tempModuleToggleVal != moduleToggleVal)
        {
	    // Switches the overlay on the ModuleInfo found on Main Camera in Start.
	    moduleInfo.SetIsEnabled(moduleToggleVal);
            CallMethod(GetComponent("User"), "SetModuleInfo", moduleToggleVal);
            clickSound.Play();
        }

        GUI.Label(new Rect(20+35, 20 + 12 * (PAD + BUTTON_HEIGHT) + 4 * PAD + 5,200, 1 * BUTTON_HEIGHT), "_");

        tempQuickHelpToggleVal = quickHelpToggleVal;
        quickHelpToggleVal = GUI.Toggle(new Rect(20, 20 + 13 * (PAD + BUTTON_HEIGHT) + 4 * PAD ,200, 1 * BUTTON_HEIGHT), quickHelpToggleVal, "Show Quick Help at Start");

        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.Q) {
          Event.current.Use();
          quickHelpToggleVal = !quickHelpToggleVal;
        }
        if (tempQuickHelpToggleVal != quickHelpToggleVal)
        {
            // Only the preference is stored; this menu does not show or hide quick help itself.
            CallMethod(GetComponent("User"), "SetQuickHelp", quickHelpToggleVal);
            clickSound.Play();
        }

        GUI.Label(new Rect(20+53, 20 + 13 * (PAD + BUTTON_HEIGHT) + 4 * PAD + 5,200, 1 * BUTTON_HEIGHT), "_");

        tempGoodGraphicsToggleVal = goodGraphicsToggleVal;
        goodGraphicsToggleVal = GUI.Toggle(new Rect(20, 20 + 14 * (PAD + BUTTON_HEIGHT) + 4 * PAD ,220, 1 * BUTTON_HEIGHT), goodGraphicsToggleVal, "Improved Graphics (May be slow)");

        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.R) {
          Event.current.Use();
          goodGraphicsToggleVal = !goodGraphicsToggleVal;
        }
        if (tempGoodGraphicsToggleVal != goodGraphicsToggleVal)
        {
            // SetGraphicsQuality saves the choice to User itself, so no separate save is needed
            // here.
            this.SetGraphicsQuality(goodGraphicsToggleVal);
            clickSound.Play();
        }

        GUI.Label(new Rect(20+83, 20 + 14 * (PAD + BUTTON_HEIGHT) + 4 * PAD + 5,200, 1 * BUTTON_HEIGHT), "_");

        GUI.backgroundColor = guiColor;
    }

    public void SetGraphicsQuality(bool b)
    {
        // true maps to QualityLevel.Beautiful and false to QualityLevel.Fastest.
        if (b)
            graphics.SetQualityLevel(QualityLevel.Beautiful);
        else
            graphics.SetQualityLevel(QualityLevel.Fastest);
        CallMethod(GetComponent("User"), "SetGoodGraphics", b);
    }

    public void WritePrefs()
    {
        // Only sensitivity is saved here, because the toggles save themselves when changed. Called
        // when the menu closes and on Abort.
        CallMethod(GetComponent("User"), "SetMouseSensitivity", sens);
    }

    public void DisplayStats()
    {
        GUI.Label(new Rect(20, 20 + PAD + BUTTON_HEIGHT,250, BUTTON_HEIGHT), "Mission Status", "heading");
        GUI.Label(new Rect(20, 20 + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT, 250, 350), (string) GetStatsString());
    }

    public object GetStatsString()
    {
        // Multiplies by 100 and truncates, so a remaining value of 0.756 shows as 75 %.
        int oxygenRounded = (int) (oxygen.GetRemainingOxygen() * 100);
        int timeElapsed = oxygen.GetTimeElapsed();
        // Left as object; string concatenation calls its ToString.
        object expectedTime = CallMethod(state, "GetExpectedTime");

        return "\nCurrent Objective: " + GetCurrentObjective() + "\n\n" + barLabel + " Remaining: " + oxygenRounded + " %" + "\n\nTime Elapsed: " + timeElapsed + " s" + "\n\nExpected Time to Complete Mission: " + expectedTime + " s";
    }

    public string GetCurrentObjective()
    {
        // Returns the description of the first entry whose status IsTrue rejects (null, false or
        // zero). An empty list, or one where every entry is complete, yields Objectives Complete.
        IList objectives = (IList) CallMethod(state, "GetObjectives");
        string result = "Objectives Complete";

        for (int i = 0; i < objectives.Count; i++)
        {
            IDictionary objective = (IDictionary) objectives[i];
            if (!IsTrue(objective["status"]))
            {
                result = (string) objective["description"];
                break;
            }
        }
        return result;
    }
	
    public void ToggleMenu()
    {
        // Every EVA except number 6 also toggles mouse look and the popup suppression.
        if (evanum != 6){
            clickSound.Play();
            // These steps flip state rather than set it, so mouse look, time scale and cursor lock
            // stay in step only if they are in their running states when the menu first opens.
            SetMember(mouseLook, "enabled", !IsTrue(GetMember(mouseLook, "enabled")));
            // Maps 1 to 0 (paused) and 0 to 1.
            Time.timeScale = (Time.timeScale * -1) + 1;
            showMenu = !showMenu;

            // Opening onto the Badges tab refreshes badge detail, because DisplayInformation
            // rebuilds it only on a tab change.
            if (showMenu && selectionGridInt == 2)
            {
                badgesDetail = achievements.GetDetail();
                texts = new string[] {CONTROLS_TEXT, objectivesText, badgesText + badgesDetail, ABOUT_TEXT};
            }

            // Quick help and achievement popups are held back while the menu is open.
            quickHelp.SetOkToShow(!showMenu);
            achievements.SetOkToShow(!showMenu);
 
            if (!showMenu)
                WritePrefs();
            CallMethod(state, "ToggleInterfaceDisplay");
            Screen.lockCursor = !Screen.lockCursor;
            CallMethod(state, "SetEscMenuActive", showMenu);
        }
        else if (evanum == 6 && !IsTrue(CallMethod(state, "IsTerminalMenuActive"))){
            clickSound.Play();
            Time.timeScale = (Time.timeScale * -1) + 1;
            showMenu = !showMenu;
            if (!showMenu)
                WritePrefs();
            CallMethod(state, "ToggleInterfaceDisplay");
            Screen.lockCursor = !Screen.lockCursor;
            CallMethod(state, "SetEscMenuActive", showMenu);
        }
    }

    private static object CallMethod(object target, string name, params object[] args)
    {
        // Matches a public instance method by name and by the runtime types of args; e.g. a float
        // argument selects an overload taking float. An unmatched name leaves method null, and
        // Invoke then throws.
        MethodInfo method = target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, Type.GetTypeArray(args), null);
        object result = method.Invoke(target, args);
        // An IEnumerator result is started as a coroutine on target, which must then be a
        // MonoBehaviour, and the Coroutine is returned in its place.
        return result is IEnumerator ? ((MonoBehaviour) target).StartCoroutine((IEnumerator) result) : result;
    }

    private static object GetMember(object target, string name)
    {
        // Checks for a public property first, then a public field, and returns null if neither
        // exists.
        Type type = target.GetType();
        PropertyInfo property = type.GetProperty(name);
        if (property != null)
            return property.GetValue(target, null);
        FieldInfo field = type.GetField(name);
        return field != null ? field.GetValue(target) : null;
    }

    private static void SetMember(object target, string name, object value)
    {
        // Uses the same lookup as GetMember; a name matching neither member is silently ignored.
        Type type = target.GetType();
        PropertyInfo property = type.GetProperty(name);
        if (property != null)
        {
            property.SetValue(target, ConvertTo(value, property.PropertyType), null);
            return;
        }
        FieldInfo field = type.GetField(name);
        if (field != null)
            field.SetValue(target, ConvertTo(value, field.FieldType));
    }

    private static object ConvertTo(object value, Type type)
    {
        // Returns the value unchanged if it is null, already of the target type, or not
        // IConvertible. Otherwise Convert.ChangeType converts it, e.g. a double 10.0 into a float
        // 10f.
        if (value == null || type.IsInstanceOfType(value) || !(value is IConvertible))
            return value;
        return Convert.ChangeType(value, type);
    }

    private static bool IsTrue(object value)
    {
        // null is false and a bool counts as itself. Numbers are true when non-zero (0f false, 10f
        // true), and strings and all other objects are true.
        if (value == null)
            return false;
        if (value is bool)
            return (bool) value;
        if (value is IConvertible && !(value is string))
            return Convert.ToDouble(value) != 0;
        return true;
    }
}
