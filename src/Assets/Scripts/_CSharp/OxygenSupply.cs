using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class OxygenSupply : MonoBehaviour {
    public float o2; // oxygen remaining, as a percentage of a full tank
    public float lowO2Threshold; // vision blurs when the remaining oxygen reaches this level
    public float oxygenMoveCost; // percentage of oxygen consumed when moving
    public float oxygenRestCost; // percentage of oxygen consumed just standing still
    
    private string barLabel;		//Run differnt labels based on oxygen or battery 
    private float damageCost; // the cost of a collision w/ an asteroid
    private int showDamage;
    
    private float o2BarColorChangeThreshold; // bar changes from green to red at this level
    private float quarterTank; // level of remaining oxygen when warning is produced
    
    private int o2BarWidth;
    private int o2BarHeight;
    
    private bool display;
    
    private bool visionIsBlurred;
    
    private bool rescued;
    private bool warnedAtQuarterTank;

    private Alert alert;
    private LevelInfo info;
    private GraphicsModule graphics;
    private object audioPlayer;
    private object state;
    private object guiSkin;
    
    // these variables are used to track the time that has passed in a scene,
    // excluding times when the mission is paused
    private float amountOfTimePaused; // the amount of time the game paused in the current scene
    private float baseTime; // the time the parent scene began
    private float startTime; // beginning time of the current scene
    
    public OxygenSupply() {
        o2 = 1.0f;
        lowO2Threshold = 0.1f;
        oxygenMoveCost = 0.0005f;
        oxygenRestCost = 0.0001f;
        
        barLabel = "Oxygen";
        
        damageCost = 0.002f;
        showDamage = 0;
        
        o2BarColorChangeThreshold = 0.25f;
        // Computed once from the default o2 here: 1.0 / 4 = 0.25.
        quarterTank = o2 / 4.0f;
        
        o2BarWidth = 680;
        o2BarHeight = 32;
        
        display = true;
        
        visionIsBlurred = false;
        
        rescued = false;
        warnedAtQuarterTank = false;

        amountOfTimePaused = 0.0f;
        baseTime = 0.0f;
        startTime = 0.0f;

        frozen = false;
    }
    
    public void Start() {
        alert = (Alert)gameObject.GetComponent(typeof(Alert));
        info = (LevelInfo)gameObject.GetComponent(typeof(LevelInfo));
        graphics = (GraphicsModule)gameObject.GetComponent(typeof(GraphicsModule));
        
        audioPlayer = info.GetAudioPlayer();
        state = info.GetStateObject();
        
        guiSkin = Resources.Load("StationSkin");

        int number = info.GetEVANumber();
        
        if (number == 6)
            barLabel = "Battery";
        else barLabel = "Oxygen";
    
    }
    
    /// <summary>
    /// Each call costs energy * oxygenMoveCost plus a fixed oxygenRestCost, so energy 2 costs 2 *
    /// 0.0005 + 0.0001 = 0.0011. Nothing is spent while frozen.
    /// </summary>
    public void Spend (object energy) {
        if (!frozen) {
        o2 = o2 - (System.Convert.ToSingle(energy) * oxygenMoveCost);
        o2 -= oxygenRestCost;

        // The flag is never cleared, so the warning fires at most once.
        if (o2 <= quarterTank && !warnedAtQuarterTank)
        {
            warnedAtQuarterTank = true;
            UnityRuntimeServices.Invoke(state, "QuarterTankWarning", new object[0], typeof(MonoBehaviour));
        }

        if (o2 <= lowO2Threshold)
        {
            // The first call at or below the threshold only plays audio and blurs vision (not in
            // EVA 6). Rescue waits for a later call, even if o2 is already at or below zero.
            if (!visionIsBlurred) {
                visionIsBlurred = true;
                UnityRuntimeServices.Invoke(audioPlayer, "Play", new object[] { "Capcom21" }, typeof(MonoBehaviour));
                if (info.GetEVANumber() != 6)
                    graphics.StartCoroutine(graphics.BlurVision());
            }
            else if (o2 <= 0 && !rescued)
                StartCoroutine(RescueAstronaut());
        }
    }
}

    public float GetRemainingOxygen() {
        // o2 can go negative through Spend or Damage, so callers see zero instead.
        if (o2 < 0)
            return 0;
        else return o2;
    }
    
    public int GetTimeElapsed() {
        // Paused time and time before the last ResetTimer are excluded. The cast truncates toward
        // zero.
        int total = (int)(Time.timeSinceLevelLoad - amountOfTimePaused - baseTime);
        return total;
        }

    public void OnGUI() {
        if (display) {
            GUI.skin = (GUISkin)guiSkin;
            
            // showDamage counts OnGUI calls, not frames. It also keeps decrementing while oxygen
            // is low, which is harmless because the test is <= 0.
            if (o2 > o2BarColorChangeThreshold && showDamage <= 0)
                GUI.color = new Color (0.0f, 1.0f, 0.0f, 1.0f);
            else {
                GUI.color = new Color (1.0f, 0.0f, 0.0f, 1.0f);
                showDamage--;
            }
            
            // Max keeps the bar from showing a negative size. The scrollbar's range is 0 to 1, a
            // full tank.
            GUI.HorizontalScrollbar (new Rect (20 + 50, 20, o2BarWidth, o2BarHeight), 0.0f, Mathf.Max(o2, 0.0f), 0.0f, 1.0f);
            GUI.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
            GUI.Label(new Rect(20 - 4, 20 - 4, o2BarWidth, o2BarHeight), barLabel);
        	int total = (int)(Time.timeSinceLevelLoad - amountOfTimePaused - baseTime);
        	GUI.Label(new Rect(20 - 4, 20 + 20 + 4, o2BarWidth, o2BarHeight), "+" + total + " s");
        }
    }

    public void ToggleDisplay () {
        display = !display;
    }

    /// <summary>
    /// rescued is set before the first yield, so later Spend calls cannot start a second rescue.
    /// WaitForSeconds uses scaled time, so a zero timeScale delays the debriefing.
    /// </summary>
    public IEnumerator RescueAstronaut () {
        rescued = true;
        
        if (!RuntimeServices.ToBool(RuntimeServices.Invoke(state, "MissionIsComplete", new object[0]))) {
            UnityRuntimeServices.Invoke(audioPlayer, "Play", new object[] { "Capcom20" }, typeof(MonoBehaviour));
            
            yield return new WaitForSeconds(5.0f);
            
            UnityRuntimeServices.Invoke(state, "LoadDebriefingScreen", new object[0], typeof(MonoBehaviour));
        }
    }


    private bool frozen;
    
    /// <summary>
    /// b must be a boxed bool, or the cast throws.
    /// </summary>
    public void Freeze (object b) {
        frozen = (bool)b;
    }
    
    public void Update () {
        // Time spent frozen is added here so elapsed-time readouts leave it out.
        if (frozen) amountOfTimePaused += Time.deltaTime;
    }

	
	public void Damage ()
	{
		o2 -= damageCost;
		// Keeps the bar red for the next 30 OnGUI calls.
		showDamage = 30;
	}
	public void RestoreO2(object amt)
	{
		o2 += System.Convert.ToSingle(amt);
		// Caps o2 at a full tank. Negative amounts are not clamped.
		if (o2 > 1) o2 = 1; 


	}
	public void ResetTimer()
	{
	   // Elapsed time reads zero from now, and earlier paused time is cancelled out.
	   baseTime = Time.timeSinceLevelLoad - amountOfTimePaused;
	
	}

}
