/*
 * Reports to ModuleInfo, under this object's name, whether the player is near it and whether it
 * can be seen from afar. Trigger enter and exit with the player's collider track nearness, the
 * renderer's visibility callbacks gate both flags, and a ray cast about once a second sets the far
 * flag.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(MeshRenderer))]

public class VisibilityReporter : MonoBehaviour
{

	// Player's collider.
	public Collider playerCollider;

	// ModuleInfo instance.
	public ModuleInfo moduleInfo;

	// Main Camera.
	private GameObject mainCamera;

	// Is the player standing inside or near this object?
	private bool inside = false;
	/// <summary>
	/// Set by the renderer callbacks; every true report to ModuleInfo is made only while this
	/// holds.
	/// </summary>
	private bool visible = false;
	
	// Timer for long-distance visibility trigger
	private float elapsedTime = 0;
	
	// Ray distance for long-distance trigger
	public float VISIBILITY_RANGE = 32.0f;

	public void Start()
	{
		// Both missing references fall back to components on the object named "Main Camera".
		mainCamera = GameObject.Find("Main Camera");
		
		if (playerCollider == null)
			playerCollider = (Collider)mainCamera.GetComponent(typeof(Collider));
			
		if (moduleInfo == null)
			moduleInfo = (ModuleInfo)mainCamera.GetComponent(typeof(ModuleInfo));
	}

	public void OnTriggerEnter(object col)
	{
		if (Equals(col, playerCollider)) {
			inside = true;
			if (visible) {
				moduleInfo.SetNear(name, true);
				moduleInfo.SetFar(name, true);
			}
		}
	}
	
	public void LateUpdate() {
		// Runs about once a second while visible; the timer keeps counting while invisible, so the
		// first check can come on the first frame after becoming visible.
		if (elapsedTime > 1 && visible) {
			elapsedTime = 0;
		    // Cast a ray from the camera to the object.
		    var worldPos = transform.position;
		    var pointOnScreen = mainCamera.camera.WorldToScreenPoint(worldPos);
	        var ray = mainCamera.camera.ScreenPointToRay(pointOnScreen);
		    
		    RaycastHit hit;
		    
		    // The hit is matched by name; while the player is inside, a blocked ray leaves the far
		    // flag as it was.
		    if (Physics.Raycast(ray, out hit, VISIBILITY_RANGE) && hit.transform.name == name)
		    	moduleInfo.SetFar(name, true);
	    	else if (!inside)
		    	moduleInfo.SetFar(name, false);
		}
		elapsedTime += Time.deltaTime;
	}

	public void OnTriggerExit(object col)
	{
		if (Equals(col, playerCollider)) {
			inside = false;
			moduleInfo.SetNear(name, false);
		}		
	}

	public void OnBecameVisible()
	{
		visible = true;
		if (inside) {
			moduleInfo.SetNear(name, true);
			moduleInfo.SetFar(name, true);	
		}
	}

	public void OnBecameInvisible()
	{
		visible = false;
		moduleInfo.SetNear(name, false);
		moduleInfo.SetFar(name, false);
	}
	
	/// <summary>
	/// Only local flags are reset; ModuleInfo is not told.
	/// </summary>
	public void OnDisable() {
		// Just to be safe.
		visible = false;
		inside = false;
	}
}
