/*
 * Draws the login screen and the mission menu with Unity's immediate-mode GUI, then loads the
 * chosen mission scene. On each OnGUI pass, User.LoggedIn() picks one of two paths. One path shows
 * the intro, name entry and log-in/create step. The other shows the user's stats and the mission
 * list. Which login step appears depends on shared fields: first displayIntro, then whether
 * username is empty, with userMsg set by the name step to pick the next button. Key shortcuts are
 * read from KeyUp events and consumed with Event.current.Use(). A selected menu index becomes a
 * scene name through GetLevelNameFromIndex before loading.
 */
using System;
using System.Collections;
using UnityEngine;


[System.Serializable]
[RequireComponent(typeof(User))]
public class LoginEVASelection8x600 : MonoBehaviour {

    public AudioSource clickSound;

	private User user;
	/// <summary>
	/// Held as object and cast to string where read. An empty string means the name step is not
	/// done, which is how ShowLogin chooses between GetUsername and GetPassword.
	/// </summary>
	private object username;
	private object password;
	
	private object input; //used for current textbox
    private object msg;
    /// <summary>
    /// Set by GetUsername to "Log In" or "Create"; GetPassword shows it as the submit caption and
    /// uses it to decide which letter key submits.
    /// </summary>
    private object userMsg;
    private object loginRationale;

    private Color guiColor, guiColorDim, guiColorAttn;
    
    private bool loading = false;
    
	public Texture sts119Title, introTextImg, lorvavexLogo;
    public bool displayIntro = true;
    public int TITLE_BUTTON_W = 450, TITLE_BUTTON_H = 150, LOGO_W = 128;
    /// <summary>
    /// Percentage 0–100 of the selected scene's web-player stream. It is updated after the progress
    /// button is drawn, so the shown figure is the previous pass's value.
    /// </summary>
    private int levelStreamProgress;
    private object welcomeMsg;

    /// <summary>
    /// Zero-based index into labels; GetLevelNameFromIndex turns it into a scene name.
    /// </summary>
    private int 
      selectionGridInt = 0;

    private string[] 
      labels = new string[] {"1. Explore the Space Station. Difficulty: *", "2. Retrieve Your Tools! Difficulty: **","3. Unfurl the S6 Solar Arrays. Difficulty: ***","4. Repair the Torn Solar Array. Difficulty: ***","5. Bring the Auxiliary Antenna Online. Difficulty: ***","6. Install the S6 Truss. Difficulty: ****","7. Conduct SPHERES Experiment. Difficulty: ****"};
    
	/// <summary>
	/// Layout sizes in pixels; positions below are sums of these, e.g. the name field's top is 50 +
	/// 25 + 5 + 25 + 5 + 25 + 30 = 165.
	/// </summary>
	private int BUTTON_WIDTH = 100, BUTTON_HEIGHT = 25, TEXTFIELD_WIDTH = 250, PAD = 5, GROUP_WIDTH = 720, GROUP_HEIGHT = 520, VL_OFFSET  = 25 + 5;
    
     
	private object guiSkin;
	
	public void Start ()
	{
		user = (User)gameObject.GetComponent(typeof(User));
		// Clear runs first so the fields start empty, then username takes the stored name; a
		// non-empty name sends ShowLogin straight to the log-in step.
		Clear();
		username = user.Username();
      
		if (user.LoggedIn())
		  displayIntro = false;

		guiColor = new Color(1.0f,1.0f, 1.0f, 1.0f);
		guiColorDim = new Color(0.6f, 0.6f, 0.6f, 1.0f);
		guiColorAttn = new Color(1.0f, 0.0f, 0.0f, 1.0f);
		// Loaded once here and cast to GUISkin on every OnGUI pass.
		guiSkin = Resources.Load("StationSkin");

        loginRationale = "Entering a name will allow you to keep track of your high scores over multiple gameplay sessions.";

        welcomeMsg = "Welcome to the Station Spacewalk Game!";
	}
	
