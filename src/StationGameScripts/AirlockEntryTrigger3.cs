/*
 * When the player's collider enters this trigger, it tells State3 that the player is in the
 * airlock and stops the quest sparkle emitter. The state and the player collider are both read
 * from the "Main Camera" object.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AirlockEntryTrigger3 : MonoBehaviour
{
	private State3 state;

	private Collider playerCollider;

	public virtual void Start()
	{
		// This local hides the inherited gameObject, so both components come from the camera and
		// not from the trigger's own object.
		GameObject gameObject = GameObject.Find("Main Camera");
		state = (State3)gameObject.GetComponent(typeof(State3));
		playerCollider = (Collider)gameObject.GetComponent(typeof(Collider));
	}

	public virtual void OnTriggerEnter(object col)
	{
		// Only the player's collider counts. Any other collider entering the trigger is ignored.
		if (RuntimeServices.EqualityOperator(col, playerCollider))
		{
			state.PlayerHasEnteredAirlock();
			GameObject.Find("Quest/Sparkles").particleEmitter.emit = false;
		}
	}

	public virtual void Main()
	{
	}
}
