/*
 * Shows the end-of-mission debriefing screen and records the run. Start takes the user and
 * level-info components from the Sphere1 object, gets a stats object from the level info, computes
 * a score, and passes it to the user with the elapsed time, experiment number and completion flag.
 * OnGUI then redraws every frame: the user's own stats panel, a two-column breakdown built from
 * the same stats (captions on the left, figures on the right), and a Done control that loads the
 * login scene. The stats object is called through dynamic lookup, so it must provide the time,
 * oxygen, objective and completion methods used here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Timers;

[System.Serializable]
public class GameOver6 : MonoBehaviour
{
	public AudioSource clickSound;
		
	LevelInfo info;
	User user;
	/// <summary>
	/// Bound at run time, so a missing method on this object fails only when it is called, not at
	/// compile time.
	/// </summary>
	dynamic stats;
	/// <summary>
	/// Set once Done fires; from then on, the LOADING label is drawn until the new scene replaces
	/// this one.
	/// </summary>
	bool loading = false;
	
	Color guiColor;
	Color guiColorDim;
	Color guiColorAttn;
	object guiSkin;
	
	int BUTTON_WIDTH = 100;
	int BUTTON_HEIGHT = 25;
	int TEXTFIELD_WIDTH = 250;
	int PAD = 5;
	int GROUP_WIDTH = 720;
	int GROUP_HEIGHT = 520;
	
	public void Start ()
	{
		guiColor = new Color (1.0f, 1.0f, 1.0f);
		guiColorDim = new Color (0.6f, 0.6f, 0.6f);
		guiColorAttn = new Color (1.0f, 0.0f, 0.0f);
		
		guiSkin = Resources.Load ("StationSkin");
		GameObject gObject = GameObject.Find ("Sphere1");
		user = (User)gObject.GetComponent (typeof(User));
		info = (LevelInfo)gObject.GetComponent (typeof(LevelInfo));
		stats = info.GetStateObject ();
		
		// The score is computed once here for recording; the screen recomputes it every frame from
		// the same stats.
		object score = CalcScore ();
		user.UpdateStats (stats.GetTimeElapsedInSeconds (), info.GetEVANumber (), score, stats.MissionIsComplete ());
		Screen.lockCursor = false;
	}
	
	public void OnGUI ()
	{
		GUI.skin = (GUISkin)guiSkin;
		
		//Debriefing window
		GUI.Box (new Rect (Screen.width/2 - (GROUP_WIDTH+40)/2, Screen.height/2 - (GROUP_HEIGHT+40)/2, GROUP_WIDTH + 40, GROUP_HEIGHT + 40) , "");
		// Every rectangle drawn until EndGroup is relative to this centred group, which sits 20
		// pixels inside the backing box on each side.
		GUI.BeginGroup (new Rect (Screen.width/2 - GROUP_WIDTH/2, Screen.height/2 - GROUP_HEIGHT/2, GROUP_WIDTH, GROUP_HEIGHT));
		//Mission Stats
		user.DrawStats ();
		
		ShowMissionStats ();
		
		//Done Button
		GUI.backgroundColor = guiColorAttn;
		// Fires on a click or on the release of D, Return, keypad Enter or Escape; because only
		// KeyUp is tested, one keypress triggers it once.
		if (GUI.Button (new Rect (700 - BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD + 420 + PAD, 
				BUTTON_WIDTH, BUTTON_HEIGHT), "Done") || 
				(Event.current.type.Equals (EventType.KeyUp) && (Event.current.keyCode == KeyCode.D ||
				Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Return || 
				Event.current.keyCode == KeyCode.Escape))) {
			// Consuming the event stops other GUI code in this frame from reacting to the same
			// click or key.
			Event.current.Use();
			clickSound.Play();
			loading = true;
			user.StayLoggedIn ();
			Application.LoadLevel("Station_Video_Login");
		}
		GUI.Label (new Rect (700-BUTTON_WIDTH+36, 25 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");
		GUI.backgroundColor = guiColor;
		
		if (loading) {
			GUI.color = guiColorAttn;
			GUI.Label(new Rect(20+TEXTFIELD_WIDTH + BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD + 420 + PAD + PAD, BUTTON_WIDTH * 2, BUTTON_HEIGHT), "LOADING ...", "heading");;
			GUI.color = guiColor;
		}
			
		GUI.EndGroup ();
		
	}
	
	public void ShowMissionStats() {
		GUI.Label(new Rect(20 + TEXTFIELD_WIDTH + BUTTON_WIDTH, 20, 290 + BUTTON_WIDTH, BUTTON_HEIGHT),
				"Mission Statistics", "heading");
		GUI.Box(new Rect(TEXTFIELD_WIDTH+20+BUTTON_WIDTH, 20+BUTTON_HEIGHT, 330, 420), "");
		// The two labels sit side by side, so the line breaks in the left and right texts must
		// stay matched for each caption to line up with its figure.
		GUI.Label(new Rect(20+TEXTFIELD_WIDTH+90+PAD-5, 20 + BUTTON_HEIGHT + PAD, 200, 420-(2*PAD)), (string)PrintMissionStatsLHS(), "raLabel");
		GUI.Label(new Rect(20+TEXTFIELD_WIDTH+90+PAD+100+PAD+BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD, 200, 420-(2*PAD)), (string)PrintMissionStatsRHS());
	}
	
	//Functions for generating the mission stats screen
	[Boo.Lang.DuckTyped]
	public object PrintMissionStatsLHS() {
		object objs = stats.GetObjectives();
		// Captions only; the figures come from PrintMissionStatsRHS. The leading newline from
		// GetObjsLHS matches the newline that the right column puts after the battery bonus.
		return "Experiment " + info.GetNewEVANumber() + "\n\n\n" + 
				"Expected Time:" + "\n\n" + 
				"Time Elapsed:" + "\n\n" + "Time Bonus:" + "\n\n" + "\n" +
				"Battery Remaining:" + "\n\n" + "\n\n" + "Battery Bonus:" + 
				GetObjsLHS(objs) + "\n\n" + "Objective Score:" + "\n\n" + "\n" + "Total Score:";
	}
	
	[Boo.Lang.DuckTyped]
	public object PrintMissionStatsRHS() {
		dynamic expTime = stats.GetExpectedTime();
		dynamic time = stats.GetTimeElapsedInSeconds();
		// Positive when the run beat the expected time: 300 s expected and 250 s taken gives 50,
		// while an overrun gives a negative bonus.
		dynamic delta = expTime - time;
		dynamic oxRemain = stats.GetRemainingOxygen();
		// The battery fraction is scaled to points and rounded by Convert.ToInt32, to the nearest
		// even number on a .5 tie; 0.437 gives 44.
		int oxygenDelta = Convert.ToInt32(oxRemain * 100);
		dynamic objs = stats.GetObjectives();
		// Convert.ToInt32 rounds the possibly fractional score for display, while the value
		// recorded in Start is passed on as computed.
		int score = Convert.ToInt32(CalcScore());
		string missionSuccess = "MISSION FAILED";
		if (stats.MissionIsComplete()) missionSuccess = "MISSION SUCCESSFUL";
		// On failure, the time and battery lines read Not Awarded, matching CalcScore, which
		// zeroes both bonuses; finished objectives still count.
		if (stats.MissionIsComplete()) {
			return "" + missionSuccess + "\n\n\n" + expTime + " s" + "\n" + "-" + "\n" + time + " s" + 
				"\n" + "----" + "\n" + delta + "\n" +
				"\n\n" + oxRemain.ToString ("0.##") + "\n" + "x" + "\n" + "100" + "\n" + "----" + "\n" + oxygenDelta + "\n" +
						GetObjsRHS(objs) + "\n" + "----" + "\n" + CalcObjSubtotal() + "\n\n" + "\n" + score;
		}
		else {
			return "" + missionSuccess + "\n\n\n" + expTime + " s" + "\n" + "-" + "\n" + time + " s" + 
				"\n" + "----" + "\nNot Awarded" + "\n" +
				"\n\n" + oxRemain.ToString ("0.##") + "\n" + "x" + "\n" + "100" + "\n" + "----" + "\nNot Awarded" + "\n" +
						GetObjsRHS(objs) + "\n" + "----" + "\n" + CalcObjSubtotal() + "\n\n" + "\n" + score;
		}
	}
	
	public int CalcObjSubtotal() {
		dynamic objs = stats.GetObjectives();
		
		int total = 0;
		// Adds the value of each objective whose status is true; if only the first is done, at
		// 100, the result is 100, and an empty list gives 0.
		foreach (dynamic obj in objs) {
			if ((bool)obj["status"]) {
				total += obj["value"];
			}
		}
		return total;
	}
	
	[Boo.Lang.DuckTyped]
	public object CalcScore() {
		dynamic expTime = stats.GetExpectedTime();
		dynamic time = stats.GetTimeElapsedInSeconds();
		dynamic delta = expTime - time;
		dynamic oxRemain = stats.GetRemainingOxygen();
		dynamic oxygenDelta = oxRemain * 100;
		// Without completion, both bonuses are zeroed, so a failed run scores only its finished
		// objectives.
		if (!stats.MissionIsComplete()) {
			delta = 0;
			oxygenDelta = 0;
		}
		dynamic objs = stats.GetObjectives();			
		// With 300 s expected, 250 s elapsed, 0.4 battery left and both objectives done (100 and
		// 200), the score is 50 + 40 + 300 = 390.
		dynamic score = delta + oxygenDelta;
		foreach (dynamic obj in objs) {
			if ((bool)obj["status"]) {
				score += obj["value"];
			}
		}
		return score;
	}
	
	public string GetObjsLHS(object objs) {
		// The leading newline and the double newline per entry mirror GetObjsRHS, so each
		// description lines up with its points.
		string text = "\n";
			
		foreach (dynamic obj in (IEnumerable)objs) {
			text += "\n\n" + obj["description"] + ":";
		}
		return text;
	}
	
	public string GetObjsRHS(object objs) {
		string text = "";
		// Each objective yields one entry: its value when its status is true, otherwise
		// Incomplete.
		foreach (dynamic obj in (IEnumerable)objs) {
			if ((bool)obj["status"]) {
				text += "\n\n" + obj["value"];
			}
			else {
				text += "\n\nIncomplete";
			}
		}
		return text;
	}
	
}
