/*
 * Tracks one measurement arrow. The first Measure call hides the arrow, flips its sparkle effect
 * and adds to the shared measurement count in State1; repeat calls do nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DimensionArrowState : MonoBehaviour
{
	private State1 state;
	private bool hasBeenMeasured;
	
	public DimensionArrowState()
	{
		this.hasBeenMeasured = false;
	}
	
	public void Start()
	{
		this.state = (State1)GameObject.Find("Main Camera").GetComponent(typeof(State1));
	}
	
	public void Measure()
	{
		if (!(this.hasBeenMeasured))
		{
			this.hasBeenMeasured = true;
			this.SetVisible(false);
			this.ToggleSparkles();
			this.state.AugmentNumMeasurementsTaken();
		}
	}
	
	public bool GetHasBeenMeasured()
	{
		return this.hasBeenMeasured;
	}
	
	public void SetVisible(object val)
	{
		this.gameObject.renderer.enabled = RuntimeServices.UnboxBoolean(val);
	}
	
	public void ToggleSparkles()
	{
		// GetComponentsInChildren also searches this object, and only the first emitter found is
		// changed; the dynamic slice and property calls invert its emit flag.
		object sparkleArray = this.GetComponentsInChildren(typeof(ParticleEmitter));
		RuntimeServices.SetProperty(RuntimeServices.GetSlice(sparkleArray, string.Empty, new object[] { 0 }), "emit", !RuntimeServices.ToBool(RuntimeServices.GetProperty(RuntimeServices.GetSlice(sparkleArray, string.Empty, new object[] { 0 }), "emit")));
	}
	
	public void Main()
	{
	}
}
