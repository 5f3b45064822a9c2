/*
 * Plays spoken mission lines one at a time on this object's audio source, with optional on-screen
 * captions. A line is named by a string such as "Capcom67", which selects the public clip field
 * sCapcom67 and the caption field cCapcom67 by reflection. A call made while a clip is playing is
 * retried once that clip should have ended, so lines called back to back play in turn instead of
 * cutting each other off. Captions are turned on or off from the User component at start, and each
 * one stays up until the clip's length has passed since it began.
 */
using UnityEngine;
using System.Collections;

public class AudioPlayer4 : MonoBehaviour {
	
	public AudioClip sCapcom19;
	public string cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";
	public AudioClip sCapcom20;
	public string cCapcom20 = "That was a good effort. Take a break and we'll try again.";
	public AudioClip sCapcom21;
	public string cCapcom21 = "Astronaut, you're running out of oxygen.";
	public AudioClip sCapcom8;
	public string cCapcom8 = "Press the ESC key for help.";		
	public AudioClip sCapcom42;
	public string cCapcom42 = "You're drifting, Astronaut! You need to get back to the work area.";
	public AudioClip sCapcom100;
	public string cCapcom100 = "Press Z to stabilize yourself, then use your minimap to find your way back.";
	public AudioClip sCapcom58;
	public string cCapcom58 = "Astronaut, it looks like the solar array took some damage as it unfurled.";
	public AudioClip sCapcom59;
	public string cCapcom59 = "Your mission is to repair the damage.";
	public AudioClip sCapcom60;
	public string cCapcom60 = "The Canadarm 2 will take you over to the worksite, so get going.";
	public AudioClip sCapcom61;
	public string cCapcom61 = "We'll explain the repair procedure on the way over.";
	public AudioClip sCapcom62;
	public string cCapcom62 = "You're going to use cufflinks and string to sew up the torn panel.";
	public AudioClip sCapcom63;
	public string cCapcom63 = "Once you've located the rip you'll have to put a cufflink on either side of it.";
	public AudioClip sCapcom64;
	public string cCapcom64 = "Then you'll have to pull each string so the sides come together.";
	public AudioClip sCapcom65;
	public string cCapcom65 = "Be careful not to touch the array. It's extremely fragile.";
	public AudioClip sCapcom66;
	public string cCapcom66 = "It looks like you found the rip. Good. Now carefully attach the first cufflink.";
	public AudioClip sCapcom67;
	public string cCapcom67 = "Good work. Now attach the second cufflink.";
	public AudioClip sCapcom68;
	public string cCapcom68 = "OK. Now close the rip by pulling on the string.";
	public AudioClip sCapcom69;
	public string cCapcom69 = "Good. Now pull the other string.";
	public AudioClip sCapcom70;
	public string cCapcom70 = "Great work, Astronaut. You've repaired the solar array.";
	public AudioClip sCapcom71;
	public string cCapcom71 = "We'll be back up to full power in no time.";
	public AudioClip sCapcom72;
	public string cCapcom72 = "Move slowly. You do not want to touch the solar array.";
	public AudioClip sCapcom73;
	public string cCapcom73 = "You hit the array! Be careful!";
	public AudioClip sCapcom74;
	public string cCapcom74 = "Stop touching the array! You're liable to be electrocuted!";
	public AudioClip sCapcom75;
	public string cCapcom75 = "We have you on the arm. Here we go.";
	public AudioClip sCapcom76;
	public string cCapcom76 = "OK, let's go over the repair. It should be pretty simple.";
	public AudioClip sCapcom77;
	public string cCapcom77 = "And it's conducting electricity. You'll probably lose some oxygen if you hit it.";
	public AudioClip sCapcom78;
	public string cCapcom78 = "OK, this is as far as we can take you on the arm. You're on your own. Find that tear and get to work.";
	public AudioClip sCapcom101;
	/// <summary>
	/// Empty captions are never shown, because Play only captions a message that is not empty.
	/// </summary>
	public string cCapcom101 = "";
	public AudioClip sCapcom83;
	public string cCapcom83 = "";
	public AudioClip sCapcom84;
	public string cCapcom84 = "";
	public AudioClip sCapcom85;
	public string cCapcom85 = "";
	public AudioClip sCapcom600;
	public string cCapcom600 = "Objective Complete";
	
	/// <summary>
	/// Time the current clip started, used both for the retry delay and for the caption timeout.
	/// </summary>
	private float t;
	private bool ShowCaptions = false;
	private string cMsg = "";
	private bool cOn = false;
	private bool display = true;
	
	private object guiSkin;
	
	void Start () {
		guiSkin = Resources.Load("StationSkin");
		ShowCaptions = (bool)((User)gameObject.GetComponent("User")).GetClosedCaptions();
	}
	
	public void Play ( object n ){
		
		if (!audio.isPlaying) {
			AssignClip(n);
			t = Time.time;
			audio.Play();
			
			// Exception for Capcom8
			if (ShowCaptions || object.Equals(n, "Capcom8"))
				if (cMsg != null && cMsg != "")
					Caption();
		} else { // interrupt
			// Passes how long the current clip has already played, so the retry waits only for the
			// rest of it.
			StartCoroutine(DelayPlay(n, Time.time - t));
		}
	}
	
	public IEnumerator DelayPlay( object n, object dt ){
		// Example: for a 4 s clip that started 1.5 s ago, the retry waits 4 - 1.5 + 0.5 = 3 s. If
		// the audio is still busy then, Play schedules another retry.
		yield return new WaitForSeconds( audio.clip.length - (float)dt + 0.5f ); // wait till done + buffer
		Play(n);
		yield return null;
	}

	public void AssignClip( object n ){
		// The name must match both fields exactly. GetField returns null for an unknown name, so
		// the GetValue call throws.
		audio.clip = (AudioClip)GetType().GetField("s"+n).GetValue(this);
		cMsg = (string)GetType().GetField("c"+n).GetValue(this);
	}
		
	public void Caption(){
		cOn = true; // turn GUI on
	}
	
	public void SetShowCaptions ( object v ){
		ShowCaptions = (bool)v;
	}
	
	
	void OnGUI(){
		
		if (cOn && display){
		
		GUI.skin = (GUISkin)guiSkin;
		
		// Allows about 8 pixels per character and centres the box on screen: a 40-character
		// caption gives a 320-pixel box that starts 160 pixels left of centre.
		int cW = cMsg.Length * 8;
		
		GUI.Box(new Rect (Screen.width/2 - cW/2,75,cW,50),"\n"+cMsg);
		
		float t1 = (Time.time - t);	
			if (t1 > audio.clip.length){
				cOn = false;
			}
		}
		
	}
	
	public void ToggleDisplay(){
		display = !display;
	}
}
