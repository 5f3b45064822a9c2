/*
 * Plays a celebration: an announcement through the audio player taken from LevelInfo, a one-shot
 * clip, and a short-lived explosion in front of the main camera. Start must run first, because
 * both Congratulate overloads use the player and camera it caches.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExtremeCongrats : MonoBehaviour {

	public GameObject explosionPrefab;
	public AudioClip soundEffect;
	private dynamic audioPlayer;

	private GameObject explosion;
	private LevelInfo info;
	private Transform xform;

	public ExtremeCongrats() {
	}

	public void Start () {
		info = (LevelInfo)this.gameObject.GetComponent("LevelInfo");
		audioPlayer = info.GetAudioPlayer ();
		xform = GameObject.Find("Main Camera").transform;
	}

	public void Congratulate()
	{
		audioPlayer.Play("Capcom600");
		audio.PlayOneShot(soundEffect);
		StartCoroutine(Bang());
	}

	public void Congratulate(AudioClip audioEffect, string announcementName, bool showSparks){
		if (announcementName != null) {
			audioPlayer.Play(announcementName);
		}
		if (audioEffect != null) {
			audio.PlayOneShot (audioEffect);
		}
		if (showSparks) {
			StartCoroutine (Bang ());
		}
	}

	public IEnumerator Bang()
	{
		if(explosion == null)
		{
			explosion = (GameObject)Instantiate(explosionPrefab,xform.position + xform.forward*1.5f,xform.rotation);
			explosion.transform.parent = xform;
		}		
		// Keeps this instance so the wait destroys it; while it exists, a repeated Bang reuses it
		// rather than spawning another.
		GameObject shown = explosion;
		yield return new WaitForSeconds(3);
		
		Destroy(shown);
	}

	public void Main () {
	}
}
