/*
 * Holds a level's mission progress: objective flags, frozen time and battery figures, and flags
 * for which menus are open. Completing the second objective marks the mission complete and freezes
 * the statistics. GetObjectives, GetRemainingOxygen and GetTimeElapsedInSeconds then supply those
 * figures for scoring. Start must run before the objective setters, the display toggles or
 * FinalizeStats, because these call the components that Start looks up.
 */
using System;
using UnityEngine;
using System.Timers;

[System.Serializable]
public class State6 : MonoBehaviour
{
	
	public int VALUE_OF_OBJECTIVE_1 = 100;
	public int VALUE_OF_OBJECTIVE_2 = 200;
	public int EXPECTED_TIME = 300;
	private string OBJECTIVES_TEXT = "Your mission is to test the Spheres. " +
			"We're trying to fine tune their movement in micro-gravity. You'll help by performing " + 
			"some tests to see how accurately they can move. " +
			"\n\nObjectives:" +
			"\n\nRun the Diagnostic Test Suite.  (100 points)" + 
			"\n\nComplete the Obstacle Course.  (200 points)" + 
			"\n\nCompleting the mission quickly while using as little battery power as possible will improve your score.";
	
	public GameObject mainCamera;
	public GameObject debriefingCamera;
	public GameObject overheadCamera;
	User user;
	OxygenSupply oxygenSupply;
	AudioPlayer6 audioPlayer;
	ModuleInfo moduleInfo;
	ExtremeCongrats xtrmGrats;
	
	bool objective1Complete = false;
	bool objective2Complete = false;
	bool objective3Complete = false;
	
	bool playerHasLeftAirlock = false;
	
	bool statsFinalized = false;
	
	bool briefingActive = false;
	bool escMenuActive = false;
	/// <summary>
	/// Starts true, so Update does not lock the cursor until the terminal menu is reported closed.
	/// </summary>
	bool terminalMenuActive = true;
	bool interfaceVisible = true;
	bool resumeDialogActive = false;
	
	/// <summary>
	/// Both stay at 0 until FinalizeStats runs.
	/// </summary>
	int timeElapsedInSeconds = 0;
	float oxygenRemaining;
	
	public void Start () {
		user = (User)gameObject.GetComponent(typeof(User));
		oxygenSupply = (OxygenSupply)gameObject.GetComponent (typeof (OxygenSupply));
		audioPlayer = (AudioPlayer6)gameObject.GetComponent (typeof (AudioPlayer6)); 
		moduleInfo = (ModuleInfo)GameObject.Find("Main Camera").GetComponent(typeof(ModuleInfo));
		xtrmGrats = (ExtremeCongrats)gameObject.GetComponent(typeof(ExtremeCongrats));
		
	}
	
	public string GetObjectivesText () {  
		return OBJECTIVES_TEXT;
	}
	
	public bool GetObjective1Complete () {
		return objective1Complete;
	}
	
	public void SetObjective1Complete () {
		objective1Complete = true;
		xtrmGrats.Congratulate();
	}
	
	public bool GetObjective2Complete () {
		return objective2Complete;
	}
	
	public void SetObjective2Complete () {
		objective2Complete = true;
		xtrmGrats.Congratulate();
		// Finishing the obstacle course freezes the time and battery figures at this moment, so
		// time spent afterwards does not lower the score.
		FinalizeStats();
	}
	
	public bool MissionIsComplete () {
		return objective2Complete;
	}
	
	public void FinalizeStats() {
		// Only the first call takes the snapshot; later calls, including the one from
		// LoadDebriefingScreen, keep the earlier figures.
		if (!statsFinalized) {
			oxygenRemaining = oxygenSupply.GetRemainingOxygen();
			timeElapsedInSeconds = oxygenSupply.GetTimeElapsed ();
			statsFinalized = true;	
		}
	}
	
	public void LoadDebriefingScreen () {
		// The snapshot is taken before any objects are destroyed; if the mission failed, this is
		// where the time and battery figures are captured.
		FinalizeStats ();
		
		Destroy (mainCamera);
		Destroy (overheadCamera);
		Destroy (GameObject.Find("Sphere1"));
		
		debriefingCamera.active = true;
		// Restores normal time, so the debriefing runs even if the game was paused or slowed.
		Time.timeScale = 1;
	}
	
	public float GetRemainingOxygen () {
		return oxygenRemaining;
	}
	
	public int GetTimeElapsedInSeconds () {
		return timeElapsedInSeconds;
	}
	
	public int GetExpectedTime () {
		return EXPECTED_TIME;
	}
	
	public Boo.Lang.Hash[] GetObjectives() {
		// Built fresh on each call, so status reflects the flags at that moment; the key names are
		// the ones the scoring code reads.
		Boo.Lang.Hash objective1 = new Boo.Lang.Hash { { "description", "Run Diagnostic Tests" }, 
							{ "status", objective1Complete },
							{ "value", VALUE_OF_OBJECTIVE_1 } };
		Boo.Lang.Hash objective2 = new Boo.Lang.Hash { { "description", "Complete the Obstacle Course" }, 
							{ "status", objective2Complete },
							{ "value", VALUE_OF_OBJECTIVE_2 } };
		return new Boo.Lang.Hash[] { objective1, objective2 };
	}
	
	public bool IsBriefingActive () {
		return briefingActive;
	}
	
	public void SetBriefingActive (object b) {
		// Convert.ToBoolean accepts bools, numbers (non-zero is true) and strings such as "True";
		// null gives false.
		briefingActive = Convert.ToBoolean(b);
	}
	
	public bool IsEscMenuActive () {
		return escMenuActive;
	}
	
	public void SetEscMenuActive (object b) {
		escMenuActive = Convert.ToBoolean(b);
	}
	
	public bool IsTerminalMenuActive () {
		return terminalMenuActive;
	}
	
	public void SetTerminalMenuActive (object b) {
		terminalMenuActive = Convert.ToBoolean(b);
	}
	
	public void SetResumeDialogActive (object b) {
		resumeDialogActive = Convert.ToBoolean(b);
	}
	
	public void QuarterTankWarning () {
	}
	
	public void ToggleInterfaceDisplay() {
		// Passes the opposite of the current state, so this overload always toggles.
		ToggleInterfaceDisplay((object)!interfaceVisible);
	}
	
	public void ToggleInterfaceDisplay(object visible) {
		// Compares as boxed values: nothing happens when the requested state equals the current
		// one, which keeps the three displays and the flag in step.
		if (!object.Equals(visible, interfaceVisible)) {
			oxygenSupply.ToggleDisplay();
			moduleInfo.ToggleDisplay();
			audioPlayer.ToggleDisplay();
			interfaceVisible = !interfaceVisible;
		}
	}
	
	public void Update() {
		// Re-locks the cursor on a left-button release, but only while no escape menu, terminal
		// menu or resume dialog is open.
		if (!escMenuActive && !terminalMenuActive && !resumeDialogActive && Input.GetMouseButtonUp(0)) {
			Screen.lockCursor = true;
		}
	}
}
