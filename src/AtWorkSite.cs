/*
 * On the player's first entry into this trigger, it plays one of two cues: Capcom17 if State2
 * reports objective 2 complete, and Capcom16 if not. Start has to run first, because it finds the
 * camera's components.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AtWorkSite : MonoBehaviour
{
	private State2 state;

	private Collider playerCollider;

	private AudioPlayer2 audioPlayer;

	private Alert alert;

	private object arrivedAtSite;

	public AtWorkSite()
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
		// arrivedAtSite starts null, which ToBool reads as false, so setting it true keeps later
		// entries silent.
		if (!RuntimeServices.ToBool(arrivedAtSite))
		{
			arrivedAtSite = true;
			if (state.GetObjective2Complete())
			{
				audioPlayer.Play("Capcom17");
			}
			else
			{
				audioPlayer.Play("Capcom16");
			}
		}
	}

	public void Main()
	{
	}
}
