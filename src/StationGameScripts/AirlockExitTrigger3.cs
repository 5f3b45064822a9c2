/*
 * When the player's collider leaves this trigger, it flags State3 that the player has left the
 * airlock and turns the quest sparkle emitter back on. The state and the player collider are both
 * read from "Main Camera".
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AirlockExitTrigger3 : MonoBehaviour
{
	private State3 state;

	private Collider playerCollider;

	public virtual void Start()
	{
		// This local hides the inherited gameObject, so the lookups run on the camera object.
		GameObject gameObject = GameObject.Find("Main Camera");
		state = (State3)gameObject.GetComponent(typeof(State3));
		playerCollider = (Collider)gameObject.GetComponent(typeof(Collider));
	}

	public virtual void OnTriggerExit(object col)
	{
		// Exits by other colliders are ignored.
		if (RuntimeServices.EqualityOperator(col, playerCollider))
		{
			state.SetPlayerHasLeftAirlock(true);
			GameObject.Find("Quest/Sparkles").particleEmitter.emit = true;
		}
	}

	public virtual void Main()
	{
	}
}
