/*
 * Shows the end-of-mission screen. Start reads the mission state from LevelInfo on the Main
 * Camera, scores it with CalcScore, passes the result to User.UpdateStats, then frees the cursor.
 * Each OnGUI draws a centred panel with the user's stats, a two-column mission breakdown whose
 * labels and values are newline-aligned strings, and a Done button. Done, or releasing D, Enter,
 * keypad Enter or Escape, keeps the user logged in and loads the login scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameOver : MonoBehaviour {

	public AudioSource clickSound;
	
	private LevelInfo info;
	private User user;
	private dynamic stats;
	private bool loading = false;
	
	private Color guiColor;
	private Color guiColorDim;
	private Color guiColorAttn;
	private object guiSkin;
	
	private int BUTTON_WIDTH = 100;	
	private int BUTTON_HEIGHT = 25;
	private int TEXTFIELD_WIDTH = 250;
	private int PAD = 5;
	private int GROUP_WIDTH = 720;
	private int GROUP_HEIGHT = 520;
	
	public void Start () {
		
		guiColor 		= new Color(1, 1, 1, 1);
		guiColorDim		= new Color(0.6f, 0.6f, 0.6f, 1);
		guiColorAttn	= new Color(1, 0, 0, 1);
		guiSkin			= Resources.Load("StationSkin");
		GameObject info_holder = GameObject.Find("Main Camera");
		user = (User)info_holder.GetComponent(typeof(User));
		info = (LevelInfo)info_holder.GetComponent(typeof(LevelInfo));
		stats = info.GetStateObject();
		object submitScore = CalcScore();
		user.UpdateStats(	stats.GetTimeElapsedInSeconds(),
							info.GetEVANumber(),
							submitScore,
							stats.MissionIsComplete()); 
		Screen.lockCursor = false;
	}
	
	public void OnGUI()
	{
		GUI.skin = (GUISkin)guiSkin;
		// The box is 40 pixels larger than the group each way, leaving a 20-pixel border: 760 by
		// 560 around the 720 by 520 group.
		GUI.Box(new Rect(	(Screen.width/2) - (GROUP_WIDTH+40)/2, 
							(Screen.height/2) - (GROUP_HEIGHT+40)/2, 
							GROUP_WIDTH+40, 
							GROUP_HEIGHT+40), 
				string.Empty);
		GUI.BeginGroup(new Rect((Screen.width/2) - GROUP_WIDTH/2, 
								(Screen.height/2) - GROUP_HEIGHT/2, 
								GROUP_WIDTH, 
								GROUP_HEIGHT));
		user.DrawStats();
		ShowMissionStats();
		GUI.backgroundColor = guiColorAttn;
		// The button spans x 600 to 700 at y 20+25+5+420+5 = 475, just below the 420-high stats
		// box; && binds tighter than ||, so this is click OR (key-up AND one of four keys).
		if(GUI.Button(	new Rect(700 - BUTTON_WIDTH, 
								20 + BUTTON_HEIGHT + PAD + 420 + PAD, 
								BUTTON_WIDTH, BUTTON_HEIGHT), "Done") 
				|| Event.current.type.Equals(EventType.KeyUp)
						&& (Event.current.keyCode == KeyCode.D
							|| Event.current.keyCode == KeyCode.KeypadEnter
							|| Event.current.keyCode == KeyCode.Return
							|| Event.current.keyCode == KeyCode.Escape)) {
			// Marks the event used so later GUI code in this pass ignores it.
			Event.current.Use();
			clickSound.Play();
			loading = true;
			user.StayLoggedIn();
			Application.LoadLevel("Station_Video_Login");
		}
		GUI.Label(	new Rect(	700 - BUTTON_WIDTH + 36,
								25 + BUTTON_HEIGHT + PAD + 420 + PAD, 
								BUTTON_WIDTH, 
								BUTTON_HEIGHT), "_");
		GUI.backgroundColor	= guiColor;
		if(loading) {
			GUI.color = guiColorAttn;
			GUI.Label(new Rect(	20 + this.TEXTFIELD_WIDTH + this.BUTTON_WIDTH, 
							20 + BUTTON_HEIGHT + PAD + 420 + PAD + this.PAD, 
							BUTTON_WIDTH*2, BUTTON_HEIGHT), "LOADING ...", "heading");
			GUI.color = guiColor;
		}
		GUI.EndGroup();
	}
	
	public void ShowMissionStats()
	{
		GUI.Label(new Rect(	20 + this.TEXTFIELD_WIDTH + this.BUTTON_WIDTH, 
							20, 
							290 + BUTTON_WIDTH, BUTTON_HEIGHT), "Mission Statistics", "heading");
		GUI.Box(new Rect(	this.TEXTFIELD_WIDTH + 20 + this.BUTTON_WIDTH, 
							20 + BUTTON_HEIGHT, 
							330, 420), 
				string.Empty);
		GUI.Label(
			new Rect(	20 + TEXTFIELD_WIDTH + 70 + PAD - 5, 
						20 + BUTTON_HEIGHT + PAD, 
						200, 
						420 - 2*PAD),
			(string)this.PrintMissionStatsLHS(), 
			"raLabel");
		GUI.Label(
			new Rect(	20 + TEXTFIELD_WIDTH + 70 + PAD + 100 + PAD + this.BUTTON_WIDTH, 
						20 + BUTTON_HEIGHT + PAD, 
						200, 
						420 - 2*PAD),
			(string)this.PrintMissionStatsRHS());
	}
	
	[Boo.Lang.DuckTyped()]
	public object PrintMissionStatsLHS()
	{
		dynamic objs = stats.GetObjectives();
		// Each line break pairs a label with a row of the PrintMissionStatsRHS string; adding or
		// removing a row on one side misaligns every later label.
		return "Spacewalk " + info.GetNewEVANumber() + "\n\n\n" +
				"Expected Time:" +
				"\n\nTime Elapsed:" +
				"\n\nTime Bonus:" +
				"\n\n\nOxygen Remaining:" +
				"\n\n" +		
				"\n\nOxygen Bonus:" + GetObjsLHS(objs) +
				"\n\nObjective Score:" +
				"\n\n\n" +
				"Total Score:";
	}
	
	//build a formatted message to show mission stats
	[Boo.Lang.DuckTyped()]
	public object PrintMissionStatsRHS()
	{
		dynamic expTime 		= stats.GetExpectedTime();
		dynamic elapsedTime 	= stats.GetTimeElapsedInSeconds();
		dynamic timeBonus	= expTime - elapsedTime;
		dynamic oxyRemaining	= stats.GetRemainingOxygen();
		// Convert.ToInt32 rounds to the nearest integer, so remaining oxygen 0.437 gives a bonus
		// of 44.
		int oxyBonus 		= System.Convert.ToInt32(oxyRemaining*100);
		
		dynamic objs 		= stats.GetObjectives();
		
		int score			= System.Convert.ToInt32(this.CalcScore());
		
		string completeStr	= "MISSION FAILED";
		if(stats.MissionIsComplete()) completeStr = "MISSION SUCCESSFUL";
		
		object statsPanelRHS;
		if (stats.MissionIsComplete()) {
			statsPanelRHS = string.Empty + completeStr + "\n\n\n"
				+ expTime + " s" +
				"\n-" + "\n" + elapsedTime + " s" +
				"\n----" + "\n" + timeBonus +
				"\n" +	"\n\n" + oxyRemaining.ToString("0.##") +
				"\nx" + "\n" + "100" +
				"\n----" + "\n" + oxyBonus + "\n" + GetObjsRHS(objs) +
				"\n----" +  "\n" + CalcObjSubtotal() +
				"\n\n" + "\n" + score;
		} else {
			// On failure both bonuses read Not Awarded, matching CalcScore, which zeroes them.
			statsPanelRHS = string.Empty + completeStr + "\n\n\n"
				+ expTime + " s" +
				"\n-" + "\n" + elapsedTime + " s" +
				"\n----" + "\nNot Awarded" +
				"\n" +	"\n\n" + oxyRemaining.ToString("0.##") +
				"\nx" + "\n" + "100" +
				"\n----" + "\nNot Awarded" + "\n" + GetObjsRHS(objs) +
				"\n----" +  "\n" + CalcObjSubtotal() +
				"\n\n" + "\n" + score;
		}
		return statsPanelRHS;
	}
	
	public int CalcObjSubtotal()
	{
		dynamic objs		= stats.GetObjectives();
		int subtotal	= 0;
		foreach(dynamic o in objs) {
			// Only objectives with a true status add their value; values 10 and 20 with just the
			// first complete give 10.
			if(o["status"]) {
				subtotal += o["value"];
			}
		}
		return subtotal;
	}
	
	[Boo.Lang.DuckTyped()]
	public object CalcScore()
	{
		dynamic expTime 		= stats.GetExpectedTime();
		dynamic elapsedTime 	= stats.GetTimeElapsedInSeconds();
		dynamic timeBonus	= expTime - elapsedTime;
		dynamic oxyRemaining	= stats.GetRemainingOxygen();
		dynamic oxyBonus 	= oxyRemaining*100;
		// A failed mission keeps only objective points: expected 600 s, elapsed 450 s and oxygen
		// 0.5 score 150 + 50 plus objectives on success, but objectives alone on failure. The time
		// bonus goes negative when elapsed exceeds expected.
		if(!stats.MissionIsComplete()) {
			timeBonus = 0; oxyBonus = 0;
		}
		
		
		dynamic objs 		= stats.GetObjectives();
		dynamic score 		= timeBonus + oxyBonus;
		
		foreach(dynamic o in objs)
			if(o["status"]) score += o["value"];
		
		return score;
	}
	
	public string GetObjsLHS(object objs)
	{
		// The leading break lines the descriptions up with the values GetObjsRHS appends after the
		// oxygen bonus.
		string msg = "\n";
		foreach(dynamic o in (IEnumerable)objs){
			msg += "\n\n" + o["description"] + ":";
		}
		return msg;
	} 
	
	public string GetObjsRHS(object objs)
	{
		string msg = string.Empty;
		foreach(dynamic o in (IEnumerable)objs){
			if(o["status"])
				msg += "\n\n" + o["value"];
			else
				msg += "\n\nIncomplete";
		}
		return msg;
	} 

	public void Main () {
	}
}
