/// <summary>
/// Casts a ray forward from this object to tell the inventory whether something is within reach and
/// to act on what the player clicks. Update throttles the reach check and, on return, space or a
/// left-button release, hands the hit object to the HandleInteraction coroutine. Clicking a closed
/// restraint named Cinch_strap opens it through its CinchState; clicking its strapW2a part after
/// that hides it, counts the removal and reports progress to State2. The counts live here, while
/// the total to remove comes from State2.
/// </summary>
[System.Serializable]
public class Interaction2 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// A zero mask matches no layer, so the value set in the inspector decides what both raycasts
    /// can hit.
    /// </summary>
    public UnityEngine.LayerMask layerMask;
    public float reach;
    private UnityEngine.GameObject mainCamera;
    private State2 state;
    private Inventory2 inventory;
    private Alert alert;
    private AudioPlayer2 audioPlayer;
    private string CINCH;
    private float elapsedTime;
    private int numCinchesRemoved;
    private int numCinchesOpened;
    
    public Interaction2()
    {
        this.layerMask = 0;
        this.reach = 5F;
        this.CINCH = "Cinch_strap";
        this.numCinchesRemoved = 0;
        this.numCinchesOpened = 0;
    }
    
    public void Start()
    {
        // Looks up the camera by its name and takes State2, Inventory2, Alert and AudioPlayer2
        // from it; these components must be on that object for the later calls to work.
        this.mainCamera = UnityEngine.GameObject.Find("Main Camera");
        this.state = (State2)this.mainCamera.GetComponent(typeof(State2));
        this.inventory = (Inventory2)this.mainCamera.GetComponent(typeof(Inventory2));
        this.alert = (Alert)this.mainCamera.GetComponent(typeof(Alert));
        this.audioPlayer = (AudioPlayer2)this.mainCamera.GetComponent(typeof(AudioPlayer2));
    }
    
    public void Update()
    {
        UnityEngine.Vector3 forward = this.transform.TransformDirection(UnityEngine.Vector3.forward);
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        // Refreshes the in-range flag only once more than 0.1 s has built up; at 60 frames per
        // second that is about every six or seven frames.
        if (this.elapsedTime > 0.1F)
        {
            this.elapsedTime = 0;
            if (UnityEngine.Physics.Raycast(this.transform.position, forward, out hit, this.reach, this.layerMask))
            {
                this.inventory.SetInRange(true);
            }
            else
            {
                this.inventory.SetInRange(false);
            }
        }
        this.elapsedTime += UnityEngine.Time.deltaTime;
        // Each trigger casts a fresh ray rather than reuse the throttled result, so clicks act on
        // what is in reach this frame.
        if (UnityEngine.Input.GetKeyDown("return") || UnityEngine.Input.GetKeyDown("space") || UnityEngine.Input.GetMouseButtonUp(0))
        {
            if (UnityEngine.Physics.Raycast(this.transform.position, forward, out hit, this.reach, this.layerMask))
            {
                UnityEngine.GameObject obj = hit.transform.gameObject;
                this.StartCoroutine(this.HandleInteraction(obj));
            }
        }
    }
    
    public System.Collections.IEnumerator HandleInteraction(object obj)
    {
        // strapW2a is the child part of a restraint; its CinchState sits on the parent object.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(obj, "name"), "strapW2a"))
        {
            object parent = Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(obj, "transform"), "parent"), "gameObject");
            object cinch = UnityScript.Lang.UnityRuntimeServices.Invoke(parent, "GetComponent", new object[]{typeof(CinchState)}, typeof(UnityEngine.MonoBehaviour));
            // Only a restraint already opened and not yet unfurled qualifies; UnfurlArray below
            // sets the unfurled flag, so clicking the same strap again does nothing.
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(cinch, "GetObjectHasBeenUsed", new object[0])) && !Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(cinch, "GetObjectHasBeenUnfurled", new object[0])))
            {
                UnityScript.Lang.UnityRuntimeServices.Invoke(cinch, "SetVisible", new object[]{false}, typeof(UnityEngine.MonoBehaviour));
                this.numCinchesRemoved = this.numCinchesRemoved + 1;
                // With State2's count of 2, the first removal leaves 1 and completes objective 2,
                // and the second leaves 0 and completes objective 3.
                int remaining = this.state.GetNumCinchesToRemove() - this.numCinchesRemoved;
                if (remaining == 0)
                {
                    this.state.SetObjective3Complete();
                    this.audioPlayer.Play("Capcom18");
                    UnityScript.Lang.UnityRuntimeServices.Invoke(cinch, "ToggleSparkles", new object[]{"SecondarySparkles", false}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(cinch, "UnfurlArray", new object[0], typeof(UnityEngine.MonoBehaviour));
                    // The debriefing loads 16 seconds after the last removal, while the unfurl
                    // animations queued above play.
                    yield return new UnityEngine.WaitForSeconds(16F);
                    this.state.LoadDebriefingScreen();
                }
                else if (remaining == 1)
                {
                    this.state.SetObjective2Complete();
                    this.audioPlayer.Play("Capcom13");
                    UnityScript.Lang.UnityRuntimeServices.Invoke(cinch, "ToggleSparkles", new object[]{"SecondarySparkles", false}, typeof(UnityEngine.MonoBehaviour));
                    UnityScript.Lang.UnityRuntimeServices.Invoke(cinch, "UnfurlArray", new object[0], typeof(UnityEngine.MonoBehaviour));
                }
            }
        }
        else
        {
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(obj, "name"), "Cinch_strap"))
            {
                object cinchState = UnityScript.Lang.UnityRuntimeServices.Invoke(obj, "GetComponent", new object[]{typeof(CinchState)}, typeof(UnityEngine.MonoBehaviour));
                // A restraint opens once; clicking it again is ignored and does not change the
                // count.
                if (!Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.Invoke(cinchState, "GetObjectHasBeenUsed", new object[0])))
                {
                    UnityScript.Lang.UnityRuntimeServices.Invoke(cinchState, "UseObject", new object[0], typeof(UnityEngine.MonoBehaviour));
                    this.numCinchesOpened = this.numCinchesOpened + 1;
                    // Only the first and second openings play a clip; later ones play nothing.
                    if (this.numCinchesOpened == 1)
                    {
                        this.audioPlayer.Play("Capcom12");
                    }
                    else if (this.numCinchesOpened == 2)
                    {
                        this.audioPlayer.Play("Capcom14");
                    }
                }
            }
            else
            {
                // Any other hit object is just logged by name.
                UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "Can't interact with ", Boo.Lang.Runtime.RuntimeServices.GetProperty(obj, "name")));
            }
        }
    }
}
