/*
 * Holds the progress of the truss mission: three objective flags, bolt and measurement counters,
 * interface-mode flags and the final oxygen and time figures. Other components report progress
 * through its setters. Completing an objective triggers congratulations and scene effects such as
 * clearing the quest arrow or toggling bolt sparkles. Start must run before any SetObjective call,
 * because those use xtrmGrats and quest_arrow. LoadDebriefingScreen freezes the stats and swaps
 * cameras, and GetObjectives and the getters then supply the report.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class State1 : MonoBehaviour
{
	/// <summary>
	/// Point values that GetObjectives reports next to each objective's status.
	/// </summary>
	public int VALUE_OF_OBJECTIVE_1;

	/// <summary>
	/// Goal given to the quest arrow in Start; SetObjective1Complete clears it.
	/// </summary>
	public Transform LOC_OF_OBJECTIVE_1;

	public int VALUE_OF_OBJECTIVE_2;

	public int VALUE_OF_OBJECTIVE_3;

	public int EXPECTED_TIME;

	private string OBJECTIVES_TEXT;

	public GameObject mainCamera;

	public GameObject debriefingCamera;

	private User user;

	private OxygenSupply oxygenSupply;

	private Inventory1 inventory;

	private MiniMap minimap;

	private ModuleInfo moduleInfo;

	private AudioPlayer audioPlayer;

	private ExtremeCongrats xtrmGrats;

	private QuestArrow quest_arrow;

	private bool objective1Complete;

	private bool objective2Complete;

	private bool objective3Complete;

	private bool playerHasLeftAirlock;

	private bool abortDialogIsActive;

	private bool briefingActive;

	private bool escMenuActive;

	private bool readyToMeasure;

	private bool statsFinalized;

	private bool interfaceVisible;

	private bool resumeDialogActive;

	/// <summary>
	/// This field and oxygenRemaining are filled only by FinalizeStats; before that call they read
	/// 0.
	/// </summary>
	private int timeElapsedInSeconds;

	/// <summary>
	/// Fixed at 4 and 2 by the constructor; the Augment methods raise the matching counts without
	/// comparing them to these targets.
	/// </summary>
	private int numBoltsToInsert;

	private int numBoltsInserted;

	private int numMeasurementsRequired;

	private int numMeasurementsTaken;

	private float oxygenRemaining;

	public State1()
	{
		VALUE_OF_OBJECTIVE_1 = 100;
		VALUE_OF_OBJECTIVE_2 = 100;
		VALUE_OF_OBJECTIVE_3 = 100;
		EXPECTED_TIME = 300;
		OBJECTIVES_TEXT = "Install the S6 truss." + "\n\nFirst locate and move to the S5 — or Starboard 5 — truss segment. As you make your way there, the station's robotic arm will bring the S6 truss segment in line with S5 in preparation for installation." + "\n\nOnce you are at the work area to monitor clearances, the robotic arm will move the S6 truss segment to 15 centimeters (about 6 inches) from S5. You'll need to take two measurements to verify that the truss segment is aligned." + "\n\nAfter the robotic arm moves the S6 truss segment into its final position, you'll need to use your Pistol Grip Tool to bolt it into place." + "\n\nObjectives:" + "\n\nLocate and move to S5 while the robotic arm gets S6 into position.  (100 points)" + "\n\nUse your laser tool to measure the distance between S5 and S6.  (100 points)" + "\n\nBolt the S6 Truss into place.  (100 points)" + "\n\nCompleting the mission quickly while using as little oxygen as possible will improve your score.";
		objective1Complete = false;
		objective2Complete = false;
		objective3Complete = false;
		playerHasLeftAirlock = false;
		abortDialogIsActive = false;
		briefingActive = false;
		escMenuActive = false;
		readyToMeasure = false;
		statsFinalized = false;
		interfaceVisible = true;
		resumeDialogActive = false;
		timeElapsedInSeconds = 0;
		numBoltsToInsert = 4;
		numBoltsInserted = 0;
		numMeasurementsRequired = 2;
		numMeasurementsTaken = 0;
	}

	public void Start()
	{
		// Every component is taken from this same GameObject, except QuestArrow, which is searched
		// for among its children.
		user = (User) gameObject.GetComponent(typeof(User));
		oxygenSupply = (OxygenSupply) gameObject.GetComponent(typeof(OxygenSupply));
		minimap = (MiniMap) gameObject.GetComponent(typeof(MiniMap));
		inventory = (Inventory1) gameObject.GetComponent(typeof(Inventory1));
		moduleInfo = (ModuleInfo) gameObject.GetComponent(typeof(ModuleInfo));
		audioPlayer = (AudioPlayer) gameObject.GetComponent(typeof(AudioPlayer));
		xtrmGrats = (ExtremeCongrats) gameObject.GetComponent(typeof(ExtremeCongrats));
		quest_arrow = (QuestArrow) gameObject.GetComponentInChildren(typeof(QuestArrow));
		quest_arrow.SetGoal(LOC_OF_OBJECTIVE_1);
		Screen.lockCursor = true;
	}

	public void Update()
	{
		// Releasing the left mouse button locks the cursor again, but not while the ESC menu or
		// the resume dialog is open, since those need a free cursor.
		if (!escMenuActive && !resumeDialogActive && Input.GetMouseButtonUp(0))
		{
			Screen.lockCursor = true;
		}
	}

	public string GetObjectivesText()
	{
		return OBJECTIVES_TEXT;
	}

	public bool GetObjective1Complete()
	{
		return objective1Complete;
	}

	public void SetObjective1Complete()
	{
		objective1Complete = true;
		xtrmGrats.Congratulate();
		quest_arrow.SetGoal(null);
	}

	public bool GetObjective2Complete()
	{
		return objective2Complete;
	}

	public void SetObjective2Complete()
	{
		objective2Complete = true;
		xtrmGrats.Congratulate();
		// Every BoltState under "s5" has its sparkles toggled rather than set, so a second call
		// would turn them back.
		object obj = GameObject.Find("s5").GetComponentsInChildren(typeof(BoltState));
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(obj);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			BoltState boltState = (BoltState) RuntimeServices.Coerce(current, typeof(BoltState));
			boltState.ToggleSparkles();
			UnityRuntimeServices.Update(enumerator, boltState);
		}
	}

	public bool GetObjective3Complete()
	{
		return objective3Complete;
	}

	public void SetObjective3Complete()
	{
		objective3Complete = true;
		xtrmGrats.Congratulate();
	}

	public bool GetPlayerHasLeftAirlock()
	{
		return playerHasLeftAirlock;
	}

	public void SetPlayerHasLeftAirlock(object val)
	{
		// UnboxBoolean expects a boxed bool.
		playerHasLeftAirlock = RuntimeServices.UnboxBoolean(val);
	}

	public void SetReadyToMeasure(object val)
	{
		readyToMeasure = RuntimeServices.UnboxBoolean(val);
		// Only true reveals the arrows. Passing false clears the flag but leaves any arrows
		// already shown visible.
		if (RuntimeServices.ToBool(val))
		{
			object obj = GameObject.Find("MeasurementZone").GetComponentsInChildren(typeof(DimensionArrowState));
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(obj);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				DimensionArrowState dimensionArrowState = (DimensionArrowState) RuntimeServices.Coerce(current, typeof(DimensionArrowState));
				dimensionArrowState.SetVisible(true);
				UnityRuntimeServices.Update(enumerator, dimensionArrowState);
				dimensionArrowState.ToggleSparkles();
				UnityRuntimeServices.Update(enumerator, dimensionArrowState);
			}
		}
	}

	public bool GetReadyToMeasure()
	{
		return readyToMeasure;
	}

	public int GetNumBoltsToInsert()
	{
		return numBoltsToInsert;
	}

	public int GetNumBoltsInserted()
	{
		return numBoltsInserted;
	}

	public void AugmentNumBoltsInserted()
	{
		// checked makes an overflow throw instead of wrapping.
		numBoltsInserted = checked(numBoltsInserted + 1);
	}

	public int GetNumMeasurementsRequired()
	{
		return numMeasurementsRequired;
	}

	public int GetNumMeasurementsTaken()
	{
		return numMeasurementsTaken;
	}

	public void AugmentNumMeasurementsTaken()
	{
		numMeasurementsTaken = checked(numMeasurementsTaken + 1);
	}

	public bool MissionIsComplete()
	{
		return objective1Complete && objective2Complete && objective3Complete;
	}

	public void FinalizeStats()
	{
		// Only the first call records values, so the stats stay those from the first finalization,
		// even if this is called again from LoadDebriefingScreen.
		if (!statsFinalized)
		{
			oxygenRemaining = oxygenSupply.GetRemainingOxygen();
			timeElapsedInSeconds = oxygenSupply.GetTimeElapsed();
			statsFinalized = true;
		}
	}

	public void LoadDebriefingScreen()
	{
		FinalizeStats();
		moduleInfo.SetDoUpdates(false);
		// The main camera is destroyed before the debriefing camera is activated, and timeScale is
		// reset to 1 so that any slowed or stopped time runs at normal speed.
		UnityEngine.Object.Destroy(mainCamera);
		debriefingCamera.active = true;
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
	/// Returns three entries in order 1 to 3; each holds a description, the current completion flag
	/// as status, and the point value.
	/// </summary>
	public Hash[] GetObjectives()
	{
		Hash objective1 = new Hash();
		objective1.Add("description", "Move to S5");
		objective1.Add("status", objective1Complete);
		objective1.Add("value", VALUE_OF_OBJECTIVE_1);
		Hash objective2 = new Hash();
		objective2.Add("description", "Measure S5 to S6");
		objective2.Add("status", objective2Complete);
		objective2.Add("value", VALUE_OF_OBJECTIVE_2);
		Hash objective3 = new Hash();
		objective3.Add("description", "Bolt Truss");
		objective3.Add("status", objective3Complete);
		objective3.Add("value", VALUE_OF_OBJECTIVE_3);
		return new Hash[3] { objective1, objective2, objective3 };
	}

	public bool IsBriefingActive()
	{
		return briefingActive;
	}

	public void SetBriefingActive(object b)
	{
		briefingActive = RuntimeServices.UnboxBoolean(b);
	}

	public bool IsEscMenuActive()
	{
		return escMenuActive;
	}

	public void SetEscMenuActive(object b)
	{
		escMenuActive = RuntimeServices.UnboxBoolean(b);
	}

	public void SetResumeDialogActive(object b)
	{
		resumeDialogActive = RuntimeServices.UnboxBoolean(b);
	}

	public void ToggleInterfaceDisplay()
	{
		// Asking for the opposite of the current state always flips it.
		ToggleInterfaceDisplay(!interfaceVisible);
	}

	public void ToggleInterfaceDisplay(object visible)
	{
		// Asking for the current state does nothing. Otherwise all five displays are toggled
		// together, so they stay in step only if they all started in the same state as
		// interfaceVisible.
		if (!RuntimeServices.EqualityOperator(visible, interfaceVisible))
		{
			oxygenSupply.ToggleDisplay();
			minimap.ToggleDisplay();
			moduleInfo.ToggleDisplay();
			audioPlayer.ToggleDisplay();
			inventory.ToggleDisplay();
			interfaceVisible = !interfaceVisible;
		}
	}

	public void QuarterTankWarning()
	{
	}

	public void Main()
	{
	}
}
