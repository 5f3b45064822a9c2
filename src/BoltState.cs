/*
 * Tracks one bolt. The first InsertBolt plays the parent's insert animation, flips its sparkle
 * effect and adds to the shared bolt count in State1; later calls do nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BoltState : MonoBehaviour
{
	public GameObject parent;
	private State1 state;
	private bool boltHasBeenInserted;
	
	public BoltState()
	{
		this.boltHasBeenInserted = false;
	}
	
	public void Start()
	{
		this.state = (State1)GameObject.Find("Main Camera").GetComponent(typeof(State1));
	}
	
	public void InsertBolt()
	{
		if (!(this.boltHasBeenInserted))
		{
			this.parent.animation.Play("insert");
			this.boltHasBeenInserted = true;
			this.ToggleSparkles();
			this.state.AugmentNumBoltsInserted();
		}
	}
	
	public bool GetBoltHasBeenInserted()
	{
		return this.boltHasBeenInserted;
	}
	
	public void ToggleSparkles()
	{
		// The emitter is found by path, as a child named Sparkles under an object with the
		// parent's name.
		ParticleEmitter particles = GameObject.Find(RuntimeServices.op_Addition(parent.name, "/Sparkles")).particleEmitter;
		particles.emit = !particles.emit;
	}
	
	public void Main()
	{
	}
}
