/*
 * Runs a one-time sequence when something enters this trigger. It completes State4's first
 * objective, activates the danger zone and reparents the main camera under Scale_fix with its
 * mouse look re-aligned. It then enables inertial movement, plays a clip and queues the arm's
 * retract animation.
 */
using UnityEngine;

public class ArmDebark : MonoBehaviour
{
	private GameObject mainCamera;
	private State4 state;
	private Collider playerCollider;
	private GameObject arm;
	private AudioPlayer4 audioPlayer;
	public GameObject dangerzone;
	/// <summary>
	/// Set at the end of the first entry so that later entries do nothing.
	/// </summary>
	private bool triggered;
	
	public void Start()
	{
		mainCamera = GameObject.Find("Main Camera");
		state = mainCamera.GetComponent<State4>();
		playerCollider = mainCamera.GetComponent<Collider>();
		arm = GameObject.Find("Arm_ride");
		audioPlayer = mainCamera.GetComponent<AudioPlayer4>();
		triggered = false;
	}
	
	public void OnTriggerEnter(object playerCollider)
	{
		if(!triggered)
		{
			state.SetObjective1Complete();
			dangerzone.active=true;
			(playerCollider as Collider).isTrigger = false;
			
			(mainCamera.GetComponent("FreeMouseLook") as Behaviour).enabled = false;
			mainCamera.transform.parent=GameObject.Find("Scale_fix").transform;
			(mainCamera.GetComponent("FreeMouseLook") as FreeMouseLook).AlignWithParent();
			(mainCamera.GetComponent("FreeMouseLook") as Behaviour).enabled = true;
			
			(mainCamera.GetComponent("InertialMovementWO2") as Behaviour).enabled = true;
			audioPlayer.Play("Capcom78");
			arm.animation.PlayQueued("retract");
			triggered=true;
		}	
	}
}
