/*
 * Gives hints at the work area and warns when the player leaves before the mission is done. The
 * first entry by any collider queues two clips and then resizes and moves this trigger to fixed
 * local values, so later exits are measured against that volume. Each exit before both State4
 * objectives are complete queues two more clips.
 */
using System;
using UnityEngine;

[Serializable]
public class WorkAreaTrigger : MonoBehaviour
{
	private Collider playerCollider;
	private AudioPlayer4 audioPlayer;	
	private State4 state;
	
	private bool played1 = false;

	public void Start()
	{
		GameObject mainCam = GameObject.Find("Main Camera");
		playerCollider = (Collider) mainCam.GetComponent(typeof(Collider));
		audioPlayer = (AudioPlayer4) mainCam.GetComponent(typeof(AudioPlayer4));
		state = (State4) mainCam.GetComponent(typeof(State4));
	}

	public void OnTriggerEnter(object playerCollider)
	{
		//Play Capcom audio hints about hailing/boosting
		if (!played1)
		{
			audioPlayer.Play("Capcom66");
			audioPlayer.Play("Capcom72");	

			Vector3 scale = transform.localScale;
			scale.x = 27f;
			scale.y = 18f;
			scale.z = 28f;
			transform.localScale = scale;
			Vector3 position = transform.localPosition;
			position.x = (129.7278f)*-1;
			position.y = 3.4f;
			position.z = 39.58435f;
			transform.localPosition = position;
			
			played1 = true;
		}
	}
	
	public void OnTriggerExit (object playerCollider)
	{
		if (!state.MissionIsComplete()) {
			audioPlayer.Play("Capcom42");
			audioPlayer.Play("Capcom100");			
		}
	}
}
