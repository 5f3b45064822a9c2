/// <summary>
/// Holds mission progress for the camera object: three objective flags, oxygen and time totals, and
/// which menus are open. Start collects sibling components and points the quest arrow at the first
/// objective; each SetObjectiveNComplete then congratulates and moves the arrow to the next
/// location, and the third clears it and freezes the stats. Interaction2 reads the number of
/// restraints to remove and calls the objective setters, then LoadDebriefingScreen swaps cameras.
/// GetObjectives and the stat getters give the debriefing its data, and ToggleInterfaceDisplay
/// keeps five HUD components shown or hidden together.
/// </summary>
[System.Serializable]
public class State2 : UnityEngine.MonoBehaviour
{
    // objectives
    public int VALUE_OF_OBJECTIVE_1;
    
    /// <summary>
    /// Target handed to the quest arrow while objective 1 is open; the next two locations follow in
    /// turn.
    /// </summary>
    public UnityEngine.Transform LOC_OF_OBJECTIVE_1;
    
    public int VALUE_OF_OBJECTIVE_2;
    
    public UnityEngine.Transform LOC_OF_OBJECTIVE_2;
    
    public int VALUE_OF_OBJECTIVE_3;
    
    public UnityEngine.Transform LOC_OF_OBJECTIVE_3;
    
    public int EXPECTED_TIME;
    
    private string OBJECTIVES_TEXT;
    
    // other
    public UnityEngine.GameObject mainCamera;
    
    public UnityEngine.GameObject debriefingCamera;
    
    private User user;
    
    private OxygenSupply oxygenSupply;
    
    private Inventory2 inventory;
    
    private MiniMap minimap;
    
    private ModuleInfo moduleInfo;
    
    private AudioPlayer2 audioPlayer;
    
    private ExtremeCongrats xtrmGrats;
    
    private QuestArrow quest_arrow;
    
    private bool objective1Complete;
    
    private bool objective2Complete;
    
    private bool objective3Complete;
    
    private bool playerHasLeftAirlock;
    
    /// <summary>
    /// Set by FinalizeStats so that oxygen and time are recorded only once.
    /// </summary>
    private bool statsFinalized;
    
    private bool briefingActive;
    
    private bool escMenuActive;
    
    private bool interfaceVisible;
    
    private bool resumeDialogActive;
    
    private int timeElapsedInSeconds;
    
    private float oxygenRemaining;
    
    /// <summary>
    /// Interaction2 subtracts its removal count from this to pick which objective a removal
    /// completes.
    /// </summary>
    private int numCinchesToRemove;
    
    public State2()
    {
        this.VALUE_OF_OBJECTIVE_1 = 100;
        this.VALUE_OF_OBJECTIVE_2 = 100;
        this.VALUE_OF_OBJECTIVE_3 = 100;
        this.EXPECTED_TIME = 300;
        // The point values in this text are literal and do not follow the VALUE_OF_OBJECTIVE
        // fields.
        this.OBJECTIVES_TEXT = "Prepare the S6 solar arrays to be unfurled."
            + "\n\nYou will need to locate and move to the S6 truss."
            + "\n\nYou will see that two solar arrays are folded up and held closed with blue restraints. You must release the restraint holding each array so that the array can unfold."
            + "\n\nObjectives:"
            + "\n\nLocate and move to the S6 truss.  (100 points)"
            + "\n\nRelease the first restraint.  (100 points)"
            + "\n\nRelease the second restraint.  (100 points)"
            + "\n\nCompleting the mission quickly while using as little oxygen as possible will improve your score.";
        this.objective1Complete = false;
        this.objective2Complete = false;
        this.objective3Complete = false;
        this.playerHasLeftAirlock = false;
        this.statsFinalized = false;
        this.briefingActive = false;
        this.escMenuActive = false;
        this.interfaceVisible = true;
        this.resumeDialogActive = false;
        this.timeElapsedInSeconds = 0;
        this.numCinchesToRemove = 2;
    }
    
    public void Start()
    {
        this.user = (User)this.gameObject.GetComponent(typeof(User));
        this.oxygenSupply = (OxygenSupply)this.gameObject.GetComponent(typeof(OxygenSupply));
        this.inventory = (Inventory2)this.gameObject.GetComponent(typeof(Inventory2));
        this.minimap = (MiniMap)this.gameObject.GetComponent(typeof(MiniMap));
        this.moduleInfo = (ModuleInfo)this.gameObject.GetComponent(typeof(ModuleInfo));
        this.audioPlayer = (AudioPlayer2)this.gameObject.GetComponent(typeof(AudioPlayer2));
        this.xtrmGrats = (ExtremeCongrats)this.gameObject.GetComponent(typeof(ExtremeCongrats));
        // Searches children as well, unlike the other lookups, which need their components on this
        // same object.
        this.quest_arrow = (QuestArrow)this.gameObject.GetComponentInChildren(typeof(QuestArrow));
        this.quest_arrow.SetGoal(this.LOC_OF_OBJECTIVE_1);
        UnityEngine.Screen.lockCursor = true;
    }
    
    public void Update()
    {
        // A left-button release locks the cursor again, except while the escape menu or resume
        // dialog is open.
        if (this.escMenuActive == false && this.resumeDialogActive == false && UnityEngine.Input.GetMouseButtonUp(0))
        {
            UnityEngine.Screen.lockCursor = true;
        }
    }
    
    public string GetObjectivesText()
    {
        return this.OBJECTIVES_TEXT;
    }
    
    public bool GetObjective1Complete()
    {
        return this.objective1Complete;
    }
    
