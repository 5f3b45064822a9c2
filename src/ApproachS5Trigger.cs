/*
 * On the first entry into this trigger, plays two radio cues and starts arm animation 0; the
 * components it drives are looked up once in Start, on the Main Camera and the Arm_motion_L1
 * object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ApproachS5Trigger : MonoBehaviour
{
	private State1 state;
	private Collider playerCollider;
	private P6AnimationHandler p6Animator;
	private AudioPlayer audioPlayer;
	private object triggered;
	
	public void Start()
	{
		GameObject mainCamera = GameObject.Find("Main Camera");
		this.state = (State1)mainCamera.GetComponent(typeof(State1));
		this.playerCollider = (Collider)mainCamera.GetComponent(typeof(Collider));
		GameObject armMotionL1 = GameObject.Find("Arm_motion_L1");
		this.p6Animator = (P6AnimationHandler)armMotionL1.GetComponent(typeof(P6AnimationHandler));
		this.audioPlayer = (AudioPlayer)mainCamera.GetComponent(typeof(AudioPlayer));
		this.triggered = false;
	}
	
	public void OnTriggerEnter(object playerCollider)
	{
		// The flag is stored as a boxed bool and read through ToBool; once it is set, later
		// entries do nothing.
		if (!RuntimeServices.ToBool(this.triggered))
		{
			this.audioPlayer.Play("Capcom27");
			// If Capcom27 is still sounding, AudioPlayer queues this cue to follow it.
			this.audioPlayer.Play("Capcom41");
			this.p6Animator.Play(0);
			this.triggered = true;
		}
	}
	
	public void Main()
	{
	}
}
