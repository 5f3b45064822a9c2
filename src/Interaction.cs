/*
 * Lets the player act on whatever is in front of them. Update casts a ray forward from this
 * transform to tell the inventory whether anything is within reach. On Enter, Space or a mouse
 * release, it sends the hit object, chosen by name, to bolt or measurement handling. Those
 * handlers check the State1 progress flags and the active tool, and count the remaining work to
 * pick a radio cue. At zero they advance the objectives, drive the arm and truss animations and
 * finally load the debriefing.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Interaction : MonoBehaviour
{
	public LayerMask layerMask;
	public float reach;
	private string BOLT;
	private string DIMENSION_ARROW;
	private string PGT;
	private string RULER;
	private string NONE;
	private GameObject mainCamera;
	private State1 state;
	private Inventory1 inventory;
	private P6AnimationHandler p6Animator;
	private AudioPlayer audioPlayer;
	private float elapsedTime;
	
	public Interaction()
	{
		this.layerMask = new LayerMask();
		this.reach = 1.5f;
		this.BOLT = "bolt_S6_uv";
		this.DIMENSION_ARROW = "DimensionArrow";
		this.PGT = "Pistol Grip Tool";
		this.RULER = "Measuring Tool";
		this.NONE = string.Empty;
	}
	
	public void Start()
	{
		this.mainCamera = GameObject.Find("Main Camera");
		this.state = (State1)this.mainCamera.GetComponent(typeof(State1));
		this.inventory = (Inventory1)this.mainCamera.GetComponent(typeof(Inventory1));
		GameObject armMotionL1 = GameObject.Find("Arm_motion_L1");
		this.p6Animator = (P6AnimationHandler)armMotionL1.GetComponent(typeof(P6AnimationHandler));
		this.audioPlayer = (AudioPlayer)this.mainCamera.GetComponent(typeof(AudioPlayer));
	}
	
	public void Update()
	{
		Vector3 direction = this.transform.TransformDirection(Vector3.forward);
		RaycastHit hit = new RaycastHit();
		// The range check runs only once more than 0.1 s has built up in elapsedTime, at most
		// about ten times a second instead of every frame.
		if (this.elapsedTime > 0.1f)
		{
			this.elapsedTime = 0;
			bool raycastResult = Physics.Raycast(this.transform.position, direction, out hit, this.reach, (int)this.layerMask);
			if (raycastResult)
			{
				this.inventory.SetInRange(true);
			}
			else
			{
				this.inventory.SetInRange(false);
			}
		}
		this.elapsedTime += Time.deltaTime;
		if (UnityEngine.Input.GetKeyDown("return") || UnityEngine.Input.GetKeyDown("space") || UnityEngine.Input.GetMouseButtonUp(0))
		{
			// A fresh ray is cast for the key press, so the hit is current even between range
			// checks.
			if (Physics.Raycast(this.transform.position, direction, out hit, this.reach, (int)this.layerMask))
			{
				GameObject objectHit = hit.transform.gameObject;
				string hitName = objectHit.name;
				if (hitName == this.BOLT)
				{
					this.StartCoroutine(this.HandleBoltInteraction(objectHit));
				}
				else if (hitName == this.DIMENSION_ARROW)
				{
					this.HandleMeasurement(objectHit);
				}
			}
		}
	}
	
	public IEnumerator HandleBoltInteraction(object bolt)
	{
		object boltState = UnityRuntimeServices.Invoke(bolt, "GetComponent", new object[] { typeof(BoltState) }, typeof(MonoBehaviour));
		// Bolts respond only after objective 2 is complete, which CompleteMeasurements sets, and
		// each bolt responds only once.
		if ((this.state.GetObjective2Complete()) && (!RuntimeServices.ToBool(RuntimeServices.Invoke(boltState, "GetBoltHasBeenInserted", new object[0]))))
		{
			if (RuntimeServices.EqualityOperator(this.inventory.GetActiveToolName(), this.PGT))
			{
				UnityRuntimeServices.Invoke(boltState, "InsertBolt", new object[0], typeof(MonoBehaviour));
				// The remaining count picks the cue: with 4 bolts required and 1 now inserted, 3
				// remain and Capcom34 plays; counts above 3 play nothing.
				int numRemaining = checked(this.state.GetNumBoltsToInsert() - this.state.GetNumBoltsInserted());
				switch (numRemaining)
				{
				case 0:
					this.state.SetObjective3Complete();
					// After the last bolt, the ending runs only if State1 reports the whole
					// mission complete: release cue, arm retraction, then waits of 5 s and 10 s
					// before the debriefing loads.
					if (this.state.MissionIsComplete())
					{
						this.audioPlayer.Play("Capcom37");
						this.RetractCanadarm();
						yield return new WaitForSeconds(5);
						this.audioPlayer.Play("Capcom38");
						yield return new WaitForSeconds(10);
						this.state.LoadDebriefingScreen();
					}
					break;
				case 1:
					this.audioPlayer.Play("Capcom36");
					break;
				case 2:
					this.audioPlayer.Play("Capcom35");
					break;
				case 3:
					this.audioPlayer.Play("Capcom34");
					break;
				default:
					break;
				}
			}
			else if (!this.audio.isPlaying)
			{
				this.audioPlayer.Play("Capcom45");
			}
		}
	}
	
	public void HandleMeasurement(object arrow)
	{
		object arrowState = UnityRuntimeServices.Invoke(arrow, "GetComponent", new object[] { typeof(DimensionArrowState) }, typeof(MonoBehaviour));
		// Arrows respond only while the ready-to-measure flag is set, which AtS5Trigger raises and
		// CompleteMeasurements clears.
		if ((this.state.GetReadyToMeasure()) && (!RuntimeServices.ToBool(RuntimeServices.Invoke(arrowState, "GetHasBeenMeasured", new object[0]))))
		{
			if (RuntimeServices.EqualityOperator(this.inventory.GetActiveToolName(), this.RULER))
			{
				UnityRuntimeServices.Invoke(arrowState, "Measure", new object[0], typeof(MonoBehaviour));
				int numRemaining = checked(this.state.GetNumMeasurementsRequired() - this.state.GetNumMeasurementsTaken());
				switch (numRemaining)
				{
				case 0:
					{
						// If the player is in the measurement zone, a clear-the-area cue plays and
						// the zone's trigger is flagged ready to complete, instead of completing
						// now.
						object measurementZone = GameObject.Find("MeasurementZone").GetComponent(typeof(MeasurementZoneTrigger));
						if (!RuntimeServices.ToBool(RuntimeServices.Invoke(measurementZone, "GetPlayerIsInTheWay", new object[0])))
						{
							this.StartCoroutine(this.CompleteMeasurements());
						}
						else
						{
							this.audioPlayer.Play("Capcom40");
							UnityRuntimeServices.Invoke(measurementZone, "SetReadyToCompleteMeasurements", new object[] { true }, typeof(MonoBehaviour));
						}
						break;
					}
				case 1:
					this.audioPlayer.Play("Capcom39");
					break;
				default:
					break;
				}
			}
			else if (!this.audio.isPlaying)
			{
				this.audioPlayer.Play("Capcom46");
			}
		}
	}
	
	public IEnumerator CompleteMeasurements()
	{
		// Cleared first, so no arrow can be measured during the 9-second wait.
		this.state.SetReadyToMeasure(false);
		this.p6Animator.Play(3);
		this.audioPlayer.Play("Capcom32");
		yield return new WaitForSeconds(9);
		// This flag is what lets HandleBoltInteraction accept bolts.
		this.state.SetObjective2Complete();
		GameObject s5Truss = GameObject.Find("s5");
		object allAnims = s5Truss.GetComponentsInChildren(typeof(UnityEngine.Animation));
		IEnumerator iterator = UnityRuntimeServices.GetEnumerator(allAnims);
		// Plays the impact clip on every Animation component under the s5 object.
		while (iterator.MoveNext())
		{
			Animation anim = (Animation)RuntimeServices.Coerce(iterator.Current, typeof(Animation));
			anim.Play("impact");
			UnityRuntimeServices.Update(iterator, anim);
		}
		this.audioPlayer.Play("Capcom33");
	}
	
	public void RetractCanadarm()
	{
		// Swaps models: the S6_install object is shown and the one under base8 is hidden before
		// arm animation 4 plays.
		string oldName = "base8/S6_install 1";
		GameObject oldS6Install = GameObject.Find(oldName);
		GameObject newS6Install = GameObject.Find("S6_install");
		newS6Install.renderer.enabled = true;
		oldS6Install.renderer.enabled = false;
		this.p6Animator.Play(4);
	}
	
	public void Main()
	{
	}
}
