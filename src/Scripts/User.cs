/*
 * Keeps a per-player profile in PlayerPrefs, each setting and stat stored under the username, a
 * dot and a field name, with the current name under ".username". Authenticate logs in or creates a
 * profile, the getters and setters read and write the current user's keys, and UpdateStats folds
 * one EVA result into the totals that PrintStats and DrawStats show. A ".dirty" flag set in Start
 * and cleared by StayLoggedIn decides whether the next Start keeps the stored login. The
 * Achievements component is synchronized on authentication and told about completed EVAs.
 */
using System;
using UnityEngine;

[Serializable]
public class User : MonoBehaviour {
	private string username;
	private Achievements achievements;

	public void Start() {
		// Found on the same GameObject; Authenticate, UpdateStats and DrawStats all call into it.
		achievements = gameObject.GetComponent("Achievements") as Achievements;
		username = PlayerPrefs.GetString(".username");
		// A flag still at 1 means StayLoggedIn was not called since the previous Start, so the
		// stored login is dropped; setting it to 1 again means this session must clear it to
		// survive the next Start.
		if (Dirty() != 0) LogOut();
		Dirty(1);
	}
	
	public void LogOut() {
		PlayerPrefs.SetString(".username", String.Empty);
		username = String.Empty;
	}
	
	/// <summary>
	/// Logged out is represented by an empty username, as set by LogOut and by a rejected name in
	/// Authenticate.
	/// </summary>
	public bool LoggedIn() { return (username != String.Empty); }
	public object Username() { return (username); }
	
	/// <summary>
	/// The bare username key, written with an empty value when a profile is created, is what marks
	/// the profile as existing.
	/// </summary>
	public bool UsernameExists(object n) {
		return PlayerPrefs.HasKey((string)n);
	}
	
	/// <summary>
	/// Both branches end by synchronizing achievements, even when a new name is refused.
	/// </summary>
	public void Authenticate(object n) {
		if (UsernameExists(n)) {	// Username exists
			PlayerPrefs.SetString(".username", (string)n);
			username = (string)n;
			
			achievements.Synchronize();
		}
		else {	// Create new profile from username
			// A name containing a dot is refused: no keys are written and the in-memory username
			// is emptied, while the stored ".username" is left unchanged.
			if (!((string)n).Contains(".")) {
				PlayerPrefs.SetString((string)n, String.Empty);
				PlayerPrefs.SetString(".username", (string)n);
				username = (string)n;

				// Create the following stats
				PlayerPrefs.SetInt(n + ".timeInSpace", 0);
				PlayerPrefs.SetInt(n + ".EVAsCompleted", 0);
				PlayerPrefs.SetInt(n + ".totalScore", 0);
				PlayerPrefs.SetInt(n + ".EVA1Score", 0);
				PlayerPrefs.SetInt(n + ".EVA2Score", 0);
				PlayerPrefs.SetInt(n + ".EVA3Score", 0);
				PlayerPrefs.SetInt(n + ".EVA4Score", 0);
				PlayerPrefs.SetInt(n + ".EVA5Score", 0);
				PlayerPrefs.SetInt(n + ".EVA6Score", 0);
				PlayerPrefs.SetInt(n + ".EVA7Score", 0);
				PlayerPrefs.SetInt(n + ".EVA1Complete", 0);
				PlayerPrefs.SetInt(n + ".EVA2Complete", 0);
				PlayerPrefs.SetInt(n + ".EVA3Complete", 0);
				PlayerPrefs.SetInt(n + ".EVA4Complete", 0);
				PlayerPrefs.SetInt(n + ".EVA5Complete", 0);
				PlayerPrefs.SetInt(n + ".EVA6Complete", 0);
				PlayerPrefs.SetInt(n + ".EVA7Complete", 0);
				// Setting defaults: sensitivity 10, captions and good graphics off, module info
				// and quick help on.
				PlayerPrefs.SetFloat(n + ".mouseSensitivity", 10.0f);
				PlayerPrefs.SetInt(n + ".closedCaptions", 0);
				PlayerPrefs.SetInt(n + ".moduleInfo", 1);
				PlayerPrefs.SetInt(n + ".quickHelp", 1);
				PlayerPrefs.SetInt(n + ".goodGraphics", 0);
			}
			else username = String.Empty;
			
			achievements.Synchronize();
		}
	}
	
