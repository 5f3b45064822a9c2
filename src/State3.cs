/*
 * Holds the mission state for a level where the player gathers drifting tools and returns to the
 * airlock. It points the quest arrow at LOC_OF_OBJECTIVE_1 until SetObjective1Complete is called,
 * and receives the tool count from Interaction3. It pauses the game behind an abort dialog when
 * the player re-enters the airlock, and snapshots oxygen and time once for the debriefing. Sibling
 * components on the same GameObject are fetched in Start and switched on and off together.
 */
using System;
using System.Collections;
using UnityEngine;

public class State3 : MonoBehaviour {
    public int VALUE_OF_OBJECTIVE_1 = 100;
    public Transform LOC_OF_OBJECTIVE_1;
    public int EXPECTED_TIME = 300;
    
    private string OBJECTIVES_TEXT = "Your tools have escaped! Gather as many tools as you can before returning to the airlock to complete the mission. " + "\n\nEach tool that you collect will grant you 100 points as well as some additional oxygen. You do not need to collect all of the tools, but it is possible to do so if you conserve oxygen (hint: don't forget about the Z key). Don't run out of air!" + "\n\nChoose your path wisely, and save enough oxygen to make it back to the airlock, or all is lost.";

    public GameObject mainCamera;
    public GameObject debriefingCamera;
    
    private User user;
    private OxygenSupply oxygenSupply;
    private Inventory3 inventory;
    private AudioPlayer3 audioPlayer;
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
    private float oxygenRemaining = 0.0f;
    private int numToolsCollected = 0 ;
    
    public void Start() {
        user = gameObject.GetComponent<User>();
        oxygenSupply = gameObject.GetComponent<OxygenSupply>();
        inventory = gameObject.GetComponent<Inventory3>();
        audioPlayer = gameObject.GetComponent<AudioPlayer3>();
        minimap = gameObject.GetComponent<MiniMap>();
        moduleInfo = gameObject.GetComponent<ModuleInfo>();
        xtrmGrats = gameObject.GetComponent<ExtremeCongrats>();
        quest_arrow = gameObject.GetComponentInChildren<QuestArrow>();
        // Requires a QuestArrow on this object or a child; it is pointed at the objective from the
        // start.
        quest_arrow.SetGoal(LOC_OF_OBJECTIVE_1);
        escapeMenu = gameObject.GetComponent<EscMenu>();
        qh = gameObject.GetComponent<QuickHelp>();
        briefing = gameObject.GetComponent<MissionBriefing>();
        achievements = gameObject.GetComponent<Achievements>();
        Screen.lockCursor = true;
    }
    
    public string GetObjectivesText() {
        return OBJECTIVES_TEXT;
    }
    public bool GetObjective1Complete () {
        return objective1Complete;
    }
    public void SetObjective1Complete () {
        objective1Complete = true;
        quest_arrow.SetGoal(null);
    }
    public bool GetPlayerHasLeftAirlock() {
        return playerHasLeftAirlock;
    }
    public void SetPlayerHasLeftAirlock(object val) {
        // Convert.ToBoolean accepts bools, numbers (nonzero is true) and "True"/"False" strings;
        // null gives false.
        playerHasLeftAirlock = Convert.ToBoolean(val);
    }
    public void PlayerHasEnteredAirlock() {
        // The abort dialog appears only after the player has left the airlock. ShowAbortDialog
        // clears the flag, so the player must leave again before it can reappear.
        if(playerHasLeftAirlock == true) {
            ShowAbortDialog();
            audioPlayer.Play("Capcom106");
        }
    }
    public void ShowAbortDialog() {
        abortMenuActive = true;
        playerHasLeftAirlock = false;
        // A time scale of 0 freezes physics and scaled time while the dialog is open;
        // DismissAbortDialog sets it back to 1.
        Time.timeScale = 0;
        // With no argument this always flips, hiding the HUD here and showing it again in
        // DismissAbortDialog.
        ToggleInterfaceDisplay();
        (gameObject.GetComponent("AbortMissionDialog3") as Behaviour).enabled = true;
        (gameObject.GetComponent("FreeMouseLook") as Behaviour).enabled = false;
        escapeMenu.enabled = false;
        moduleInfo.enabled = false;
        qh.enabled = false;
        briefing.enabled = false;
        Screen.lockCursor = false;
        achievements.SetOkToShow(false);
    }
    public void DismissAbortDialog() {
        abortMenuActive = false;
        Time.timeScale = 1;
        escapeMenu.enabled = true;
        moduleInfo.enabled = true;
        ToggleInterfaceDisplay();
        (gameObject.GetComponent("AbortMissionDialog3") as Behaviour).enabled = false;
        (gameObject.GetComponent("FreeMouseLook") as Behaviour).enabled = true;
        qh.enabled = true;
        briefing.enabled = true;
        Screen.lockCursor = true;
        achievements.SetOkToShow(true);
    }

