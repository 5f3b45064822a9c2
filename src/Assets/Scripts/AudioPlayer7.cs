/*
 * Plays voice clips chosen by a key string and can show a caption for each. AssignClip uses
 * reflection to find the clip field named "s" plus the key and the caption field named "c" plus
 * the key. Play starts the clip, or if another clip is still playing it reschedules itself through
 * DelayPlay. OnGUI draws the caption box until the clip's length has passed since playback began.
 * Captions appear when the user's closed-caption setting is true, and the "Capcom8" prompt always
 * shows its caption.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class AudioPlayer7 : MonoBehaviour {

	/// <summary>
	/// Each clip and caption pair must share one suffix behind the "s" and "c" prefixes, since
	/// AssignClip finds them by name; renaming either breaks playback for that key.
	/// </summary>
	public AudioClip sCapcom19;
	public string cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";

	public AudioClip sCapcom8;
	public string cCapcom8 = "Press the ESC key for help.";

	public AudioClip sCapcom106;
	public string cCapcom106 = "Good. You made it back. Great job out there.";

	public AudioClip sCapcom600;
	public string cCapcom600 = "Objective Complete";

	public AudioClip sCapcom700;
	public string cCapcom700 = "Astronaut, feel free to take a look around the station.";

	public AudioClip sCapcom701;
	public string cCapcom701 = "You're not being timed, so you can take as long as you'd like.";

	public AudioClip sCapcom702;
	public string cCapcom702 = "And don't worry about your oxygen. You'll have as much as you need.";

	public AudioClip sCapcom703;
	public string cCapcom703 = "When you're done exploring, just head back to the airlock.";

	public AudioClip sCapcom704;
	public string cCapcom704 = "Try turning on the Module Information setting in the Escape Menu.";

	public AudioClip sCapcom705;
	public string cCapcom705 = "As you fly around the ISS, you should see the name of each module appear on your HUD.";
	
	public AudioClip sCapcom706;
	public string cCapcom706 = "If you're interested in learning a bit about a module, you can fly up to its nameplate for more information."; 

	/// <summary>
	/// Start time of the current clip, read by Play's requeue delay and by OnGUI's caption timeout.
	/// </summary>
	private float t = Time.time;
	private object ShowCaptions;
	private string cMsg = "";	
	private bool cOn = false;
	private bool display = true;
	private object guiSkin;
	
	public void Start(){
		guiSkin = Resources.Load("StationSkin");
		ShowCaptions = ((User)gameObject.GetComponent("User")).GetClosedCaptions();
	}
	
	public void Play(object n){		
		if(!audio.isPlaying){	
			AssignClip(n);
			t = Time.time;
			audio.Play();	
			// The "Capcom8" help prompt is captioned even when captions are switched off.
			if( (ShowCaptions != null && Convert.ToBoolean(ShowCaptions)) || object.Equals(n, "Capcom8") ){ 
				if(cMsg != null && cMsg != "") Caption();
			} 
		}
		else {
			// The wait is the clip's remaining time plus half a second; a 6 s clip started 2 s ago
			// gives 6 - 2 + 0.5 = 4.5 s. If another clip is playing by then, Play queues again.
			float dt = Time.time - t;		
			StartCoroutine(DelayPlay(n,dt));	
		}
	}
	
	public IEnumerator DelayPlay(object n, object dt){		
		yield return new WaitForSeconds(audio.clip.length - Convert.ToSingle(dt) + 0.5f);
        Play(n);
    }

	public void AssignClip(object n){
		// An unknown key makes GetField return null, so GetValue throws.
		audio.clip = (AudioClip)GetType().GetField("s" + n).GetValue(this);
		cMsg = (string)GetType().GetField("c" + n).GetValue(this);		
	}

	public void Caption(){
		cOn = true;
	}
	
	public void SetShowCaptions(object v){ ShowCaptions = v;} 

	public void OnGUI(){
		if(cOn && display){
			GUI.skin = (GUISkin)guiSkin;
			// About 8 px per character, capped at screen width minus 400, with 10 px of height
			// added per extra wrapped line. On a 1000 px screen, 170 characters give 1360 px, and
			// 1360 / 600 = 2, so height is 60 and width is 600.
			int length = cMsg.Length;
			int height = 50;
			int width = (length * 8);
			if( width > (Screen.width - 400) ){	
				height += 10 * (width / (Screen.width - 400) - 1);
				width = Screen.width - 400;
			}
			Rect pos = new Rect(Screen.width / 2 - width / 2 ,75,width,height);
			GUI.Box(pos, "\n" + cMsg); 
			float dt = Time.time - t;		
			if(dt > audio.clip.length)cOn = false;
		}
	}
	
	/// <summary>
	/// Hides the box without clearing cOn, so a caption that is still timing reappears when toggled
	/// back.
	/// </summary>
	public void ToggleDisplay() { display = !display; }
}