	/// <summary>
	/// Returns the flow to the name step, because ShowLogin calls GetUsername while username is
	/// empty. userMsg is left unchanged and is set again when a name is accepted.
	/// </summary>
	public void Clear ()
	{
		password = String.Empty;
        username = String.Empty;
        input = String.Empty;
        msg = "What Is Your Name, Astronaut?";
	}
	
	public void OnGUI ()
	{
       GUI.skin = (GUISkin)guiSkin; 
       
       // The backing box is 40 px wider and taller than the group and centred on the same point,
       // giving a 20 px border. It is drawn only once the intro is dismissed.
       if (!displayIntro)
       GUI.Box(new Rect(Screen.width/2 - (GROUP_WIDTH+40)/2, Screen.height/2 - (GROUP_HEIGHT+ 40)/2, GROUP_WIDTH + 40, GROUP_HEIGHT + 40), String.Empty);

	   // Centres the 720 × 520 group; on a 1024 × 768 screen its origin is (152, 124). Every
	   // rectangle below is relative to that origin.
	   GUI.BeginGroup(new Rect (Screen.width/2 - GROUP_WIDTH/2, Screen.height/2 - GROUP_HEIGHT/2, GROUP_WIDTH, GROUP_HEIGHT));

	   if (!user.LoggedIn()) 
	   {   
           ShowLORVAVEXLogo();
           ShowIntroScreen();
	       ShowLogin();
	   }
	   else
       {
           ShowUserDetail();
           // StartCoroutine runs ShowEVASelection up to its first yield at once, so its GUI calls
           // still happen inside this OnGUI pass; a new coroutine is started on each pass.
           StartCoroutine(ShowEVASelection());
        }   
        
		GUI.EndGroup();
	}

	public void ShowIntroScreen() 
    {

        if (displayIntro)
        {
            // The intro image acts as a button, and any KeyUp event also dismisses the intro.
            if (GUI.Button(new Rect(0, 0, TITLE_BUTTON_W, TITLE_BUTTON_H), introTextImg, "label") || Event.current.type.Equals(EventType.KeyUp))
            { 
               // Marking the event used changes its type, so no later key check in this pass
               // reacts to the same press.
               Event.current.Use ();
               clickSound.Play();
               displayIntro = false;
            }
            //Easy Entry
            if (GUI.Button(new Rect(0,0,GROUP_WIDTH,GROUP_HEIGHT), String.Empty, "label"))
            { 
                clickSound.Play();
                displayIntro = false;
            }
        }
	}

    public void ShowLORVAVEXLogo()
    {
        // Pinned 10 px from the group's top-right corner: with LOGO_W 128 its left edge is at 720
        // - 128 - 10 = 582.
        GUI.Label(new Rect(GROUP_WIDTH - LOGO_W - 10, 10, LOGO_W, LOGO_W), lorvavexLogo);
    }

