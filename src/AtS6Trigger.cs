/*
 * When the player's collider first enters this trigger, it marks objective 1 complete on State2,
 * queues two spoken cues and allows unstrapping. Every exit before the mission is complete plays a
 * drifting warning pair. Start must run first, because both handlers use components taken from the
 * "Main Camera" object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AtS6Trigger : MonoBehaviour
{
	private State2 state;

	private Collider playerCollider;

	private AudioPlayer2 audioPlayer;

	private Alert alert;

	private object arrivedAtS6;

	public AtS6Trigger()
	{
	}

	public void Start()
	{
		GameObject gameObject = GameObject.Find("Main Camera");
		state = (State2) gameObject.GetComponent(typeof(State2));
		playerCollider = (Collider) gameObject.GetComponent(typeof(Collider));
		alert = (Alert) gameObject.GetComponent(typeof(Alert));
		audioPlayer = (AudioPlayer2) gameObject.GetComponent(typeof(AudioPlayer2));
	}

	public void OnTriggerEnter(object col)
	{
		if (!RuntimeServices.EqualityOperator(col, playerCollider))
		{
			return;
		}
		// arrivedAtS6 starts null, which ToBool reads as false, so later entries skip this block.
		if (!RuntimeServices.ToBool(arrivedAtS6))
		{
			arrivedAtS6 = true;
			state.SetObjective1Complete();
			audioPlayer.Play("Capcom10");
			audioPlayer.Play("Capcom11");
			state.SetReadyToUnstrap(true);
		}
	}

	public void OnTriggerExit(object col)
	{
		if (!RuntimeServices.EqualityOperator(col, playerCollider))
		{
			return;
		}
		if (!state.MissionIsComplete())
		{
			audioPlayer.Play("Capcom42");
			audioPlayer.Play("Capcom100");
		}
	}

	public void Main()
	{
	}
}
