/*
 * Lets the player flip the five switches on a switch box by looking at them and pressing a key,
 * and completes the second objective once the box reports solved. Update casts a ray along the
 * object's forward axis. A throttled cast feeds the in-range reticle in Inventory5, and a cast on
 * key press or click passes the hit object to the HandleInteraction coroutine. That coroutine
 * matches the object's name to a switch number on Switches.
 */
using UnityEngine;
using System.Collections;

public class Interaction5 : MonoBehaviour {
	
	public LayerMask layerMask = 0;
	public float reach = 5;
	public string switchbox = "switch_box1_w_ant1b";
	
	/// <summary>
	/// Collider names are matched exactly against the hit object's name, and each maps to switch
	/// number 1 to 5.
	/// </summary>
	private string SW1 = "SW1Collider", SW2 = "SW2Collider", SW3 = "SW3Collider", SW4 = "SW4Collider", SW5 = "SW5Collider";
	
	private GameObject mainCamera;
	private State5 state;
	private Inventory5 inventory;
	private AudioPlayer5 audioPlayer;
	private Switches switches;
	
	private GameObject obj;
	private bool solved = false;
	
	private float elapsedTime;
	
	public void Start()
	{
        mainCamera = GameObject.Find("Main Camera");
        state = (State5)mainCamera.GetComponent(typeof(State5));
        inventory = (Inventory5)mainCamera.GetComponent(typeof(Inventory5));
        audioPlayer = (AudioPlayer5)mainCamera.GetComponent(typeof(AudioPlayer5));
        switches = (Switches)GameObject.Find(switchbox).GetComponent(typeof(Switches));
	}
	
	public void Update()
	{
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
        RaycastHit hit = new RaycastHit();
        
        // The in-range check runs at most about ten times a second rather than every frame;
        // elapsedTime accumulates frame time and resets once it passes 0.1 s.
        if(elapsedTime > 0.1f){
        	elapsedTime = 0;
        	if(Physics.Raycast(transform.position, fwd, out hit, reach, layerMask))
				inventory.SetInRange(true);
			else
				inventory.SetInRange(false);
        }
        elapsedTime += Time.deltaTime;
        
		if(Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetMouseButtonUp(0))
		{
			if(Physics.Raycast(transform.position, fwd, out hit, reach, layerMask))
			{
				obj = hit.transform.gameObject;
				StartCoroutine(HandleInteraction(obj));
			}
		}
	}
	
	public IEnumerator HandleInteraction(object obj)
	{
		if(!solved)
		{
			string objName = ((GameObject)obj).name;
			if(objName == SW1)
				switches.ToggleSwitch(1);
			else if(objName == SW2)
				switches.ToggleSwitch(2);
			else if(objName == SW3)
				switches.ToggleSwitch(3);
			else if(objName == SW4)
				switches.ToggleSwitch(4);
			else if(objName == SW5)
				switches.ToggleSwitch(5);
			// Checked after every interaction hit, including objects whose name matches no switch.
			if(switches.Solved())
			{
				// Set before the one-second wait so that clicks during the wait cannot start a
				// second completion.
				solved = true;
				yield return new WaitForSeconds(1);
				state.SetObjective2Complete();
				audioPlayer.Play("Capcom116");
				audioPlayer.Play("Capcom117");
			}
		}
	}
}
