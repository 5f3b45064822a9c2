/// <summary>
/// Drives one restraint on the solar array model: it opens with an animation, reshapes a child
/// strap collider over a timed sequence, and later hides and triggers the array to unfold. Start
/// locates the strap collider, and UseObject plays the unlock clip and starts TransformCollider.
/// UnfurlArray stops those coroutines and queues the array's open and extend animations. Three
/// flags gate the order: the restraint must be visible and unused to open, and Interaction2 only
/// hides it and unfurls once it has been used and not yet unfurled. ToggleSparkles switches named
/// particle emitters, and State2 and Interaction2 call it from outside.
/// </summary>
[System.Serializable]
public class CinchState : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Object whose animation holds the "open" and "extend" clips that UnfurlArray queues.
    /// </summary>
    public UnityEngine.GameObject solarArray;
    /// <summary>
    /// Cleared by SetVisible(false); UseObject does nothing while this is false.
    /// </summary>
    private bool isVisible;
    private bool hasBeenUsed;
    private bool hasBeenUnfurled;
    /// <summary>
    /// Box collider on the child named strapW2a, found in Start and reshaped by TransformCollider;
    /// it stays null if no child has that name.
    /// </summary>
    private UnityEngine.BoxCollider col;
    
    public CinchState()
    {
        this.isVisible = true;
        this.hasBeenUsed = false;
        this.hasBeenUnfurled = false;
    }
    
    public void Start()
    {
        // Scans every BoxCollider in this object and its children; if several are named strapW2a,
        // the last one visited is kept.
        object components = this.GetComponentsInChildren(typeof(UnityEngine.BoxCollider));
        object child;
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(components);
        while (enumerator.MoveNext())
        {
            child = enumerator.Current;
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(child, "gameObject"), "name"), "strapW2a"))
            {
                this.col = (UnityEngine.BoxCollider)Boo.Lang.Runtime.RuntimeServices.Coerce(child, typeof(UnityEngine.BoxCollider));
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
            }
        }
    }
    
    public System.Collections.IEnumerator UseObject()
    {
        // Runs once: hasBeenUsed is set before the first yield, so a repeat call, even during the
        // 11 second wait, falls through.
        if (this.hasBeenUsed == false && this.isVisible == true)
        {
            this.hasBeenUsed = true;
            this.ToggleSparkles("Sparkles", false);
            this.animation.Play("unlock");
            this.StartCoroutine(this.TransformCollider(this.col));
            // After 11 seconds the secondary sparkles come on only if the restraint is still
            // shown; UnfurlArray's StopAllCoroutines also ends this wait early.
            yield return new UnityEngine.WaitForSeconds(11F);
            if (this.isVisible == true)
            {
                this.ToggleSparkles("SecondarySparkles", true);
            }
        }
    }
    
    public bool GetObjectHasBeenUsed()
    {
        return this.hasBeenUsed;
    }
    
    public bool GetObjectHasBeenUnfurled()
    {
        return this.hasBeenUnfurled;
    }
    
    public void SetVisible(object val)
    {
        object renderers = this.GetComponentsInChildren(typeof(UnityEngine.SkinnedMeshRenderer));
        // Only the first SkinnedMeshRenderer found is enabled or disabled; val must box a bool
        // because it is also unboxed into isVisible.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(Boo.Lang.Runtime.RuntimeServices.GetSlice(renderers, string.Empty, new object[]{0}), "enabled", val);
        this.isVisible = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(val);
    }
    
    public void ToggleSparkles(object name, object val)
    {
        object emitters = this.GetComponentsInChildren(typeof(UnityEngine.ParticleEmitter));
        object emitter;
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(emitters);
        while (enumerator.MoveNext())
        {
            emitter = enumerator.Current;
            // Matches on the emitter's GameObject name, so every emitter with that name under this
            // object gets the same emit value.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetProperty(Boo.Lang.Runtime.RuntimeServices.GetProperty(emitter, "gameObject"), "name"), name))
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(emitter, "emit", val);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, emitter);
            }
        }
    }
    
    public void UnfurlArray()
    {
        if (this.hasBeenUnfurled == false)
        {
            // Halts UseObject and TransformCollider on this behaviour, so the collider stops
            // changing and the secondary sparkles cannot switch on after unfurling.
            this.StopAllCoroutines();
            // PlayNow starts open at once; CompleteOthers makes extend wait until open has
            // finished.
            this.solarArray.animation.PlayQueued("open", UnityEngine.QueueMode.PlayNow);
            this.solarArray.animation.PlayQueued("extend", UnityEngine.QueueMode.CompleteOthers);
            // Setting this makes later calls no-ops and, in Interaction2, keeps the same restraint
            // from being counted twice.
            this.hasBeenUnfurled = true;
        }
    }
    
    public System.Collections.IEnumerator TransformCollider(object bc)
    {
        Boo.Lang.Hash initial = new Boo.Lang.Hash();
        initial.Add("size", new UnityEngine.Vector3(30F, 20F, 30F));
        initial.Add("center", new UnityEngine.Vector3(-5F, 0F, -10F));
        // Jumps the collider to its starting shape before the five timed steps.
        Boo.Lang.Runtime.RuntimeServices.SetProperty(bc, "size", initial["size"]);
        Boo.Lang.Runtime.RuntimeServices.SetProperty(bc, "center", initial["center"]);
        
        UnityScript.Lang.Array steps = new UnityScript.Lang.Array();
        Boo.Lang.Hash step0 = new Boo.Lang.Hash();
        step0.Add("size", new UnityEngine.Vector3(50F, 20F, 40F));
        step0.Add("center", new UnityEngine.Vector3(5F, 0F, -10F));
        step0.Add("duration", 3F);
        steps[0] = step0;
        Boo.Lang.Hash step1 = new Boo.Lang.Hash();
        step1.Add("size", new UnityEngine.Vector3(60F, 20F, 50F));
        step1.Add("center", new UnityEngine.Vector3(14F, 0F, 15F));
        step1.Add("duration", 5F);
        steps[1] = step1;
        Boo.Lang.Hash step2 = new Boo.Lang.Hash();
        step2.Add("size", new UnityEngine.Vector3(30F, 20F, 90F));
        step2.Add("center", new UnityEngine.Vector3(-10F, 1F, 25F));
        step2.Add("duration", 5F);
        steps[2] = step2;
        Boo.Lang.Hash step3 = new Boo.Lang.Hash();
        step3.Add("size", new UnityEngine.Vector3(30F, 20F, 90F));
        step3.Add("center", new UnityEngine.Vector3(-20F, 1F, 25F));
        step3.Add("duration", 2F);
        steps[3] = step3;
        Boo.Lang.Hash step4 = new Boo.Lang.Hash();
        step4.Add("size", new UnityEngine.Vector3(15F, 20F, 90F));
        step4.Add("center", new UnityEngine.Vector3(-10F, 1F, 25F));
        step4.Add("duration", 3F);
        steps[4] = step4;
        
        // Each step blends from the collider's current size and center to the step's targets over
        // its duration; the steps take 3+5+5+2+3 = 18 seconds in total.
        for (int i = 0; i < steps.length; i++)
        {
            object step = steps[i];
            float duration = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.GetSlice(step, string.Empty, new object[]{"duration"}));
            object startSize = Boo.Lang.Runtime.RuntimeServices.GetProperty(bc, "size");
            object startCenter = Boo.Lang.Runtime.RuntimeServices.GetProperty(bc, "center");
            // t grows by the frame time, so the last blended fraction is the largest t not above
            // duration divided by duration, and the box may end slightly short of the target; the
            // next step reads its start values fresh, so it continues from there. For a 3 second
            // step at 0.02 s frames the fraction climbs 0, 0.0067, 0.0133 and so on.
            for (float t = 0F; t <= duration; t += UnityEngine.Time.deltaTime)
            {
                Boo.Lang.Runtime.RuntimeServices.SetProperty(bc, "size", UnityEngine.Vector3.Lerp((UnityEngine.Vector3)startSize, (UnityEngine.Vector3)Boo.Lang.Runtime.RuntimeServices.GetSlice(step, string.Empty, new object[]{"size"}), t / duration));
                Boo.Lang.Runtime.RuntimeServices.SetProperty(bc, "center", UnityEngine.Vector3.Lerp((UnityEngine.Vector3)startCenter, (UnityEngine.Vector3)Boo.Lang.Runtime.RuntimeServices.GetSlice(step, string.Empty, new object[]{"center"}), t / duration));
                // Waiting zero seconds resumes the loop on a later frame, giving one blend per
                // frame.
                yield return new UnityEngine.WaitForSeconds(0F);
            }
        }
    }
}
