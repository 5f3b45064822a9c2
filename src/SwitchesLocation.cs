using UnityEngine;

[System.Serializable]
public class SwitchesLocation : MonoBehaviour {
	
	private State5 state;							// A reference to the State class attached to Main Camera
	private Collider playerCollider;					// A reference to the collider component attached to the Main Camera
	private AudioPlayer5 audioPlayer;					// A reference to the AudioPlayer component attached to the Main Camera
	
	private bool arrivedAtSite;					// Whether or not the player arrived already.
	
	public void Start () {
		// This needs an object named "Main Camera" holding State5, a Collider and AudioPlayer5.
		GameObject mainCamera = GameObject.Find("Main Camera");
		state = mainCamera.GetComponent<State5>();
		playerCollider = mainCamera.GetComponent<Collider>();
		audioPlayer = mainCamera.GetComponent<AudioPlayer5>();
	}

	/// <summary>
	/// The parameter hides the field of the same name. Any collider entering fires this.
	/// </summary>
	public void OnTriggerEnter (Collider playerCollider) {
		if (!arrivedAtSite) {
			// Set before playing so the briefing clips play on the first entry only.
			arrivedAtSite = true;
			audioPlayer.Play("Capcom114");						// "The goal is to set the switches correctly as shown on the control panel."
			audioPlayer.Play("Capcom115");						// "These leftover switches will appear off."
			audioPlayer.Play("Capcom118");						// "Position is good. Fire thrusters for .... to align with Switch 1."
		}
	}

}
