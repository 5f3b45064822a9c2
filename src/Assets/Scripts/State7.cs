/*
 * Runs an untimed exploration mission with one objective: leave the airlock, then come back to it.
 * Start collects the sibling components and points the quest arrow at the objective.
 * PlayerHasEnteredAirlock opens the abort dialog only after the player has left; it pauses time
 * and disables input components, and DismissAbortDialog reverses each of those changes.
 * LoadDebriefingScreen records fixed stats, congratulates if the objective is complete, and
 * switches to the debriefing camera. Flags set by the menus decide whether a mouse click relocks
 * the cursor.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

[Serializable]
public class State7 : MonoBehaviour {
	
	public int VALUE_OF_OBJECTIVE_1 = 100;
	public Transform LOC_OF_OBJECTIVE_1;
	public int EXPECTED_TIME = 0;
	
	private string OBJECTIVES_TEXT = "Have a look around!" + "\n\n" + "Take your time exploring and learn about the station's nodes." + "\n\n" +
									"Return to the airlock to end the mission.";
	
	public GameObject mainCamera;
	public GameObject debriefingCamera;	
	
	private User user;
	private OxygenSupply oxygenSupply;
	private AudioPlayer7 audioPlayer;
	private MiniMap minimap;
	private ModuleInfo moduleInfo;
	private ExtremeCongrats xtrmGrats;
	private QuestArrow quest_arrow;
	private EscMenu escapeMenu;
	private QuickHelp qh;
	private MissionBriefing briefing;
	private Achievements achievements;
	
	private bool objective1Complete = false;
	private bool playerHasLeftAirlock = false;
	private bool statsFinalized = false;

	private bool briefingActive = false;
	private bool escMenuActive = false;
	private bool abortMenuActive = false;
	private bool interfaceVisible = true;
	private bool resumeDialogActive = false;

	private int timeElapsedInSeconds = 0;
	private float oxygenRemaining;

	public void Start () {
		// These components are expected on this same GameObject, except the quest arrow, which is
		// searched for among the children.
		user = (User)gameObject.GetComponent(typeof(User));
		oxygenSupply = (OxygenSupply)gameObject.GetComponent(typeof(OxygenSupply));
		audioPlayer = (AudioPlayer7)gameObject.GetComponent(typeof(AudioPlayer7));
		minimap = (MiniMap)gameObject.GetComponent(typeof(MiniMap));
		moduleInfo = (ModuleInfo)gameObject.GetComponent(typeof(ModuleInfo));
		xtrmGrats = (ExtremeCongrats)gameObject.GetComponent(typeof(ExtremeCongrats));
		quest_arrow = (QuestArrow)gameObject.GetComponentInChildren(typeof(QuestArrow));
			quest_arrow.SetGoal(LOC_OF_OBJECTIVE_1);
		escapeMenu = (EscMenu)gameObject.GetComponent(typeof(EscMenu));
		qh = (QuickHelp)gameObject.GetComponent(typeof(QuickHelp));
		briefing = (MissionBriefing)gameObject.GetComponent(typeof(MissionBriefing));
		achievements = (Achievements)gameObject.GetComponent(typeof(Achievements));
		
		Screen.lockCursor = true;
		// Flips the oxygen readout once at start; FinalizeStats reports a full tank whatever the
		// supply shows.
		oxygenSupply.ToggleDisplay();
	}

	public string GetObjectivesText() { return OBJECTIVES_TEXT; }

	public bool GetObjective1Complete () { return objective1Complete; }
	
	/// <summary>
	/// A null goal clears the arrow once the objective is done.
	/// </summary>
	public void SetObjective1Complete () { objective1Complete = true; quest_arrow.SetGoal(null); }
	
	public bool GetPlayerHasLeftAirlock() { return playerHasLeftAirlock; }
	
	public void SetPlayerHasLeftAirlock(object val) { playerHasLeftAirlock = Convert.ToBoolean(val); }
	
	/// <summary>
	/// Arrival counts only after a departure; ShowAbortDialog clears the flag, so the dialog cannot
	/// reopen until SetPlayerHasLeftAirlock(true) is called again.
	/// </summary>
	public void PlayerHasEnteredAirlock() {
		if(playerHasLeftAirlock) { 
			ShowAbortDialog();
			audioPlayer.Play("Capcom106");
		}
	}
	
	public void ShowAbortDialog(){
		abortMenuActive = true;
		playerHasLeftAirlock = false;		
		// With timeScale at 0, Time.time stops advancing, so AudioPlayer7's caption timing and any
		// WaitForSeconds delay pause until DismissAbortDialog sets it back to 1.
		Time.timeScale = 0;		
		// Show and Dismiss each flip visibility once, so the two calls must stay paired; this also
		// hides the audio player's caption while the dialog is open.
		ToggleInterfaceDisplay();
		((Behaviour)gameObject.GetComponent("AbortMissionDialog7")).enabled = true;
		escapeMenu.enabled = false;
		((Behaviour)gameObject.GetComponent("FreeMouseLook")).enabled = false;
		moduleInfo.enabled = false;
		qh.enabled = false;
		briefing.enabled = false;
		Screen.lockCursor = false;
		achievements.SetOkToShow(false);
	}
		
	public void DismissAbortDialog(){
		abortMenuActive = false;
		Time.timeScale = 1;		
		ToggleInterfaceDisplay();
		((Behaviour)gameObject.GetComponent("AbortMissionDialog7")).enabled = false;
		((Behaviour)gameObject.GetComponent("FreeMouseLook")).enabled = true;
		escapeMenu.enabled = true;
		moduleInfo.enabled = true;
		qh.enabled = true;
		briefing.enabled = true;
		Screen.lockCursor = true;
		achievements.SetOkToShow(true);	
	}
	
	public bool MissionIsComplete () { return objective1Complete; }

	public void FinalizeStats () {
		if(!statsFinalized){
			// Fixed values for an untimed tour: a full tank (1) and zero seconds. The flag keeps
			// later calls from overwriting them.
			oxygenRemaining = 1;
			timeElapsedInSeconds = 0;
			statsFinalized = true;
		}
	}
	
	public IEnumerator LoadDebriefingScreen () {
		FinalizeStats();	
		if(MissionIsComplete()){	
			xtrmGrats.Congratulate();
			// Waits in scaled time, so the congratulation stays on screen for 4 s before the
			// camera switch.
			yield return new WaitForSeconds(4);
		}
		
		moduleInfo.SetDoUpdates(false);
		// The main camera is destroyed before the debriefing camera is activated, so the two never
		// render together.
		Destroy(mainCamera);
		debriefingCamera.active = true;
		Time.timeScale = 1;
		yield return null;
	}

	public float GetRemainingOxygen () { return oxygenRemaining; }

	public int GetTimeElapsedInSeconds () { return timeElapsedInSeconds; }

	public int GetExpectedTime () { return EXPECTED_TIME; }

	/// <summary>
	/// Returns one objective with the keys description, status and value.
	/// </summary>
	public Hash[] GetObjectives () {
		Hash obj1 = new Hash();
		obj1.Add("description", "Return to Airlock");
		obj1.Add("status", objective1Complete);
		obj1.Add("value", VALUE_OF_OBJECTIVE_1);
		Hash[] a = new Hash[] { obj1 };
		return a;
	}

	public bool IsBriefingActive () { return briefingActive; }
	
	public void SetBriefingActive (object b) { briefingActive = Convert.ToBoolean(b); }

	public bool IsEscMenuActive () { return escMenuActive; }
	
	public void SetEscMenuActive (object b) { escMenuActive = Convert.ToBoolean(b); }
	
	public void SetResumeDialogActive (object b) { resumeDialogActive = Convert.ToBoolean(b); }
	
	public void QuarterTankWarning (){
	}
			
	public void ToggleInterfaceDisplay () {
		// Flips visibility by requesting the opposite of the current state.
		ToggleInterfaceDisplay(!interfaceVisible);
	}
	
	public void ToggleInterfaceDisplay (object visible) {
		// Acts only when the request differs from the current state. The argument must be a boxed
		// bool, because Equals also compares types.
		if(!object.Equals(visible, interfaceVisible)){
			// These calls flip the displays rather than set them, so each child's display must
			// start in step with interfaceVisible.
			minimap.ToggleDisplay();
			moduleInfo.ToggleDisplay();
			audioPlayer.ToggleDisplay();
			interfaceVisible = !interfaceVisible;	
		}
	}

	public void Update(){
		// Releasing the left button relocks the cursor, but only while the escape menu, abort
		// dialog and resume dialog are all closed; the briefing flag is not checked.
		if(!escMenuActive && !abortMenuActive && !resumeDialogActive) 
			if(Input.GetMouseButtonUp(0)) Screen.lockCursor = true;		
	}
}