    public void SetObjective1Complete()
    {
        this.objective1Complete = true;
        this.xtrmGrats.Congratulate();
        // Objective 2's location becomes the arrow's goal; SetObjective2Complete moves it on to
        // objective 3's.
        this.quest_arrow.SetGoal(this.LOC_OF_OBJECTIVE_2);
    }
    
    public bool GetObjective2Complete()
    {
        return this.objective2Complete;
    }
    
    public void SetObjective2Complete()
    {
        this.objective2Complete = true;
        this.xtrmGrats.Congratulate();
        this.quest_arrow.SetGoal(this.LOC_OF_OBJECTIVE_3);
    }
    
    public bool GetObjective3Complete()
    {
        return this.objective3Complete;
    }
    
    public void SetObjective3Complete()
    {
        this.objective3Complete = true;
        this.xtrmGrats.Congratulate();
        // No further goal, so the arrow is given null.
        this.quest_arrow.SetGoal(null);
        // Records oxygen and time at the moment the last restraint is released, before the 16
        // second wait in Interaction2.
        this.FinalizeStats();
    }
    
    public bool GetPlayerHasLeftAirlock()
    {
        return this.playerHasLeftAirlock;
    }
    
    public void SetPlayerHasLeftAirlock(object val)
    {
        this.playerHasLeftAirlock = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(val);
    }
    
    public void SetReadyToUnstrap(object val)
    {
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(val))
        {
            // Needs an object named S6_model; every CinchState beneath it gets its Sparkles
            // emitters switched on, which UseObject turns off again when a restraint opens. A
            // false argument does nothing.
            object cinches = UnityEngine.GameObject.Find("S6_model").GetComponentsInChildren(typeof(CinchState));
            CinchState cinch;
            System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(cinches);
            while (enumerator.MoveNext())
            {
                cinch = (CinchState)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(CinchState));
                cinch.ToggleSparkles("Sparkles", true);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, cinch);
            }
        }
    }
    
    public int GetNumCinchesToRemove()
    {
        return this.numCinchesToRemove;
    }
    
    public bool MissionIsComplete()
    {
        // True only when all three flags are set.
        return this.objective1Complete && this.objective2Complete && this.objective3Complete;
    }
    
    public void FinalizeStats()
    {
        // Later calls keep the first snapshot, so oxygen used or time passed after the mission
        // ends does not count.
        if (this.statsFinalized == false)
        {
            this.oxygenRemaining = this.oxygenSupply.GetRemainingOxygen();
            this.timeElapsedInSeconds = this.oxygenSupply.GetTimeElapsed();
            this.statsFinalized = true;
        }
    }
    
    public void LoadDebriefingScreen()
    {
        this.FinalizeStats();
        this.moduleInfo.SetDoUpdates(false);
        // Destroys the main camera object and activates the debriefing camera; the time scale
        // returns to 1 so the debriefing runs at normal speed whatever it was before.
        UnityEngine.Object.Destroy(this.mainCamera);
        this.debriefingCamera.active = true;
        UnityEngine.Time.timeScale = 1;
    }
    
    public float GetRemainingOxygen()
    {
        return this.oxygenRemaining;
    }
    
    public int GetTimeElapsedInSeconds()
    {
        return this.timeElapsedInSeconds;
    }
    
    public int GetExpectedTime()
    {
        return this.EXPECTED_TIME;
    }
    
    public Boo.Lang.Hash[] GetObjectives()
    {
        // Each entry pairs a description with the current completion flag and its point value;
        // status is copied when this runs, so a later completion needs a new call.
        Boo.Lang.Hash objective1 = new Boo.Lang.Hash();
        objective1.Add("description", "Move to the S6 truss");
        objective1.Add("status", this.objective1Complete);
        objective1.Add("value", this.VALUE_OF_OBJECTIVE_1);
        Boo.Lang.Hash objective2 = new Boo.Lang.Hash();
        objective2.Add("description", "Release the 1st Restraint");
        objective2.Add("status", this.objective2Complete);
        objective2.Add("value", this.VALUE_OF_OBJECTIVE_2);
        Boo.Lang.Hash objective3 = new Boo.Lang.Hash();
        objective3.Add("description", "Release the 2nd Restraint");
        objective3.Add("status", this.objective3Complete);
        objective3.Add("value", this.VALUE_OF_OBJECTIVE_3);
        return new Boo.Lang.Hash[]{objective1, objective2, objective3};
    }
    
    public bool IsBriefingActive()
    {
        return this.briefingActive;
    }
    
    public void SetBriefingActive(object b)
    {
        this.briefingActive = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(b);
    }
    
    public bool IsEscMenuActive()
    {
        return this.escMenuActive;
    }
    
    public void SetEscMenuActive(object b)
    {
        this.escMenuActive = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(b);
    }
    
    public void SetResumeDialogActive(object b)
    {
        this.resumeDialogActive = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(b);
    }
    
    public void ToggleInterfaceDisplay()
    {
        // Asks for the opposite of the current visibility, which always causes a flip.
        this.ToggleInterfaceDisplay((object)!this.interfaceVisible);
    }
    
    public void ToggleInterfaceDisplay(object visible)
    {
        // Each component's ToggleDisplay flips its own state, so they are only called when the
        // request differs from the current state; asking for the state already shown leaves all
        // five in step.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(visible, this.interfaceVisible))
        {
            this.inventory.ToggleDisplay();
            this.oxygenSupply.ToggleDisplay();
            this.minimap.ToggleDisplay();
            this.moduleInfo.ToggleDisplay();
            this.audioPlayer.ToggleDisplay();
            this.interfaceVisible = !this.interfaceVisible;
        }
    }
    
    public void QuarterTankWarning()
    {
    }
}
