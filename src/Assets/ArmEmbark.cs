using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the one-time boarding sequence when something enters this trigger: freezes the player,
/// attaches the camera to the foothold, then plays instructions around the arm animation.
/// </summary>
public class ArmEmbark : MonoBehaviour {
	
	private GameObject mainCamera;
	private Collider playerCollider;
	
	private GameObject arm;
	private Transform foothold;
	
	private AudioPlayer4 audioPlayer;
	
	private bool triggered;
	
	void Start(){
		
		mainCamera = GameObject.Find("Main Camera");
		playerCollider = (Collider)mainCamera.GetComponent(typeof(Collider));
		
		arm = GameObject.Find("Arm_ride");
		foothold = GameObject.Find("Foot_hold").transform;
		
		audioPlayer = (AudioPlayer4)mainCamera.GetComponent(typeof(AudioPlayer4));
		
		triggered = false;
	}
	
	/// <summary>
	/// The parameter hides the playerCollider field, so the cast below acts on whatever collider
	/// entered the trigger. Returning IEnumerator makes Unity run this as a coroutine.
	/// </summary>
	public IEnumerator OnTriggerEnter(object playerCollider){
		
		// Do this stuff once!
		if (triggered == false){
		// Set before the first yield so that re-entering during the waits cannot start a second
		// sequence.
		triggered = true;

		// Player rocket/steering controls and any undue influences
		mainCamera.rigidbody.velocity = Vector3.zero; // turn off current velocity
		((Behaviour)mainCamera.GetComponent("InertialMovementWO2")).enabled = false;
		GameObject.Find("ArmEmbarkEmitter").particleEmitter.emit = false;
		
		// Turn off goal finder
		var miniMap = (MiniMap)mainCamera.GetComponent("MiniMap");
		miniMap.GoalLabel = "";
		
		// Attach player to gondola and make it a trigger
		((Collider)playerCollider).isTrigger = true;
		((Behaviour)mainCamera.GetComponent("FreeMouseLook")).enabled = false;
		// Parenting to the foothold makes the camera follow the arm when its animation plays.
		mainCamera.transform.parent = foothold;
		
		// Adjust viewing perspective
		((FreeMouseLook)mainCamera.GetComponent("FreeMouseLook")).Realign();
		((Behaviour)mainCamera.GetComponent("FreeMouseLook")).enabled = true;
		
		// Speak instructions
		audioPlayer.Play("Capcom75");
		// Gives the first instruction 6 seconds before the arm starts moving.
		yield return new WaitForSeconds(6.0f);
		
		// Move arm
		arm.animation.Play("arm_ride");
		yield return new WaitForSeconds(2.0f);
		
		// Play remainder of instructions
		audioPlayer.Play("Capcom76");
		audioPlayer.Play("Capcom62");
		audioPlayer.Play("Capcom63");
		audioPlayer.Play("Capcom64");
		audioPlayer.Play("Capcom65");
		audioPlayer.Play("Capcom77");
		}
		
		// Keeps the method a valid iterator when the sequence has already run.
		yield return null;
	}
}
