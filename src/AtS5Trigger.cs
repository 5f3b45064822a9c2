/*
 * Runs the arrival at truss S5 in two stages. Entering marks objective 1 and, after a spoken
 * delay, starts arm animation 1. Staying inside then waits for that animation to end before
 * starting animation 2 and, 15 seconds later, enabling measurement. Leaving before the mission is
 * complete plays drifting warnings.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AtS5Trigger : MonoBehaviour
{
	private State1 state;
	private Collider playerCollider;
	private P6AnimationHandler p6Animator;
	private AudioPlayer audioPlayer;
	private Alert alert;
	private Inventory1 inventory;
	private bool played1;
	private bool played2;
	
	public AtS5Trigger()
	{
		this.played1 = false;
		this.played2 = false;
	}
	
	public void Start()
	{
		GameObject mainCamera = GameObject.Find("Main Camera");
		this.state = (State1)mainCamera.GetComponent(typeof(State1));
		this.playerCollider = (Collider)mainCamera.GetComponent(typeof(Collider));
		GameObject armMotionL1 = GameObject.Find("Arm_motion_L1");
		this.p6Animator = (P6AnimationHandler)armMotionL1.GetComponent(typeof(P6AnimationHandler));
		this.alert = (Alert)mainCamera.GetComponent(typeof(Alert));
		this.audioPlayer = (AudioPlayer)mainCamera.GetComponent(typeof(AudioPlayer));
		this.inventory = (Inventory1)mainCamera.GetComponent(typeof(Inventory1));
	}
	
	public IEnumerator OnTriggerEnter(object playerCollider)
	{
		if (!this.state.GetObjective1Complete())
		{
			// Marked before the wait, so entering again during the 4-second delay does not restart
			// the sequence.
			this.state.SetObjective1Complete();
			this.audioPlayer.Play("Capcom28");
			yield return new WaitForSeconds(4);
			this.audioPlayer.Play("Capcom29");
			this.p6Animator.Play(1);
			// Set only after the wait, so OnTriggerStay cannot begin stage two while the first
			// cues are still running.
			this.played1 = true;
		}
	}
	
	public void OnTriggerExit(object playerCollider)
	{
		if (!this.state.MissionIsComplete())
		{
			this.audioPlayer.Play("Capcom42");
			this.audioPlayer.Play("Capcom100");
		}
	}
	
	public IEnumerator OnTriggerStay(object playerCollider)
	{
		if (!this.played2)
		{
			if ((this.played1) && (!this.p6Animator.IsPlaying()))
			{
				this.audioPlayer.Play("Capcom30");
				this.p6Animator.Play(2);
				// Set before the 15-second wait, so stay events that arrive during the wait do not
				// start the stage again.
				this.played2 = true;
				yield return new WaitForSeconds(15);
				this.audioPlayer.Play("Capcom31");
				this.state.SetReadyToMeasure(true);
				this.enabled = false;
			}
		}
	}
	
	public void Main()
	{
	}
}
