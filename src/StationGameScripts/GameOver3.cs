/*
 * Shows the end-of-mission summary. Start takes User, LevelInfo and State3 from "Main Camera",
 * records the time, EVA number, score and completion in User once, and unlocks the cursor. OnGUI
 * then draws the user's stats beside a two-column mission table. The labels in the left column
 * line up row for row with the values on the right through matching newline counts, so editing one
 * column needs the same change in the other. "Done" or D, Enter or Escape returns to the login
 * level.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameOver3 : MonoBehaviour
{
	private LevelInfo info;

	private User user;

	private State3 stats;

	private bool loading = false;

	private Color guiColor;

	private Color guiColorDim;

	private Color guiColorAttn;

	private object guiSkin;

	public AudioSource clickSound;

	private int BUTTON_WIDTH = 100;

	private int BUTTON_HEIGHT = 25;

	private int TEXTFIELD_WIDTH = 250;

	private int PAD = 5;

	private int GROUP_WIDTH = 720;

	private int GROUP_HEIGHT = 520;

	public virtual void Start()
	{
		guiColor = new Color(1f, 1f, 1f, 1f);
		guiColorDim = new Color(0.6f, 0.6f, 0.6f, 1f);
		guiColorAttn = new Color(1f, 0f, 0f, 1f);
		guiSkin = Resources.Load("StationSkin");
		GameObject gameObject = GameObject.Find("Main Camera");
		user = (User)gameObject.GetComponent(typeof(User));
		info = (LevelInfo)gameObject.GetComponent(typeof(LevelInfo));
		stats = (State3)gameObject.GetComponent("State3");
		// The score is computed and saved here just once. The score drawn later is recomputed for
		// display with CalcScore.
		user.UpdateStats(stats.GetTimeElapsedInSeconds(), info.GetEVANumber(), CalcScore(), stats.MissionIsComplete());
		// This frees the cursor so the Done button can be clicked with the mouse.
		Screen.lockCursor = false;
	}

	public virtual void OnGUI()
	{
		GUI.skin = (GUISkin)RuntimeServices.Coerce(guiSkin, typeof(GUISkin));
		GUI.Box(new Rect(20f, 20f, Screen.width - 40, Screen.height - 40), string.Empty);
		GUI.BeginGroup(new Rect(Screen.width / 2 - GROUP_WIDTH / 2, Screen.height / 2 - GROUP_HEIGHT / 2, GROUP_WIDTH, GROUP_HEIGHT));
		user.DrawStats();
		ShowMissionStats();
		GUI.backgroundColor = guiColorAttn;
		// The button sits at x 600 and y 20 + 25 + 5 + 420 + 5 = 475 inside the 720 × 520 group.
		// This places it below the 420 px stats box.
		if (GUI.Button(new Rect(700 - BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "Done") || Enum.Equals(Event.current.type, EventType.KeyUp) && (Event.current.keyCode == KeyCode.D || Event.current.keyCode == KeyCode.KeypadEnter || Event.current.keyCode == KeyCode.Return || Event.current.keyCode == KeyCode.Escape))
		{
			Event.current.Use();
			clickSound.Play();
			loading = true;
			user.StayLoggedIn();
			Application.LoadLevel("Station_Video_Login");
		}
		// Underscore mark over the Done button for its D shortcut.
		GUI.Label(new Rect(700 - BUTTON_WIDTH + 36, 25 + BUTTON_HEIGHT + PAD + 420 + PAD, BUTTON_WIDTH, BUTTON_HEIGHT), "_");
		GUI.backgroundColor = guiColor;
		// After Done is chosen, "LOADING ..." is drawn in red for as long as this screen keeps
		// drawing.
		if (loading)
		{
			GUI.color = guiColorAttn;
			GUI.Label(new Rect(20 + TEXTFIELD_WIDTH + BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD + 420 + PAD + PAD, BUTTON_WIDTH * 2, BUTTON_HEIGHT), "LOADING ...", "heading");
			GUI.color = guiColor;
		}
		GUI.EndGroup();
	}

	public virtual void ShowMissionStats()
	{
		GUI.Label(new Rect(20 + TEXTFIELD_WIDTH + BUTTON_WIDTH, 20f, 290 + BUTTON_WIDTH, BUTTON_HEIGHT), "Mission Statistics", "heading");
		GUI.Box(new Rect(TEXTFIELD_WIDTH + 20 + BUTTON_WIDTH, 20 + BUTTON_HEIGHT, 330f, 420f), string.Empty);
		// The left text is built as an untyped object, so Label is called by reflection with the
		// right-aligned "raLabel" style.
		UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[] { new Rect(20 + TEXTFIELD_WIDTH + 70 + PAD - 5, 20 + BUTTON_HEIGHT + PAD, 200f, 420 - 2 * PAD), PrintMissionStatsLHS(), "raLabel" }, typeof(MonoBehaviour));
		GUI.Label(new Rect(20 + TEXTFIELD_WIDTH + 70 + PAD + 100 + PAD + BUTTON_WIDTH, 20 + BUTTON_HEIGHT + PAD, 200f, 420 - 2 * PAD), PrintMissionStatsRHS());
	}

	[DuckTyped]
	public virtual object PrintMissionStatsLHS()
	{
		// Only the first objective is shown, so at least one objective must exist.
		Hash[] objectives = stats.GetObjectives();
		object text = RuntimeServices.InvokeBinaryOperator("op_Addition", "Spacewalk ", info.GetNewEVANumber());
		text = RuntimeServices.InvokeBinaryOperator("op_Addition", text, "\n\n\nExpected Time:\n\nTime Elapsed:\n\nTime Bonus:\n\n\nOxygen Remaining:\n\n\n\nOxygen Bonus:\n\n\nTools Collected:\n\n\n\nTools Bonus:\n\n\n");
		text = RuntimeServices.InvokeBinaryOperator("op_Addition", text, ((Hashtable)objectives[0])["description"]);
		text = RuntimeServices.InvokeBinaryOperator("op_Addition", text, ":\n\n\nTotal Score:");
		return text;
	}

	public virtual string PrintMissionStatsRHS()
	{
		int expectedTime = stats.GetExpectedTime();
		int timeElapsedInSeconds = stats.GetTimeElapsedInSeconds();
		// This goes negative when the mission overruns. For example, 300 s expected and 340 s
		// elapsed gives -40.
		int timeBonus = expectedTime - timeElapsedInSeconds;
		float remainingOxygen = stats.GetRemainingOxygen();
		// Oxygen is truncated here, so 0.756 shows as 75. CalcScore keeps 75.6 until the final int
		// cast at the score line.
		int oxygenBonus = (int)(remainingOxygen * 100f);
		int numToolsCollected = stats.GetNumToolsCollected();
		int toolsBonus = numToolsCollected * 100;
		Hash[] objectives = stats.GetObjectives();
		string s = "Incomplete";
		// A true status shows the objective's value. Otherwise the row reads "Incomplete".
		if (RuntimeServices.ToBool(((Hashtable)objectives[0])["status"]))
		{
			s = (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", string.Empty, ((Hashtable)objectives[0])["value"]), typeof(string));
		}
		int score = (int)CalcScore();
		string outcome = "MISSION FAILED";
		if (stats.MissionIsComplete())
		{
			outcome = "MISSION SUCCESSFUL";
		}
		// The "-", "x" and "----" lines lay each bonus out as a written sum whose result is
		// appended below it.
		string timeLines = "\n\n\n" + expectedTime + " s\n-\n" + timeElapsedInSeconds + " s\n----\n";
		string oxygenLines = "\n\n\n" + remainingOxygen.ToString("0.##") + "\nx\n100\n----\n";
		string rest = "\n\n\n" + numToolsCollected + "\nx\n100\n----\n" + toolsBonus + "\n\n\n" + s + "\n\n\n" + score;
		string result;
		if (stats.MissionIsComplete())
		{
			result = outcome + timeLines + timeBonus + oxygenLines + oxygenBonus + rest;
		}
		else
		{
			// A failed mission shows "Not Awarded" for time and oxygen, matching CalcScore, which
			// zeroes both.
			result = outcome + timeLines + "Not Awarded" + oxygenLines + "Not Awarded" + rest;
		}
		return result;
	}

	/// <summary>
	/// The score is time bonus plus oxygen × 100 plus 100 per tool, with the first objective's
	/// value added when its status is true. For example, a completed run with 300 s expected, 240 s
	/// elapsed, 0.5 oxygen and 3 tools scores 60 + 50 + 300 = 410 before the objective value.
	/// </summary>
	public virtual float CalcScore()
	{
		int expectedTime = stats.GetExpectedTime();
		int timeElapsedInSeconds = stats.GetTimeElapsedInSeconds();
		int timeBonus = expectedTime - timeElapsedInSeconds;
		float remainingOxygen = stats.GetRemainingOxygen();
		float oxygenBonus = remainingOxygen * 100f;
		// A failed mission earns only the tools bonus and the objective value.
		if (!stats.MissionIsComplete())
		{
			timeBonus = 0;
			oxygenBonus = 0f;
		}
		Hash[] objectives = stats.GetObjectives();
		int numToolsCollected = stats.GetNumToolsCollected();
		int toolsBonus = numToolsCollected * 100;
		float score = timeBonus + oxygenBonus + toolsBonus;
		if (RuntimeServices.ToBool(((Hashtable)objectives[0])["status"]))
		{
			score = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", score, ((Hashtable)objectives[0])["value"]));
		}
		return score;
	}

	public virtual void Main()
	{
	}
}
