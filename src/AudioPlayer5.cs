using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays Capcom lines by name, looked up through public s- and c-prefixed fields.
/// </summary>
[Serializable]
public class AudioPlayer5 : MonoBehaviour
{

	//BEGIN CAPCOM CLIPS:
	
	//"Astronaut, we've lost commuication with the ground."
	public AudioClip sCapcom107;
	public string cCapcom107 = "Astronaut, we've lost communication with the ground.";

	//"We need your to establish a new link by powering up an auxiliary antenna."
	public AudioClip sCapcom108;
	public string cCapcom108 = "We need you to establish a new link by powering up an auxiliary antenna.";

	//"Make your way to the Experimental module.  You'll find the antenna there."
	public AudioClip sCapcom109;
	public string cCapcom109 = "Make your way to the Japanese Experiment Module. You'll find the antenna there.";

	//"Once it's online, verify that the link is active using your handheld computer."
	public AudioClip sCapcom110;
	public string cCapcom110 = "Once it's online, verify that the link is active using your handheld computer.";

	//"You'll have to look around for the switches.  They should be near the base of the antenna"
	public AudioClip sCapcom111;
	public string cCapcom111 = "You'll have to look around for the switches. They should be near the base of the antenna.";

	//"It looks like you made it to the antenna. Good."
	public AudioClip sCapcom113;
	public string cCapcom113 = "It looks like you made it to the antenna. Good.";

	//"Your multimeter will show you the voltage going to the antenna."
	public AudioClip sCapcom114;
	public string cCapcom114 = "Your multimeter will show you the voltage going to the antenna.";

	//"Find the combination of swtiches that provides the correct voltage."
	public AudioClip sCapcom115;
	public string cCapcom115 = "Find the combination of switches that provides the correct voltage.";

	//"That's it! The antenna is online."
	public AudioClip sCapcom116;
	public string cCapcom116 = "That's it! The antenna is online.";

	//"Test the communication link by using your handheld computer to hail mission control."
	public AudioClip sCapcom117;
	public string cCapcom117 = "Test the communication link by using your handheld computer to hail Mission Control.";

	//"Don't leave it overpowered for too long, or you'll fry the circuits."
	public AudioClip sCapcom118;
	public string cCapcom118 = "Don't leave it overpowered for too long, or you'll fry the circuits.";

	//"This is mission control. Communications are back online. Congratulations, Astronaut."
	public AudioClip sCapcom122;
	public string cCapcom122 = "This is mission control. Communications are back online. Congratulations, Astronaut.";
	
	//"Press the ESC key for help."
	public AudioClip sCapcom8;
	public string cCapcom8 = "Press the ESC key for help.";

	//"That was a good effort. Take a break and we'll try again."
	public AudioClip sCapcom20;
	public string cCapcom20 = "That was a good effort. Take a break and we'll try again.";
	
	//"Astronaut, you're running out of oxygen."
	public AudioClip sCapcom21;
	public string cCapcom21 = "Astronaut, you're running out of oxygen.";

	public AudioClip sCapcom600;
	public string cCapcom600 = "Objective Complete";
	
	//END CAPCOM CLIPS

	private float t;
	/// <summary>
	/// Overwritten in Start from the User component.
	/// </summary>
	private bool ShowCaptions = false;
	private string cMsg = string.Empty;
	private bool cOn = false;
	private bool display = true;

	private object guiSkin;

	public void Start ()
	{
		guiSkin = Resources.Load("StationSkin");
		ShowCaptions = (bool) ((User) gameObject.GetComponent("User")).GetClosedCaptions();
	}

	public void Play(object n)
	{
		if (!audio.isPlaying) {
			AssignClip(n);
			t = Time.time;
			audio.Play();
			// Capcom8 is captioned regardless of the user setting.
			if (ShowCaptions || object.Equals(n, "Capcom8")) //for now, alway show welcome msg
				if (cMsg != null && cMsg != string.Empty) 
					Caption();
		} else
			StartCoroutine(DelayPlay(n, Time.time - t));
	}

	/// <summary>
	/// dt is the time already played of the clip being waited on.
	/// </summary>
	public IEnumerator DelayPlay ( object n, object dt)
	{
		//Allow about half a second to hear the end of the audio clip we cut off
		yield return new WaitForSeconds(audio.clip.length - (float)dt + 0.5f);
		// If another clip is playing by now, this defers again.
		Play(n);
	}

	//Assign clip to delay play buffer
	public void AssignClip(object n)
	{
		// A field that is not an AudioClip yields a null clip here, while a missing field still
		// throws from GetValue.
		audio.clip = GetType().GetField("s" + n).GetValue(this) as AudioClip;
		// Captions that are empty play audio with no box.
		cMsg = (string) GetType().GetField("c" + n).GetValue(this);
	}

	public void Caption()
	{
		cOn = true;		
	}
	
	public void SetShowCaptions(object v)
	{
		ShowCaptions = (bool) v;
	}

	public void OnGUI()
	{
		if (cOn && display) {
			GUI.skin = guiSkin as GUISkin;
			// 8 px per character. For example, 25 characters gives a 200 px box centred at 75 px
			// from the top.
			int size = cMsg.Length * 8;
			GUI.Box(new Rect((Screen.width / 2) - (size / 2), 75, size, 50),"\n"+cMsg);
			float dt = Time.time - t;
			// The caption clears after the clip length has passed.
			if (dt > audio.clip.length)
				cOn = false;
		}
	}
	
	public void ToggleDisplay ()
	{
		// Leaves cOn untouched, so an active caption returns when the display is shown again.
		display = !display;
	}
}
