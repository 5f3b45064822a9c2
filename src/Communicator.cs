using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Communicator : MonoBehaviour
{
	public GameObject com_screen_top;
	public GameObject com_screen_bottom;
	public GameObject com_model;
	public GameObject arm_camera;

	//public variables for movies and audio
	public Material static_movie;
	public AudioClip static_audio;
	public Material congrats_movie;
	public AudioClip congrats_audio;
	public Material xmit_movie;
	public Material no_xmit_movie;
	
	//instance variables
	private object state;
	private AudioPlayer5 audio_player;

	private bool movie_playing = false;
	private bool congrats_queued = false;
	private bool congrats_playing = false;
	private float congrats_duration = 15f; // duration of the congratulatory movie + audio
	private float congrats_start = 0f;

	private bool done = false;
	private bool audio_played = false;

	public void Start ()
	{
		GameObject mainCam = this.gameObject;
		LevelInfo levelInfo = (LevelInfo) mainCam.GetComponent(typeof(LevelInfo));

		state = levelInfo.GetStateObject();
		audio_player = (AudioPlayer5) levelInfo.GetAudioPlayer();

		// QueueCongratsMovie can run before Start. If it has, keep its congrats setup instead of
		// loading the looping static feed.
		if (congrats_queued)
			QueueCongratsMovie();
		else
		{
			com_screen_top.audio.clip = static_audio;
			com_screen_top.audio.loop = true;
	
			com_screen_top.renderer.material = static_movie;
			((MovieTexture) com_screen_top.renderer.material.mainTexture).loop = true;
	
			com_screen_bottom.renderer.material = no_xmit_movie;		
			((MovieTexture) com_screen_bottom.renderer.material.mainTexture).loop = true;
		}

		StartCoroutine(PlayMovie());
	}

	public void Update ()
	{
		// congrats_duration holds the time still left. PauseMovie shrinks it and PlayMovie resets
		// congrats_start on resume, so pauses are not counted toward the 15 s.
		if (congrats_playing && 
		 Time.time - congrats_start > congrats_duration && !done)
		{
			//done!
			state.GetType().GetMethod("SetObjective3Complete").Invoke(state, null);
			((MonoBehaviour) state).StartCoroutine((IEnumerator) state.GetType().GetMethod("LoadDebriefingScreen").Invoke(state, null));
			// Keeps the objective and the debriefing load from firing again on later frames.
			done = true;
		}
	}

	public void OnEnable()
	{
		com_model.SetActiveRecursively(true);
		arm_camera.active = true;
		StartCoroutine(PlayMovie());
	}

	public void OnDisable()
	{
		PauseMovie();
		arm_camera.active = false;
		com_model.SetActiveRecursively(false);
	}

	public void QueueCongratsMovie ()
	{
		//setup top screen to play congrats video with it's audio
		com_screen_top.audio.clip = congrats_audio;
		com_screen_top.audio.loop = false;

		com_screen_top.renderer.material = congrats_movie;
		((MovieTexture) com_screen_top.renderer.material.mainTexture).loop = false;
		((MovieTexture) com_screen_top.renderer.material.mainTexture).Stop();

		//setup bottom screen as faux comm traffic indicator		
		com_screen_bottom.renderer.material = xmit_movie;		
		((MovieTexture) com_screen_bottom.renderer.material.mainTexture).loop = false;
		((MovieTexture) com_screen_bottom.renderer.material.mainTexture).Stop();
		
		// Start reads this flag, so a call made before Start still shows the congrats screens.
		congrats_queued = true;
		
		//in case we get to this statement because the initial (off-cam) instance
		//of this same object set the Communicator's state to showCongrats state
		//(white-titanium glow controller)
		if (movie_playing)
			StartCoroutine(PlayMovie());
	}

	public IEnumerator PlayMovie()
	{
		com_screen_top.audio.Play();
		((MovieTexture) com_screen_top.renderer.material.mainTexture).Play();
		((MovieTexture) com_screen_bottom.renderer.material.mainTexture).Play();
		movie_playing = true;

		//if there's a queued congrats, then play it before letting it loop
		if (congrats_queued && !congrats_playing)
		{
			//congrats clip plays first time through
			congrats_start = Time.time;
			congrats_playing = true;

			// The Capcom line starts 5 s into the clip. audio_played stops it repeating when a
			// pause and resume restart this coroutine.
			yield return new WaitForSeconds(5f);

			if (!audio_played)
			{
				audio_played = true;
				audio_player.Play("Capcom122");
			}
		}
	}

	public void PauseMovie()
	{
		if (((MovieTexture) com_screen_top.renderer.material.mainTexture).isPlaying)
		{
			((MovieTexture) com_screen_top.renderer.material.mainTexture).Pause();
			com_screen_top.audio.Pause();
		}
		if (((MovieTexture) com_screen_bottom.renderer.material.mainTexture).isPlaying)
			((MovieTexture) com_screen_bottom.renderer.material.mainTexture).Pause();
		movie_playing = false;
		
		//also update states for when the movie is resumed
		if (congrats_queued)
		{
			congrats_playing = false;
			// Example: a 15 s clip paused 6 s after it started leaves 9 s, timed from the next
			// PlayMovie.
			congrats_duration = congrats_duration - (Time.time - congrats_start);
		}
	}
}