    public int GetNumToolsCollected() {
        return numToolsCollected;
    }
    public void SetNumToolsCollected(object n) {
        // Convert.ToInt32 takes any convertible value; null becomes 0.
        numToolsCollected = Convert.ToInt32(n);
    }
    
    public bool MissionIsComplete() {
        return objective1Complete;
    }
    
    public void FinalizeStats() {
        // The first call wins, so later calls keep the values captured when the mission first
        // ended.
        if(!statsFinalized) {
            oxygenRemaining = oxygenSupply.GetRemainingOxygen();
            timeElapsedInSeconds = oxygenSupply.GetTimeElapsed();
            statsFinalized = true;
        }
    }
    
    /// <summary>
    /// Coroutine that finalizes the stats and gives the congratulation 4 seconds when the objective
    /// is complete. It then swaps the main camera for the debriefing camera and restores normal
    /// time.
    /// </summary>
    public IEnumerator LoadDebriefingScreen() {
        FinalizeStats();
        
        if(MissionIsComplete())
        {
            xtrmGrats.Congratulate();
            yield return new WaitForSeconds(4);            
        }
        
        // Module info updates stop before the main camera is destroyed and the debriefing camera
        // takes over.
        moduleInfo.SetDoUpdates(false);
        
        Destroy(mainCamera);
        debriefingCamera.active = true;
        // Normal time is restored, since an abort dialog may have left it at 0.
        Time.timeScale = 1;
    }
    
    public float GetRemainingOxygen() {
        return oxygenRemaining;
    }
    public int GetTimeElapsedInSeconds() {
        return timeElapsedInSeconds;
    }
    public int GetExpectedTime() {
        return EXPECTED_TIME;
    }
    
    public Boo.Lang.Hash[] GetObjectives() {
        // Built fresh on each call, so status reflects objective1Complete at the time of the call.
        Boo.Lang.Hash o1 = new Boo.Lang.Hash { { "description", "Return to Airlock" }, { "status", objective1Complete }, { "value", VALUE_OF_OBJECTIVE_1 } };
        Boo.Lang.Hash[] os = new Boo.Lang.Hash[] { o1 };
        return os;
    }
    
    public bool IsBriefingActive() {
        return briefingActive;
    }

    public void SetBriefingActive(object b) {
        briefingActive = Convert.ToBoolean(b);
    }
    
    public bool IsEscMenuActive() {
        return escMenuActive;
    }
    
    public void SetEscMenuActive(object b) {
        escMenuActive = Convert.ToBoolean(b);
    }
    
    public void SetResumeDialogActive(object b) {
        resumeDialogActive = Convert.ToBoolean(b);
    }
    
    public void QuarterTankWarning() {
        audioPlayer.Play("Capcom47");
        audioPlayer.Play("Capcom48");
    }
    
    public void ToggleInterfaceDisplay() {
        ToggleInterfaceDisplay(!interfaceVisible);
    }
    
    public void ToggleInterfaceDisplay(object visible) {
        // Acts only when the requested state differs from the current one. Each subsystem's
        // ToggleDisplay flips its own flag, so they stay in step only through this method. A
        // non-bool argument never equals the field and always toggles.
        if(!object.Equals(visible, interfaceVisible))
        {
            oxygenSupply.ToggleDisplay();
            minimap.ToggleDisplay();
            moduleInfo.ToggleDisplay();
            audioPlayer.ToggleDisplay();
            interfaceVisible = !interfaceVisible;
            inventory.ToggleDisplay();
        }
    }
    
    public void Update() {
        // While no escape menu, abort menu or resume dialog is up, releasing the left mouse button
        // locks the cursor again.
        if(!escMenuActive && !abortMenuActive && !resumeDialogActive) {
            if(Input.GetMouseButtonUp(0)) Screen.lockCursor = true;
        }
    }
}