	/// <summary>
	/// With no one logged in the prefix is empty, so the key read is just ".mouseSensitivity".
	/// </summary>
	public float GetMouseSensitivity() {
		return PlayerPrefs.GetFloat(username + ".mouseSensitivity");
	}
	
	public void SetMouseSensitivity(float f) {
		PlayerPrefs.SetFloat(username + ".mouseSensitivity", f);
	}
	
	public bool GetClosedCaptions() {
		return PlayerPrefs.GetInt(username + ".closedCaptions") != 0;
	}
	
	public void SetClosedCaptions(bool b) {
		if (b) PlayerPrefs.SetInt(username + ".closedCaptions", 1);
		else PlayerPrefs.SetInt(username + ".closedCaptions", 0);
	}
	
	public bool GetModuleInfo() {
		return PlayerPrefs.GetInt(username + ".moduleInfo") != 0;
	}
	
	public void SetModuleInfo(bool b) {
		if (b) PlayerPrefs.SetInt(username + ".moduleInfo", 1);
		else PlayerPrefs.SetInt(username + ".moduleInfo", 0);
	}
	
	public bool GetQuickHelp() {
		return PlayerPrefs.GetInt(username + ".quickHelp") != 0;
	}
	
	public void SetQuickHelp(bool b) {
		if (b) PlayerPrefs.SetInt(username + ".quickHelp", 1);
		else PlayerPrefs.SetInt(username + ".quickHelp", 0);
	}

	public void SetGoodGraphics(bool b) {
		if (b) PlayerPrefs.SetInt(username + ".goodGraphics", 1);
		else PlayerPrefs.SetInt(username + ".goodGraphics", 0);
	}

	public bool GetGoodGraphics() {
		return PlayerPrefs.GetInt(username + ".goodGraphics") != 0;
	}

	/// <summary>
	/// Arguments go through Convert, so boxed numbers or numeric strings work; time is in seconds,
	/// since PrintStats divides it by 3600 for hours.
	/// </summary>
	public void UpdateStats(object time, object EVANumber, object EVAScore, object completed) {
		// Update time in space
		var tis = PlayerPrefs.GetInt(username + ".timeInSpace");
		// Convert.ToInt32 rounds a double to nearest with ties to even, so 2.5 adds 2.
		tis += Convert.ToInt32(time);
		PlayerPrefs.SetInt(username + ".timeInSpace", tis);
		
		// Only a positive score counts as an attempt; a zero or negative score adds time and
		// nothing else.
		if (Convert.ToDouble(EVAScore) > 0) {
			// Update number of EVAs completed
			var ec = PlayerPrefs.GetInt(username + ".EVAsCompleted");
			ec++;
			PlayerPrefs.SetInt(username + ".EVAsCompleted", ec);
			
			// Update highest score in the EVA, if applicable
			var hs = PlayerPrefs.GetInt(username + ".EVA" + EVANumber + "Score");
			// Compared as a double before rounding: a stored best of 40 and a new 55.4 writes 55.
			if (Convert.ToDouble(EVAScore) > hs) {
				PlayerPrefs.SetInt(username + ".EVA" + EVANumber + "Score", Convert.ToInt32(EVAScore));
			
				// Update total score
				int ts = 0;
				// The total is recomputed as the sum of all seven per-EVA bests, so bests of 55
				// and 30 with five zeros give 85.
				for (int i=1;i<=7;i++) 
					ts += PlayerPrefs.GetInt(username + ".EVA" + i + "Score");
				PlayerPrefs.SetInt(username + ".totalScore", ts);
			}
			
			if (Convert.ToBoolean(completed)) achievements.UpdateAchievement("all_levels", "EVA" + EVANumber + "Complete", 1);
		}
	}
	
