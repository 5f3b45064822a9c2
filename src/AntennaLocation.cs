/*
 * Marks arrival at the antenna: the first trigger entry by any collider stops the sparkle emitter,
 * completes objective 1 in State5, and asks AudioPlayer5 for two clips. AudioPlayer5 delays the
 * second clip until the first ends.
 */
using System;
using UnityEngine;

[Serializable]
public class AntennaLocation : MonoBehaviour
{
	private State5 state;
	private Collider playerCollider;
	private AudioPlayer5 audioPlayer;
	private GameObject antenna_sparkles;
	
	private bool arrivedAtSite;
	
	public void Start()
	{
		GameObject mainCam = GameObject.Find("Main Camera");
		state = (State5) mainCam.GetComponent(typeof(State5));
		playerCollider = (Collider) mainCam.GetComponent(typeof(Collider));
		audioPlayer = (AudioPlayer5) mainCam.GetComponent(typeof(AudioPlayer5));
		antenna_sparkles = GameObject.Find("L6_antenna/Sparkles");
	}

	public void OnTriggerEnter (object playerCollider)
	{
		// Without this flag, each re-entry would replay both clips.
		if (!arrivedAtSite)
		{
			arrivedAtSite = true;
			antenna_sparkles.particleEmitter.emit = false;
			state.SetObjective1Complete();
			audioPlayer.Play("Capcom113");	
			audioPlayer.Play("Capcom111");	
		}
	}
}
