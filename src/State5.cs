/*
 * Holds the mission's progress for three objectives, the final oxygen and time statistics, and
 * flags for the briefing, escape menu and resume dialog. Start gathers sibling components on the
 * same object and points the quest arrow at the first objective. Completing either of the first
 * two objectives congratulates the player and moves the arrow to the next objective's location.
 * Completing the third freezes the statistics, and LoadDebriefingScreen swaps the main camera for
 * the debriefing camera. The class also shows or hides several components' HUDs together.
 */
using UnityEngine;
using System.Collections;

public class State5 : MonoBehaviour {
	
	public int VALUE_OF_OBJECTIVE_1 			= 100;
	public Transform LOC_OF_OBJECTIVE_1;
	public int VALUE_OF_OBJECTIVE_2 			= 100;
	public Transform LOC_OF_OBJECTIVE_2;
	public int VALUE_OF_OBJECTIVE_3 			= 100;
	public Transform LOC_OF_OBJECTIVE_3;
	public int EXPECTED_TIME 					= 300;
	
	private string OBJECTIVES_TEXT = "Communication with the ground has been cut off."
										+ "\n\nIn order to restore it you'll need to "
										+ "locate an auxiliary antenna and "
										+ "bring it online by supplying the correct "
										+ "voltage. Test the new transmission "
										+ "link with your handheld computer to ensure "
										+ "that communication has been restored."
										+ "\n\nObjectives:"
										+ "\n\nLocate the Antenna.  (100 points)"
										+ "\n\nBring the Antenna Online.  (100 points)"
										+ "\n\nVerify the Link is Active.  (100 points)"
										+ "\n\nCompleting the mission quickly while using "
										+ "as little oxygen as possible will improve your score.";
	
	public GameObject 	mainCamera, debriefingCamera;
	private User user;
	private OxygenSupply oxygenSupply;
	private Inventory5 inventory;
	private AudioPlayer5 audioPlayer;
	private MiniMap minimap;
	private ModuleInfo moduleInfo;
	private Communicator com;
	private ExtremeCongrats xtrmGrats;
	private QuestArrow quest_arrow;
	
	private bool objective1Complete 	= false;
	private bool objective2Complete 	= false;
	private bool objective3Complete 	= false;
	private bool playerHasLeftAirlock 	= false;
	private bool statsFinalized 		= false;
	
	private bool briefingActive 		= false;
	private bool escMenuActive 			= false;
	private bool interfaceVisible		= true;
	private bool resumeDialogActive		= false;
	
	private int timeElapsedInSeconds 	= 0;
	private float oxygenRemaining;
	
	public void Start()
	{
		user 				= (User)gameObject.GetComponent(typeof(User));
		oxygenSupply 		= (OxygenSupply)gameObject.GetComponent(typeof(OxygenSupply));
    	inventory 			= (Inventory5)gameObject.GetComponent(typeof(Inventory5));
    	audioPlayer 		= (AudioPlayer5)gameObject.GetComponent(typeof(AudioPlayer5));
    	minimap 			= (MiniMap)gameObject.GetComponent(typeof(MiniMap));
    	moduleInfo 			= (ModuleInfo)gameObject.GetComponent(typeof(ModuleInfo));
    	com		 			= (Communicator)gameObject.GetComponent(typeof(Communicator));
    	xtrmGrats 			= (ExtremeCongrats)gameObject.GetComponent(typeof(ExtremeCongrats));
    	Screen.lockCursor 	= true;
    	// The arrow is searched for among child objects rather than on this object.
    	quest_arrow			= (QuestArrow)gameObject.GetComponentInChildren(typeof(QuestArrow));
    	quest_arrow.SetGoal(LOC_OF_OBJECTIVE_1);
	}
	
	public string GetObjectivesText()
	{
		return OBJECTIVES_TEXT;
	}
	
	public bool GetObjective1Complete(){
		return objective1Complete;
	}
	
	public void SetObjective1Complete()
	{
		objective1Complete = true;
		xtrmGrats.Congratulate();
		quest_arrow.SetGoal(LOC_OF_OBJECTIVE_2);
	}
	
	public bool GetObjective2Complete(){
		return objective2Complete;
	}
	
	public void SetObjective2Complete()
	{
		objective2Complete = true;
		xtrmGrats.Congratulate();
		com.QueueCongratsMovie();
		quest_arrow.SetGoal(LOC_OF_OBJECTIVE_3);
	}
	