    public void GetUsername()
	{
      // Naming the field and focusing it on every pass keeps typing in it without a click; the
      // field accepts at most 20 characters.
      GUI.SetNextControlName("username");
      input = GUI.TextField(new Rect(20, 50 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + VL_OFFSET, TEXTFIELD_WIDTH, BUTTON_HEIGHT), (string)input, 20);
      GUI.FocusControl("username");
        
      // An empty name, or one containing a period, is not accepted. The Enter button is drawn
      // dimmed and its click result is ignored, and only Escape is handled.
      if ((string)input == String.Empty || ((string)input).Contains("."))
      {
        //Disabled Enter Button
        GUI.color = guiColorDim;
        // Enter sits under the right end of the text field: x = 250 + 20 - 100 = 170, y = 195, one
        // row below the field's 165.
        GUI.Button(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH, 50 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + VL_OFFSET, BUTTON_WIDTH, BUTTON_HEIGHT), "Enter");
        GUI.color = guiColor;

        //Back to intro screen
        if (Event.current.type.Equals(EventType.KeyUp) && 
            (Event.current.keyCode.Equals(KeyCode.Escape)))
        { 
            Event.current.Use ();
            clickSound.Play();
            displayIntro = true;
        }
      }
      else
      {
        GUI.backgroundColor = guiColorAttn;
        if (GUI.Button(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH, 50 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + VL_OFFSET, BUTTON_WIDTH, BUTTON_HEIGHT), "Enter") 
        || ((Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode.Equals(KeyCode.Return) || Event.current.keyCode.Equals(KeyCode.KeypadEnter)))))
        { 
          // Once username is non-empty, the next pass draws GetPassword instead of this step.
          username = input;
          input = String.Empty;
          // An existing profile gets a "Log In" button, a new name a "Create" button.
          if (user.UsernameExists((string)username))
          {
            msg = "Welcome Back!";
            userMsg = "Log In";
          }
          else
          {
            msg = "Create a New Profile?";
            userMsg = "Create"; 
          }
          Event.current.Use ();
          clickSound.Play();
        }
        else if (Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode.Equals(KeyCode.Escape)))  
        { 
             input = String.Empty;
             displayIntro = true;
             Event.current.Use ();
             clickSound.Play();
        }
        // Drawn 5 px lower and 36 px right of the Enter button's corner, so the line appears under
        // its caption.
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH + 36, 55 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + VL_OFFSET, BUTTON_WIDTH, BUTTON_HEIGHT), "____");
        GUI.backgroundColor = guiColor;
      }
	}
	
	public void GetPassword()
	{
       
      // The accepted name is shown as a plain label where the text field was, so it cannot be
      // edited at this step.
      GUI.Label(new Rect(20, 50 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + VL_OFFSET, TEXTFIELD_WIDTH, BUTTON_HEIGHT), (string)username);
      GUI.backgroundColor = guiColorAttn;
      // Back sits one row below the submit button, at y = 195 + 25 + 5 + 5 = 230; B or Escape act
      // the same.
      if (GUI.Button(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH, 50 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + VL_OFFSET + BUTTON_HEIGHT + PAD + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Back")
         ||(Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode.Equals(KeyCode.B) || Event.current.keyCode.Equals(KeyCode.Escape))))
      {
         Clear();
         Event.current.Use ();
         clickSound.Play();
      }
      GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH + 38, 55 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + VL_OFFSET + BUTTON_HEIGHT + PAD + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");                
      GUI.backgroundColor = guiColor;

      GUI.backgroundColor = guiColorAttn;
      // Return or Enter submit in either mode; L submits only when userMsg is "Log In", and C only
      // when it is "Create".
      if (GUI.Button(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH, 50 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + VL_OFFSET, BUTTON_WIDTH, BUTTON_HEIGHT), (string)userMsg) ||
         (Event.current.type.Equals(EventType.KeyUp) && (((Event.current.keyCode.Equals(KeyCode.L) || Event.current.keyCode.Equals(KeyCode.Return) || Event.current.keyCode.Equals(KeyCode.KeypadEnter)) && (string)userMsg == "Log In") || ((Event.current.keyCode.Equals(KeyCode.C) || Event.current.keyCode.Equals(KeyCode.Return) || Event.current.keyCode.Equals(KeyCode.KeypadEnter)) && (string)userMsg == "Create"))))
      {
         Event.current.Use ();
         clickSound.Play();
         // Only the name is passed to User. OnGUI switches to the mission menu once LoggedIn()
         // reports true.
         user.Authenticate((string)username);
      }
      // The underscore's x offset depends on the caption: 31 px for "Log In" and 33 px otherwise.
      if ((string)userMsg == "Log In")
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH + 31, 55 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + VL_OFFSET, BUTTON_WIDTH, BUTTON_HEIGHT), "_"); 
      else
        GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH + 18 + 15, 55 + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + VL_OFFSET, BUTTON_WIDTH, BUTTON_HEIGHT), "_");              
      GUI.backgroundColor = guiColor;
	}
	
	public void ShowLogin()
	{
      // Nothing of the login form is drawn while the intro is up.
      if (!displayIntro) {
	    GUI.Label(new Rect(0, 0, 450, 150), sts119Title);
	    if ((string)username == String.Empty)
           GetUsername();
	    else
	       GetPassword();
        GUI.Label(new Rect(20, 20 + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + PAD + BUTTON_HEIGHT + VL_OFFSET, 300, BUTTON_HEIGHT*2), (string)msg);
        GUI.Label(new Rect(20, 195, 110, 5 * BUTTON_HEIGHT), (string)loginRationale);
        GUI.Label(new Rect(20, 110, 350, 100), (string)welcomeMsg,"heading");
      }
    }

	public void ShowUserDetail()
	{
       user.DrawStats();
       GUI.backgroundColor = guiColorAttn;
       // Log Out sits on the group's bottom row, at y = 20 + 25 + 5 + 420 + 5 = 475. L or Escape
       // also log out. Clear runs before LogOut, so the name step starts empty.
       if (GUI.Button(new Rect (TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Log Out")
       ||(Event.current.type.Equals(EventType.KeyUp) && (Event.current.keyCode.Equals(KeyCode.L) || Event.current.keyCode.Equals(KeyCode.Escape))))
       {
         Event.current.Use();
         clickSound.Play();
         Clear();
         user.LogOut();
       }  
       GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 - BUTTON_WIDTH + 26 + 3, 25 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");                
       GUI.backgroundColor = guiColor;
    }
    
    public IEnumerator ShowEVASelection() 
    {    
       GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH, 20, 250, BUTTON_HEIGHT), "Select a Mission", "heading");

       GUI.Box(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH, 20 + BUTTON_HEIGHT, 330, 420), String.Empty);
         
       GUI.backgroundColor = guiColorAttn;
       // The old index is kept so a change by mouse or by number key plays the click sound once,
       // further down.
       int oldGridInt = selectionGridInt;
       // One column, with one toggle-styled row for each of the seven labels.
       selectionGridInt = GUI.SelectionGrid (new Rect (TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH + PAD, 20 + BUTTON_HEIGHT + PAD, 315, 200), selectionGridInt, labels, 1, "toggle");
       GUI.backgroundColor = guiColor;


       // Number keys 1–7, top row or keypad, select indices 0–6 in the blocks below.
       if (Event.current.type.Equals(EventType.KeyUp)
        && (Event.current.keyCode.Equals(KeyCode.Alpha1) || Event.current.keyCode.Equals(KeyCode.Keypad1)))
        {
         selectionGridInt = 0;
         Event.current.Use();
        } 
        if (Event.current.type.Equals(EventType.KeyUp)
        && (Event.current.keyCode.Equals(KeyCode.Alpha2) || Event.current.keyCode.Equals(KeyCode.Keypad2)))
         {
         selectionGridInt = 1;
         Event.current.Use();
         }
       
        if (Event.current.type.Equals(EventType.KeyUp)
        && (Event.current.keyCode.Equals(KeyCode.Alpha3) || Event.current.keyCode.Equals(KeyCode.Keypad3)))
         {
         selectionGridInt = 2;
         Event.current.Use();
         }
        if (Event.current.type.Equals(EventType.KeyUp)
        && (Event.current.keyCode.Equals(KeyCode.Alpha4) || Event.current.keyCode.Equals(KeyCode.Keypad4)))
         {
         selectionGridInt = 3;
         Event.current.Use();
         }
         
         if (Event.current.type.Equals(EventType.KeyUp)
        && (Event.current.keyCode.Equals(KeyCode.Alpha5) || Event.current.keyCode.Equals(KeyCode.Keypad5)))
         {
         selectionGridInt = 4;
         Event.current.Use();
         }
         
         if (Event.current.type.Equals(EventType.KeyUp)
        && (Event.current.keyCode.Equals(KeyCode.Alpha6) || Event.current.keyCode.Equals(KeyCode.Keypad6)))
         {
         selectionGridInt = 5;
         Event.current.Use();
         }
         
         if (Event.current.type.Equals(EventType.KeyUp)
        && (Event.current.keyCode.Equals(KeyCode.Alpha7) || Event.current.keyCode.Equals(KeyCode.Keypad7)))
         {
         selectionGridInt = 6;
         Event.current.Use();
         }
       
       if (oldGridInt != selectionGridInt)
          clickSound.Play();
       
       // Set only after the Start press and its 0.1 s wait, so this label appears on later passes.
       if (loading)
       {
           GUI.color = guiColorAttn;
           GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH,20 + BUTTON_HEIGHT + PAD + 420 + PAD + PAD - 3, BUTTON_WIDTH*2 , BUTTON_HEIGHT), "LOADING MISSION ...", "heading");
           GUI.color = guiColor;
       }

       // In the web player, a mission whose scene has not finished streaming shows progress
       // instead of Start. On other platforms this branch is never taken.
       if (((Application.platform == RuntimePlatform.OSXWebPlayer)||(Application.platform == RuntimePlatform.WindowsWebPlayer)) && !Application.CanStreamedLevelBeLoaded((string)GetLevelNameFromIndex(selectionGridInt)))
       { 
         // The button's click result is ignored; it only shows the percentage.
         GUI.Button(new Rect (700 - BUTTON_WIDTH,20 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), levelStreamProgress + " %");
         // Stream progress runs 0–1 and is scaled and truncated, so 0.456 shows as 45.
         levelStreamProgress = (int)(Application.GetStreamProgressForLevel((string)GetLevelNameFromIndex(selectionGridInt))*100);
         GUI.Label(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH,20 + BUTTON_HEIGHT + PAD + 420 + PAD + PAD - 3, BUTTON_WIDTH*2 , BUTTON_HEIGHT), "PREPARING MISSION", "heading");
         yield return null; 
       } else
       {
         GUI.backgroundColor = guiColorAttn;
         GUI.Label(new Rect(700 - BUTTON_WIDTH + 37, 25 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");
         // S, Return and Enter also start. Because && binds tighter than ||, the whole key test is
         // the right operand of the ||.
         if (user.LoggedIn()) 
           if ((GUI.Button(new Rect (700 - BUTTON_WIDTH,20 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Start"))
            || Event.current.type.Equals(EventType.KeyUp) 
            && (Event.current.keyCode.Equals(KeyCode.S) || Event.current.keyCode.Equals(KeyCode.Return) || Event.current.keyCode.Equals(KeyCode.KeypadEnter)))
           {       
             Event.current.Use();
             clickSound.Play();
             user.StayLoggedIn();
             // Code after this yield runs about 0.1 s later, outside OnGUI, so loading is set and
             // the scene load is requested on a later frame.
             yield return new WaitForSeconds(0.1f); 
        
             loading = true;
             Application.LoadLevel((string)GetLevelNameFromIndex(selectionGridInt));
           }

         GUI.backgroundColor = guiColor;
         yield return null; 
       }
    }

    /// <summary>
    /// Maps a menu index to a scene name, and menu order does not follow scene numbers: index 0
    /// (label 1) loads Station_7, and index 5 loads Station_1. Indices outside 0–6 give null.
    /// </summary>
    public object GetLevelNameFromIndex(int i)
    { object sceneName = null;
      switch (i) {
          case 0:
             sceneName = "Station_7";
             break;
          case 1:
             sceneName = "Station_3";
             break;
          case 2:
             sceneName = "Station_2";
             break;
          case 3:
             sceneName = "Station_4";
             break;
          case 4:
             sceneName = "Station_5";
             break;
          case 5:
             sceneName = "Station_1";
             break;
          case 6:
             sceneName = "Station_6";
             break;
          default:
             sceneName = null;
             break;       
      }
      return(sceneName);
    }
}
