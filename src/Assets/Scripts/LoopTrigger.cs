/*
 * Lets one obstacle loop advance the experiment's course when the player sphere leaves it, but
 * only while this trigger is switched on and the experiment reports the loop as its current goal.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LoopTrigger : MonoBehaviour
{
	public GameObject loop;

	private Experiment6 experiment;
	private Collider col;
	private GameObject sphere;
	private bool isActive = false;
	public void Start ()
	{
		sphere = GameObject.Find ("Sphere1");
		col = (Collider)sphere.GetComponent (typeof(Collider));
		experiment = (Experiment6)sphere.GetComponent (typeof(Experiment6));
	}
	
	public void OnTriggerExit(object c) {
		if (object.Equals(c, col) && isActive && experiment && experiment.IsGoal(loop)) {
			experiment.StartCoroutine(experiment.SetNextObstacle());
		}
	}
	
	public void MakeActive(object b) {
		isActive = Convert.ToBoolean(b);
	}
}
