/*
 * Lets the player collect tools by looking at them. Each frame a forward ray from this transform
 * is cast within reach against layerMask, and every 0.1 s its result sets Inventory3's in-range
 * flag, which picks the reticle. When Return or Space is pressed or the left mouse button is
 * released, a fresh ray picks the hit object. HandleInteraction then counts it in State3, adds
 * oxygen, collects it through its ToolState, plays a clip chosen by object name and reports
 * achievement progress.
 */
using UnityEngine;

public class Interaction3 : MonoBehaviour {
    
    public LayerMask layerMask;
    public float reach = 5;
    
    /// <summary>
    /// Clip names handed to AudioPlayer3.Play, one per tool kind.
    /// </summary>
    private string GREASEGUN = "Capcom502";
    private string RATCHET = "Capcom507";
    private string HAMMER = "Capcom503";
    private string WRENCH = "Capcom510";
    private string HELMET = "Capcom504";
    private string TETHER = "Capcom509";
    private string IRCAMERA = "Capcom505";
    private string PGT = "Capcom506";
    private string RULER = "Capcom57";
    private string SCANTOOL = "Capcom511";

    private GameObject mainCamera;
    private State3 state;
    private Inventory3 inventory;
    private Alert alert;
    private AudioPlayer3 audioPlayer;
    private OxygenSupply oxygen;
    private Achievements ach;
    
    /// <summary>
    /// Seconds since the last in-range check; it is reset once it passes 0.1.
    /// </summary>
    private float elapsedTime = 0;
    private int toolsCollected = 0;
    
    /// <summary>
    /// Maps a tool's GameObject name to the key passed with the one_of_each_tool achievement.
    /// </summary>
    private Boo.Lang.Hash achievement_keys = new Boo.Lang.Hash {
        { "Ggun", "gotGreaseGun" }, 
        { "ratchet", "gotRatchet" }, 
        { "hammer", "gotHammer" }, 
        { "wrench", "gotWrench" }, 
        { "helmet", "gotHelmet" }, 
        { "tether", "gotTether" }, 
        { "IR_camera", "gotIRCamera" }, 
        { "PGT", "gotPGT" }, 
        { "space_measure_tool_1", "gotRuler" }, 
        { "multimeter", "gotScanTool" },
        { "comm_tool", "gotCommTool" }
    };
    
    public void Start() {
        mainCamera = GameObject.Find("Main Camera");
        state = mainCamera.GetComponent<State3>();
        inventory = mainCamera.GetComponent<Inventory3>();
        alert = mainCamera.GetComponent<Alert>();
        audioPlayer = mainCamera.GetComponent<AudioPlayer3>();
        oxygen = mainCamera.GetComponent<OxygenSupply>();
        ach = mainCamera.GetComponent<Achievements>();
    }
    
    public void Update() {
        Vector3 direction = transform.TransformDirection(Vector3.forward);
        RaycastHit hit;
        
        // throttle interaction checks to every 100 ms to limit impact to performance
        if (elapsedTime > 0.1f) {
            elapsedTime = 0;
            
            // At 60 fps this check runs about every sixth or seventh frame, because elapsedTime is
            // tested before the frame's deltaTime is added.
            if (Physics.Raycast (transform.position, direction, out hit, reach, layerMask)) {
                inventory.SetInRange(true);
            }
            else {
                inventory.SetInRange(false);        
            }
        }
        elapsedTime += Time.deltaTime;
        
        
        // check for use key and evaluate interactions in a range
        if(Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetMouseButtonUp(0)) {
            // The ray is cast again here instead of reusing the throttled result, so the object
            // picked is the one under the view at the moment of input.
            if(Physics.Raycast (transform.position, direction, out hit, reach, layerMask)) {                    
                GameObject objectHit = hit.transform.gameObject;                
                HandleInteraction(objectHit);
            }
        }
    }
    
    public void HandleInteraction(object obj) {
        GameObject objectHit = obj as GameObject;
        // The hit object must carry a ToolState, since Collect is called on it without a check.
        ToolState ts = objectHit.GetComponent("ToolState") as ToolState;
        // Counts every interaction rather than distinct tools, so State3 receives a running total.
        ++toolsCollected;
        state.SetNumToolsCollected(toolsCollected);
        oxygen.RestoreO2(0.1f);
        ts.Collect();
        
        switch(objectHit.name) {
            case "Ggun":
                audioPlayer.Play(GREASEGUN);
                break;
            case "ratchet":
                audioPlayer.Play(RATCHET);
                break;
            case "hammer":
                audioPlayer.Play(HAMMER);
                break;
            case "wrench":
                audioPlayer.Play(WRENCH);
                break;
            case "helmet":
                audioPlayer.Play(HELMET);
                break;
            case "tether":
                audioPlayer.Play(TETHER);
                break;
            case "IR_camera":
                audioPlayer.Play(IRCAMERA);
                break;
            case "PGT":
                audioPlayer.Play(PGT);
                break;
            case "space_measure_tool_1":
                audioPlayer.Play(RULER);
                break;
            case "multimeter":
                audioPlayer.Play(SCANTOOL);
                break;
            case "comm_tool":
                audioPlayer.Play(SCANTOOL);
                break;
            default:
                // no-op
                break;
        }
        
        // Runs after the switch for every object, with achievement_keys supplying the sub-key for
        // the object's name.
        ach.UpdateAchievement("one_of_each_tool", achievement_keys[objectHit.name], 1);
    }
}
