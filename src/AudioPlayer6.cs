using UnityEngine;
using System.Collections;

/// <summary>
/// Names passed to Play must match an s-prefixed clip field and a c-prefixed caption field.
/// </summary>
[System.Serializable]
public class AudioPlayer6 : MonoBehaviour {

	// Mission objectives
	public AudioClip sCapcom125; public string cCapcom125="Astronaut, we're going to try some basic thruster movements to make sure the SPHERES are calibrated properly.";
	public AudioClip sCapcom126; public string cCapcom126="You now have remote control of the sphere you see on screen.";
	public AudioClip sCapcom127; public string cCapcom127="Try moving the sphere up. Press the E key now.";
	public AudioClip sCapcom128; public string cCapcom128="Good. That's just what we're looking for.";
	public AudioClip sCapcom129; public string cCapcom129="Now try moving down. Move down by pressing the Q key.";
	public AudioClip sCapcom130; public string cCapcom130="Downward thruster operation is nominal.";
	public AudioClip sCapcom131; public string cCapcom131="Now try moving left using the A key.";
	public AudioClip sCapcom132; public string cCapcom132="That looks good.";
	public AudioClip sCapcom133; public string cCapcom133="Try moving right by pressing the D key.";
	public AudioClip sCapcom134; public string cCapcom134="Hmmm. That doesn't seem quite right. Hold on a moment.";
	public AudioClip sCapcom135; public string cCapcom135="We've just patched the control software, Astronaut. Give that another shot. ";
	public AudioClip sCapcom136; public string cCapcom136="The W key should move the sphere forward. Try that now.";
	public AudioClip sCapcom137; public string cCapcom137="Forward thruster operation is nominal.";
	public AudioClip sCapcom138; public string cCapcom138="The S key will trigger the reverse thrusters. Try pressing S now.";
	public AudioClip sCapcom139; public string cCapcom139="The Z key will send a stop command. Try pressing Z to stop motion.";
	public AudioClip sCapcom140; public string cCapcom140="All tests are nominal. You're clear to begin the obstacle course.";
	public AudioClip sCapcom445; public string cCapcom445="The SPHERES experiment is designed to test a set of instructions for spacecraft performing autonomous rendezvous and docking maneuvers.";
	public AudioClip sCapcom446; public string cCapcom446="Three spheres will fly within the cabin of the Space Station, performing flight formations.";
	public AudioClip sCapcom447; public string cCapcom447="For this experiment, you'll control one of the spheres and the others should follow your lead.";
	public AudioClip sCapcom141; public string cCapcom141="OK, Astronaut. You have control of the sphere.";
	public AudioClip sCapcom142; public string cCapcom142="Try to guide it through the obstacles as quickly as you can.";
	public AudioClip sCapcom143; public string cCapcom143="Well done, Astronaut. Well done.";
	public AudioClip sCapcom20;  public string cCapcom20="That was a good effort. Take a break and we'll try again.";
	/// <summary>
	/// Same key as in the other players, but here the line warns about the battery.
	/// </summary>
	public AudioClip sCapcom21;  public string cCapcom21="Astronaut, the battery is almost dead.";
	
	public AudioClip sCapcom600; public string cCapcom600="Objective Complete";
	
	// Time the current clip started
	private float t;
	
	// Closed captions
	private bool ShowCaptions=false;									// True if the user selected to show closed captions at the start
	private string cMsg="";											// The next caption to be displayed.
	private bool cOn=false;											// True when the caption should be displayed
	
	// Variable to toggle graphics of this script
	private bool display = true;

	// Skin used for the captions
	private GUISkin guiSkin;

	// Use this for initialization
	public void Start () {

		// Captions
		guiSkin = (GUISkin)Resources.Load("StationSkin");

		// Make captions appear if the player wants them
		ShowCaptions = (bool)gameObject.GetComponent<User>().GetClosedCaptions();
	}

	
	// Play a particular audio clip, agument the time passed since onset of last clip being played.
	public void Play (string n) {
		
		// Only play the clip if no other clip is playing.
		if (!audio.isPlaying) {
			// An unknown name makes GetField return null, and GetValue then throws.
			AssignClip(n);											// Assign the right clip, and give cMsg the correct string
			t = Time.time;				// Reset the timer
			audio.Play();				// Play the clip

			// Only show captions for this clip if we've told it to or this is the "Capcom8" clip
			if (ShowCaptions || n=="Capcom8") {

				//Only show a caption if it exists!
				if ((cMsg != null) && (cMsg != "")) {
					Caption();
				}
			}
		}
		else {
			// Requests made during playback wait for the current clip instead of interrupting it.
			StartCoroutine(DelayPlay(n, Time.time-t));
		}
	}


	// Wait until the current playing clip is done before starting the new one
	public IEnumerator DelayPlay (string n, float dt) {
		// For example, a 3 s clip with 1 s played waits 2.5 s. Play re-queues the request if audio
		// is still busy.
		yield return new WaitForSeconds(audio.clip.length - dt + 0.5f);
		Play(n);
	}


	// Assign the appropriate clip and caption to audio.clip and
	// cMsg, looking them up by name.
	public void AssignClip(string n) {
		// GetField sees only public instance fields, so the clip and caption fields must stay
		// public.
		audio.clip = (AudioClip)GetType().GetField("s"+n).GetValue(this);
		cMsg = (string)GetType().GetField("c"+n).GetValue(this);
	}
	

	public void Caption () {
		cOn = true;
	}
	
	
	// Update the variable that determines if we can Play captions.
	public void SetShowCaptions(bool v) {
		// Takes effect from the next clip onward. A caption already showing is not affected.
		ShowCaptions = v;
	}
	
	
	// GUI Captions
	public void OnGUI () {
		
		// Only play if cOn is true and display is true
		
		if ((cOn)&&(display)) {

			// Set the right skin for the caption
			GUI.skin = guiSkin;

			// Adjust box size based on the length of the caption string
			int boxWidth = cMsg.Length*8;

			// Create the caption
			GUI.Box (new Rect (Screen.width/2 - boxWidth/2, 75, boxWidth, 50), "\n"+cMsg);
			
			// Turn caption off when it is done
			float now = Time.time;
			// Checked only while the caption is drawn. Hiding the display leaves cOn set.
			if ((now - t) > audio.clip.length) {
				cOn = false;
			}
		}
	}
	
	// Toggle graphics
	public void ToggleDisplay() {
		// Hiding does not clear an active caption, so it reappears if its clip is still running.
		display = !display;
	}
}
