/*
 * Tracks a two-objective mission for the main camera's components. Start collects sibling
 * components and points the quest arrow at objective 1. Each objective setter calls Congratulate
 * and moves or clears the arrow. FinalizeStats records oxygen and elapsed time once for the
 * debriefing. ToggleInterfaceDisplay keeps the HUD parts in step through interfaceVisible. Update
 * re-locks the cursor on a click unless a menu or dialog is open.
 */
using System;
using UnityEngine;

[Serializable]
public class State4 : MonoBehaviour
{
	public int VALUE_OF_OBJECTIVE_1 = 100;
	public int VALUE_OF_OBJECTIVE_2 = 100;

	public Transform LOC_OF_OBJECTIVE_1;
	public Transform LOC_OF_OBJECTIVE_2;

	public int EXPECTED_TIME = 300;

	/// <summary>
	/// The point values are literal 100s, so editing VALUE_OF_OBJECTIVE_1 or _2 changes the
	/// debriefing hashes but not this text.
	/// </summary>
	private string OBJECTIVES_TEXT
	= "One of the solar panels was torn!"
	+ "\n\nYou'll have to ride the Canadarm2 to the worksite and repair the tears."
	+ "\n\nObjectives:"
	+ "\n\nRide the Canadarm2.  (" + 100 + " points)"
	+ "\n\nRepair the tear.  (" + 100 + " points)"
	+ "\n\nCompleting the mission quickly while using as little oxygen as possible will improve your score.";

	public GameObject mainCamera;
	public GameObject debriefingCamera;

	//internal systems
	private User user;
	private OxygenSupply oxygenSupply;
	private Inventory4 inventory;
	private AudioPlayer4 audioPlayer;
	private MiniMap minimap;
	private ModuleInfo moduleInfo;
	private ExtremeCongrats xtrmGrats;
	private QuestArrow quest_arrow;

	//internal flags
	private bool objective1Complete = false;
	private bool objective2Complete = false;
	private bool objective3Complete = false;

	private bool playerHasLeftAirlock = false;	//for playing capcom dialogue. Not really a state variable
	/// <summary>
	/// The first call to FinalizeStats records the values; later completions or a later debriefing
	/// leave them unchanged.
	/// </summary>
	private bool statsFinalized = false;
	private bool briefingActive = false;

	private bool escMenuActive = false;
	private bool interfaceVisible = true;

	private bool resumeDialogActive = false;


	private int timeElapsedInSeconds = 0;
	private float oxygenRemaining;

	//init method
	public void Start ()
	{
		user = (User) gameObject.GetComponent(typeof(User));
		oxygenSupply = (OxygenSupply) gameObject.GetComponent(typeof(OxygenSupply));
		inventory = (Inventory4) gameObject.GetComponent(typeof(Inventory4));
		audioPlayer = (AudioPlayer4) gameObject.GetComponent(typeof(AudioPlayer4));
		minimap = (MiniMap) gameObject.GetComponent(typeof(MiniMap));
		moduleInfo = (ModuleInfo) gameObject.GetComponent(typeof(ModuleInfo));
		xtrmGrats = (ExtremeCongrats) gameObject.GetComponent(typeof(ExtremeCongrats));
		quest_arrow = (QuestArrow) gameObject.GetComponentInChildren(typeof(QuestArrow));
		// The arrow's goal changes with progress: objective 1, then objective 2, then null once
		// objective 2 is done.
		quest_arrow.SetGoal(LOC_OF_OBJECTIVE_1);

		Screen.lockCursor = true;
	}


	//public methods

	public string GetObjectivesText()
	{
		return OBJECTIVES_TEXT;
	}
	
	public bool GetObjective1Complete ()
	{
		return objective1Complete;
	}

	public void SetObjective1Complete ()
	{
		objective1Complete = true;
		xtrmGrats.Congratulate();
		quest_arrow.SetGoal(LOC_OF_OBJECTIVE_2);
	}

