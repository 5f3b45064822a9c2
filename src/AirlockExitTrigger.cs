/*
 * Plays a radio cue when the player leaves this trigger volume outside the briefing, and records
 * the exit in the shared State1 component found on the Main Camera.
 */
using System;

[Serializable]
public class AirlockExitTrigger : UnityEngine.MonoBehaviour
{
	private State1 state;
	private UnityEngine.Collider playerCollider;
	private AudioPlayer audioPlayer;
	
	public void Start()
	{
		UnityEngine.GameObject mainCamera = UnityEngine.GameObject.Find("Main Camera");
		this.state = (State1)mainCamera.GetComponent(typeof(State1));
		this.playerCollider = (UnityEngine.Collider)mainCamera.GetComponent(typeof(UnityEngine.Collider));
		this.audioPlayer = (AudioPlayer)mainCamera.GetComponent(typeof(AudioPlayer));
	}
	
	public void OnTriggerExit(object playerCollider)
	{
		if (!this.state.IsBriefingActive())
		{
			// The exit flag checked here limits the cue to the first exit.
			if (!this.state.GetPlayerHasLeftAirlock())
			{
				this.audioPlayer.Play("Capcom25");
			}
			this.state.SetPlayerHasLeftAirlock(true);
		}
	}
	
	public void Main()
	{
	}
}
