/*
 * When the Main Camera's own collider enters this trigger, the script calls
 * PlayerHasEnteredAirlock by name on the state object that the camera's LevelInfo gave at Start,
 * and it stops the Quest/Sparkles emitter.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AirlockEntryTrigger7 : MonoBehaviour
{
	private LevelInfo info;

	private object state;

	private Collider playerCollider;

	public AirlockEntryTrigger7()
	{
	}

	public void Start()
	{
		GameObject gameObject = GameObject.Find("Main Camera");
		info = (LevelInfo)gameObject.GetComponent(typeof(LevelInfo));
		state = info.GetStateObject();
		playerCollider = (Collider)gameObject.GetComponent(typeof(Collider));
	}

	public void OnTriggerEnter(object collider)
	{
		if (RuntimeServices.EqualityOperator(collider, playerCollider))
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(state, "PlayerHasEnteredAirlock", new object[0], typeof(MonoBehaviour));
			GameObject.Find("Quest/Sparkles").particleEmitter.emit = false;
		}
	}

	public void Main()
	{
	}
}
