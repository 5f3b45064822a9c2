/*
 * Drains oxygen for as long as the player stays inside this trigger volume, and plays a spoken
 * warning on each entry.
 */
using UnityEngine;

public class DangerZone : MonoBehaviour {
	
	private GameObject mainCamera;
	private Collider playerCollider;
	private AudioPlayer4 audioPlayer;
	private OxygenSupply oxygen;
	private bool touched = false;
	
	void Start(){
		mainCamera = GameObject.Find("Main Camera");
		playerCollider = (Collider)mainCamera.GetComponent(typeof(Collider));
		audioPlayer = (AudioPlayer4)mainCamera.GetComponent(typeof(AudioPlayer4));
		oxygen = (OxygenSupply)mainCamera.GetComponent("OxygenSupply");
	}
	
	public void OnTriggerEnter(object playerCollider){
		WarnPlayer();
	}
	
	public void OnTriggerStay(object playerCollider){
		// Damage player
		DamagePlayer();
	}
	
	/// <summary>
	/// The first touch plays Capcom73. Later entries play Capcom74 only when the camera's audio
	/// source is silent, so that warning is skipped rather than queued behind other speech.
	/// </summary>
	public void WarnPlayer(){
		// Play audio warning
		if (!touched)
			audioPlayer.Play("Capcom73");
		else if (!mainCamera.audio.isPlaying)
			audioPlayer.Play("Capcom74");
		touched = true;
	}
	
	public void DamagePlayer(){
		oxygen.Damage();
	}
}
