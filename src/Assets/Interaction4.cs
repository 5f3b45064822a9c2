/*
 * Lets the player work on the array by looking at it: a forward raycast from this transform,
 * limited by reach and layerMask, picks the target. Every 0.1 seconds the same ray sets the
 * inventory's in-range flag, which swaps the reticle. Pressing return or space, or releasing the
 * left mouse button, sends the hit object to HandleInteraction, which maps collider names to
 * ArrayState steps and speaks a line when a step succeeds.
 */
using UnityEngine;
using System.Collections;

public class Interaction4 : MonoBehaviour {
	
	public LayerMask layerMask;
	public float reach = 5;
	
	private string L_CUFF = "CuffLeftCollider";
	private string R_CUFF = "CuffRightCollider";
	private string L_LINE = "RopeLeftCollider";
	private string R_LINE = "RopeRightCollider";
	
	private GameObject mainCamera;
	private State4 state;
	private Inventory4 inventory;
	private AudioPlayer4 audioPlayer;
	private ArrayState panelState;
	
	private float elapsedTime;
	
	void Start(){
		mainCamera = GameObject.Find("Main Camera");
		state = (State4)mainCamera.GetComponent(typeof(State4));
		inventory = (Inventory4)mainCamera.GetComponent(typeof(Inventory4));
		audioPlayer = (AudioPlayer4)mainCamera.GetComponent(typeof(AudioPlayer4));
		panelState = (ArrayState)GameObject.Find("Cut_solar_5b").GetComponent("ArrayState");
	}
	
	void Update(){
		
		var fwd = transform.TransformDirection(Vector3.forward);
		RaycastHit hit;
		
		// Update inventory
		if (elapsedTime > 0.1f) {
			elapsedTime = 0; // reset time
			if( Physics.Raycast ( transform.position, fwd , out hit, reach, layerMask ) )
				inventory.SetInRange(true);
			else inventory.SetInRange(false);		 
		}
		elapsedTime += Time.deltaTime;
		
		if (Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetMouseButtonUp(0))
		if( Physics.Raycast ( transform.position, fwd , out hit, reach, layerMask ) ){
			GameObject obj = hit.transform.gameObject;
			
			// Update array state
			// Use this to control interaction availability
			StartCoroutine(HandleInteraction(obj));
		}
	}
	
	/// <summary>
	/// Clicks made out of order or on finished steps do nothing, because the ArrayState methods
	/// return false for them.
	/// </summary>
	public IEnumerator HandleInteraction(object obj){
		var name = ((GameObject)obj).name;
		if (name == L_CUFF){
			if (panelState.PlaceLeftCuff())
				audioPlayer.Play("Capcom67");
		} else if (name == R_CUFF){
			if (panelState.PlaceRightCuff())
				audioPlayer.Play("Capcom68");
		} else if (name == L_LINE){
			if (panelState.PullLeftLine())
				audioPlayer.Play("Capcom69");
		} else if (name == R_LINE){
			if (panelState.PullRightLine()){
				audioPlayer.Play("Capcom70");
				audioPlayer.Play("Capcom71");
				state.SetObjective2Complete();
				// After the last pull the objective is marked complete, and the debriefing loads
				// ten seconds later.
				yield return new WaitForSeconds(10.0f);
				state.LoadDebriefingScreen();
			}
		}
		yield return null;
	}
}
