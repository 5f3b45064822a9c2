using UnityEngine;
using System.Collections;

[System.Serializable]
public class Experiment6 : MonoBehaviour {

	private AudioPlayer6 audioPlayer;						// Holds the AudioPlayer6 component on the Main Camera
	private OxygenSupply battery;							// Holds the OxygenSupply component on the Main Camera
	private State6 state;								// Holds the State6 component attached to Main Camera
	private GameObject sphere;								// Reference for the "sphere" we're commanding
	public GameObject obs1;					// First obstacle
	public GameObject obs2;					// Second obstacle
	public GameObject obs3;					// Third obstacle
	public GameObject obs4;					// Fourth obstacle
	
	private int NUM_OBS = 4;						// How many obstacles we have in the course - not counting starting position as an obstacle!
	private int cur_obs = 0;						// Keeps track of which needs to be played
	private GameObject[] obstacles = new GameObject[0];			// Stores references to the GameObject for the obstacles
	private Vector3 start_position = new Vector3(1.459963f, 2.366579f, 0.9305256f);
	
	// Set colors for obstacles
	private Color goal_color = Color.red;					// Goal color
	private Color norm_color = new Color(0.214f, 0.311f, 0.784f, 1f);		// Normal color = blue
	
	// Use this for initialization
	public IEnumerator Start () {
		
		// Grab access to state
		state = gameObject.GetComponent<State6>();
		
		// Battery
		battery = gameObject.GetComponent<OxygenSupply>();
		// Refill and freeze the oxygen so none is used up during the briefing. It is unfrozen once
		// control is handed over.
		battery.RestoreO2(1);
		battery.Freeze(true);
		battery.ResetTimer();

		// Move sphere to correct location
		sphere = GameObject.Find("Sphere1");
		sphere.transform.position = start_position;
		
		// Setup the obstacles
		obstacles = new GameObject[] {null, obs1, obs2, obs3, obs4};
		// Starts at 1 to skip the null slot.
		for (int i=1; i<obstacles.Length; i++) 
			obstacles[i].GetComponentInChildren<LoopTrigger>().MakeActive(true);

		// Grab the AudioPlayer on Main Camera
		audioPlayer = gameObject.GetComponent<AudioPlayer6>();
		
		// Explain the issue of formation flying
		audioPlayer.Play("Capcom445");
		audioPlayer.Play("Capcom446");
		audioPlayer.Play("Capcom447");
		audioPlayer.Play("Capcom141");
		// Waits for the length of the clip on this object's AudioSource before the next
		// instruction.
		yield return new WaitForSeconds(audio.clip.length);

		audioPlayer.Play("Capcom142");					// Try to move through the obstacle course
		yield return new WaitForSeconds(audio.clip.length);

		// Let them control their sphere and start the obstacle course
		battery.Freeze(false);
		// The first call skips the recolouring, since cur_obs is 0, then raises it to 1 and turns
		// obs1 red.
		StartCoroutine(SetNextObstacle());
		gameObject.GetComponent<Followers>().enabled = true;
	}
	
	
	// Set the parameter to next obstacle
	public IEnumerator SetNextObstacle () {

		// Change the obstacle's color
		if (cur_obs >= 1 && cur_obs <= NUM_OBS) {
			Color c = norm_color;
			// The obstacle just passed goes back to blue and stops emitting particles.
			obstacles[cur_obs].renderer.material.color = c;					// Change diffuse color
			obstacles[cur_obs].GetComponentInChildren<ParticleEmitter>().emit = false;
		}
		
		// Modify "cur_obs"
		if (cur_obs >= NUM_OBS) {
			// Reached only after the last obstacle is cleared. cur_obs stays at NUM_OBS, so a
			// later call ends up here again.
			state.SetObjective2Complete();

			// Wait a moment before the closing message
			yield return new WaitForSeconds(3);
			audioPlayer.Play("Capcom143");					// "Well done, Astronaut. Well done."
			yield return new WaitForSeconds(audio.clip.length + 0.5f);

			// Load up the debriefing screen.
			state.LoadDebriefingScreen();
		}
		else {
			// Advance to the next obstacle, which becomes the red, emitting goal.
			cur_obs = cur_obs + 1;
		
			// Change new obstacle's color
			Color c = goal_color;
			obstacles[cur_obs].renderer.material.color = c;					// Change diffuse color
			obstacles[cur_obs].GetComponentInChildren<ParticleEmitter>().emit = true;
		}
	}


	// Update obstacle number as they hit it.
	public bool IsGoal (object loop) {
		// Only the currently red obstacle counts; obstacles already passed no longer match.
		return(Equals(loop, obstacles[cur_obs]));
	}

}
