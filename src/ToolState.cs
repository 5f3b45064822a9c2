/*
 * Scatters a collectable tool at start-up. It picks a random child zone of RandomZones, places the
 * Rigidbody at a random point inside it, gives it a slow random drift and spin, and sets a centre
 * of mass chosen by object name. Collect hides the tool, untags it and hands its name and icon to
 * the inventory from LevelInfo through reflection.
 */
using UnityEngine;

[RequireComponent (typeof(Rigidbody))]
public class ToolState : MonoBehaviour {
    public int value = 100;
    public string toolName;
    public Texture toolIcon;
    
    private Vector3 initialLocation;
    private Vector3 drift;
    private LevelInfo info;
    /// <summary>
    /// Held as object, so AddToHUD is found by name through reflection rather than called through a
    /// typed reference.
    /// </summary>
    private object inventory;
    private const float MAX_VELOCITY = 0.2f;
    
    public void Start() {     
        RandomizeLocation(); 
        RandomizeDrift();
        RandomizeRotation();
        info = GameObject.Find("Main Camera").GetComponent<LevelInfo>();
        inventory = info.GetInventory();
    }

    public void Collect() {
        this.gameObject.SetActiveRecursively(false);
        this.gameObject.tag = "Untagged";
        inventory.GetType().GetMethod("AddToHUD").Invoke(inventory, new object[] { toolName, toolIcon });
    }
    
    public int GetValue() {
        return value;
    }
    
    public void RandomizeLocation() {
        Transform t = GameObject.Find("RandomZones").transform;
        // Random.Range with ints excludes the top, giving 0..childCount-1; adding 1 gives
        // 1..childCount, so zones must be named zone1 to zoneN.
        int randomZone = Random.Range(0,t.childCount) + 1;
        Transform zone = t.Find("zone" + randomZone);
        initialLocation = RandLocInZone(zone);
        rigidbody.position = initialLocation;
    }

    public Vector3 RandLocInZone(Transform t) {
        Vector3 location = t.position;
        // Each axis is offset by up to half the zone's world scale: a zone at x 5 with scale 10
        // yields x from 0 to 10.
        location.x = location.x + Random.Range(t.lossyScale.x * -1 / 2, t.lossyScale.x / 2);
        location.y = location.y + Random.Range(t.lossyScale.y * -1 / 2, t.lossyScale.y / 2);
        location.z = location.z + Random.Range(t.lossyScale.z * -1 / 2, t.lossyScale.z / 2);
        return location;
    }
    
    public void RandomizeDrift() {
        // insideUnitSphere has length at most 1, so the starting speed is at most 0.2.
        drift = Random.insideUnitSphere * MAX_VELOCITY;
        rigidbody.velocity = drift;
    }
    
    public void RandomizeRotation() {
        transform.localRotation = Random.rotation;
        // A unit direction times a value from 0.5 to 2 gives a spin of 0.5 to 2 radians per
        // second.
        rigidbody.angularVelocity = Random.onUnitSphere*Random.Range(0.5f,2f);
        switch(gameObject.name) {
            case "space_measure_tool_1":
                rigidbody.centerOfMass = new Vector3(0, 1.2f, 0);
                break;
            case "Ggun":
                rigidbody.centerOfMass = new Vector3(0, 0, 0.8f) * -1;
                break;
            case "hammer":
                rigidbody.centerOfMass = new Vector3(0, 0, 0.5f) * -1;
                break;
            case "helmet":
                rigidbody.centerOfMass = new Vector3(0,0,0);
                break;
            case "IR_camera":
                rigidbody.centerOfMass = new Vector3(0, 0, 0);
                break;
            case "PGT":
                rigidbody.centerOfMass = new Vector3(0, 0, 0);
                break;
            case "ratchet":
                rigidbody.centerOfMass = new Vector3(0, 0, 0.3f) * -1;
                break;
            case "tether":
                rigidbody.centerOfMass = new Vector3(0, 0, 0);
                break;
            case "wrench":
                rigidbody.centerOfMass = new Vector3(0, 0, 0.6f);
                break;
            default:
                rigidbody.centerOfMass = new Vector3(0, 0, 0);
                break;
        }
    }
}