	public bool GetObjective2Complete ()
	{
		return objective2Complete;
	}

	public void SetObjective2Complete ()
	{
		objective2Complete = true;		
		xtrmGrats.Congratulate();
		quest_arrow.SetGoal(null);
		FinalizeStats();
	}

	public bool GetObjective3Complete ()
	{
		return objective3Complete;
	}

	public void SetObjective3Complete ()
	{
		objective3Complete = true;		
		xtrmGrats.Congratulate();
		FinalizeStats();
	}

	/// <summary>
	/// Only objectives 1 and 2 count here; objective3Complete has no effect on completion.
	/// </summary>
	public bool MissionIsComplete ()
	{
		return objective1Complete 
			&& objective2Complete;
	}

	public void FinalizeStats ()
	{
		if (!statsFinalized)
		{
			//save these stats for debriefing report
			oxygenRemaining = oxygenSupply.GetRemainingOxygen();
			// Elapsed time comes from the oxygen supply, not from a timer in this class.
			timeElapsedInSeconds = oxygenSupply.GetTimeElapsed();
			statsFinalized = true;
		}
	}

	public void LoadDebriefingScreen ()
	{
		FinalizeStats();
		moduleInfo.SetDoUpdates(false);
		Destroy(mainCamera); 
		debriefingCamera.active = true;

		// Resets the time scale to normal speed, whatever value it held before, so the debriefing
		// runs at normal speed.
		Time.timeScale = 1f;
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
	/// Each objective is a hash with description, status and value keys, and only objectives 1 and
	/// 2 are listed.
	/// </summary>
	public Boo.Lang.Hash[] GetObjectives()
	{
		Boo.Lang.Hash o1 = new Boo.Lang.Hash();
		o1.Add("description", "Ride the Canadarm2");
		o1.Add("status",objective1Complete);
		o1.Add("value",VALUE_OF_OBJECTIVE_1);

		Boo.Lang.Hash o2 = new Boo.Lang.Hash();
		o2.Add("description", "Repair the Tear");
		o2.Add("status", objective2Complete);
		o2.Add("value", VALUE_OF_OBJECTIVE_2);
		
		return new Boo.Lang.Hash[] {o1,o2};
	}

	public bool IsBriefingActive()
	{
		return briefingActive;
	}

	public void SetBriefingActive(object b)
	{
		briefingActive = (bool) b;
	}

	public bool IsEscMenuActive ()
	{
		return escMenuActive;
	}

	public void SetEscMenuActive (object b)
	{
		escMenuActive = (bool) b;
	}	

	public void SetResumeDialogActive (object b)
	{
		resumeDialogActive = (bool) b;
	}	

	public void QuarterTankWarning ()
	{
	}

	public void ToggleInterfaceDisplay ()
	{
		// Passing the opposite of the current flag means the overload below always toggles.
		ToggleInterfaceDisplay (!interfaceVisible);
	}

	/// <summary>
	/// The overload acts only when the requested value differs from interfaceVisible. Example: with
	/// interfaceVisible true, passing false calls each ToggleDisplay once and stores false; passing
	/// false again does nothing.
	/// </summary>
	public void ToggleInterfaceDisplay (object visible)
	{
		//passed instance variable is same value that we want to set it to
		if (!object.Equals(visible, interfaceVisible))
		{
			inventory.ToggleDisplay();
			oxygenSupply.ToggleDisplay();
			minimap.ToggleDisplay();
			moduleInfo.ToggleDisplay();
			audioPlayer.ToggleDisplay();
			interfaceVisible = !interfaceVisible;
		}
	}

	public void Update()
	{	
		// A click locks the cursor again only when neither the Esc menu nor the resume dialog is
		// open, so those keep a free cursor.
		if (!escMenuActive 
			&& !resumeDialogActive
			&& Input.GetMouseButtonUp(0))
			Screen.lockCursor = true;
	}
}