	public string PrintStats() {
		var ts = PlayerPrefs.GetInt(username + ".totalScore");
		var ec = PlayerPrefs.GetInt(username + ".EVAsCompleted");
		// Seconds to hours with up to two decimals: 5400 gives "1.5".
		var t = (PlayerPrefs.GetInt(username + ".timeInSpace") / 3600.0f).ToString("0.##");
		var s1 = PlayerPrefs.GetInt(username + ".EVA1Score");
		var s2 = PlayerPrefs.GetInt(username + ".EVA2Score");
		var s3 = PlayerPrefs.GetInt(username + ".EVA3Score");
		var s4 = PlayerPrefs.GetInt(username + ".EVA4Score");
		var s5 = PlayerPrefs.GetInt(username + ".EVA5Score");
		var s6 = PlayerPrefs.GetInt(username + ".EVA6Score");
		var s7 = PlayerPrefs.GetInt(username + ".EVA7Score");
		var e1 = "No ";
		var e2 = "No ";
		var e3 = "No ";
		var e4 = "No ";
		var e5 = "No ";
		var e6 = "No ";
		var e7 = "No ";
		
		if (PlayerPrefs.GetInt(username + ".EVA1Complete") != 0) e1 = "Yes";
		if (PlayerPrefs.GetInt(username + ".EVA2Complete") != 0) e2 = "Yes";
		if (PlayerPrefs.GetInt(username + ".EVA3Complete") != 0) e3 = "Yes";
		if (PlayerPrefs.GetInt(username + ".EVA4Complete") != 0) e4 = "Yes";
		if (PlayerPrefs.GetInt(username + ".EVA5Complete") != 0) e5 = "Yes";
		if (PlayerPrefs.GetInt(username + ".EVA6Complete") != 0) e6 = "Yes";
		if (PlayerPrefs.GetInt(username + ".EVA7Complete") != 0) e7 = "Yes";
	
		// Display rows read stored EVA numbers in this order: Spacewalk 1 to 6 use EVA7, 3, 2, 4,
		// 5 and 1, and Experiment 7 uses EVA6.
		var str = "CAREER STATISTICS\n\n" +
				"Total Score: " + ts + "\nSpacewalks Attempted: " + ec + "\n" +
				"Time Spent in Space: " + t + " hrs" + "\n\n\n" +
				"MISSION STATISTICS" + "\n\n" +
				"Mission\t\t\t\tCompleted\t\tBest Score" + "\n" +
				"\nSpacewalk 1\t\t" + e7 + "\t\t\t\t" + s7 +
				"\nSpacewalk 2\t\t" + e3 + "\t\t\t\t" + s3 +
				"\nSpacewalk 3\t\t" + e2 + "\t\t\t\t" + s2 +
				"\nSpacewalk 4\t\t" + e4 + "\t\t\t\t" + s4 +
				"\nSpacewalk 5\t\t" + e5 + "\t\t\t\t" + s5 +
				"\nSpacewalk 6\t\t" + e1 + "\t\t\t\t" + s1 +
				"\nExperiment 7\t\t" + e6 + "\t\t\t\t" + s6;
		return str;
	}
	
	/// <summary>
	/// Uses immediate-mode GUI, so it only draws when called from OnGUI; the name heads a box
	/// holding the stats text, then badges are drawn.
	/// </summary>
	public void DrawStats() {
		GUI.Label(new Rect(20,  20, 250, 25), username, "heading");
	    GUI.Box(new Rect(20, 45, 250, 420), String.Empty);
	    
	    
		GUI.Label(new Rect(25, 50, 240, 410), PrintStats());
		
		achievements.DisplayBadges();
	}
	
	/// <summary>
	/// An unset ".dirty" key reads as 0, so on a first run Start keeps whatever login is stored.
	/// </summary>
	private int Dirty() { return PlayerPrefs.GetInt(".dirty"); }
	private void Dirty(int i) { PlayerPrefs.SetInt(".dirty", i); }
	/// <summary>
	/// Clearing the flag lets the next Start keep the current login.
	/// </summary>
	public void StayLoggedIn() { PlayerPrefs.SetInt(".dirty", 0); }
}