	public bool GetObjective3Complete(){
		return objective3Complete;
	}
	
	public void SetObjective3Complete()
	{
		objective3Complete = true;
		FinalizeStats();
	}
	
	public bool MissionIsComplete()
	{
		return (objective1Complete && objective2Complete && objective3Complete);
	}
	
	public void FinalizeStats()
	{
		// Only the first call records oxygen and time, so the values stay fixed after the third
		// objective even if the debriefing calls this again.
		if(!statsFinalized)
		{
			oxygenRemaining 	= oxygenSupply.GetRemainingOxygen();
			timeElapsedInSeconds= oxygenSupply.GetTimeElapsed();
			statsFinalized 		= true;
		}
	}
	
	public IEnumerator LoadDebriefingScreen()
	{
		// Freezes the statistics here too, so a debriefing reached without finishing objective
		// three still has values.
		FinalizeStats();
		
		if(objective3Complete)
		{
			xtrmGrats.Congratulate();
			yield return new WaitForSeconds(4);
		}
		
		moduleInfo.SetDoUpdates(false);
		Destroy(mainCamera);
		debriefingCamera.active 	= true;
		// Resets timeScale to 1 so the debriefing runs at normal speed, whatever the scale was
		// before.
		Time.timeScale 				= 1;
	}
	
	public float GetRemainingOxygen()
	{
		return oxygenRemaining;
	}
	
	public int GetTimeElapsedInSeconds()
	{
		return timeElapsedInSeconds;
	}
	
	public int GetExpectedTime()
	{
		return EXPECTED_TIME;
	}
	
	/// <summary>
	/// Builds a fresh array on each call, holding the description, completion status and point
	/// value of the three objectives in objective order.
	/// </summary>
	public Boo.Lang.Hash[] GetObjectives()
	{
		Boo.Lang.Hash o1 = new Boo.Lang.Hash();
		Boo.Lang.Hash o2 = new Boo.Lang.Hash();
		Boo.Lang.Hash o3 = new Boo.Lang.Hash();
		
		o1.Add("description",		"Locate the Antenna");
		o1.Add("status", 			objective1Complete);
		o1.Add("value",				VALUE_OF_OBJECTIVE_1);
		
		o2.Add("description",		"Bring the Antenna Online");
		o2.Add("status", 			objective2Complete);
		o2.Add("value",				VALUE_OF_OBJECTIVE_2);
		
		o3.Add("description",		"Verify the Link is Active");
		o3.Add("status", 			objective3Complete);
		o3.Add("value",				VALUE_OF_OBJECTIVE_3);
		
		return new Boo.Lang.Hash[]{o1, o2, o3};
	}
	
	public bool IsBriefingActive()
	{
		return briefingActive;
	}
	
	public void SetBriefingActive(object b)
	{
		// Casts the boxed argument, so passing anything other than a bool throws; the other flag
		// setters below work the same way.
		briefingActive 		= (bool)b;
	}
	
	public bool IsEscMenuActive()
	{
		return escMenuActive;
	}
	
	public void SetEscMenuActive(object b)
	{
		escMenuActive 		= (bool)b;
	}
	
	public void SetResumeDialogActive(object b)
	{
		resumeDialogActive	= (bool)b;
	}
	
	public void QuarterTankWarning()
	{
	}
	
	public void ToggleInterfaceDisplay()
	{
		// Always requests the opposite of the current state, so this overload always toggles.
		ToggleInterfaceDisplay(!interfaceVisible);
	}
	
	public void ToggleInterfaceDisplay(object visible)
	{
		// Components are toggled only when the requested visibility differs from the current one,
		// which keeps every HUD in step; asking for the state already shown does nothing.
		if(!object.Equals(visible, interfaceVisible))
		{
			inventory.ToggleDisplay();
    		oxygenSupply.ToggleDisplay();
    		minimap.ToggleDisplay();
    		moduleInfo.ToggleDisplay();
    		audioPlayer.ToggleDisplay();
    		interfaceVisible = !interfaceVisible;
		}
	}
	
	public void Update(){
		// With the window in editor mode, screen locking in inconvenient. Reenable it if the player is clicking on the window.
		if(!escMenuActive && !resumeDialogActive && Input.GetMouseButtonUp(0))
			Screen.lockCursor 	= true;
	}
}
