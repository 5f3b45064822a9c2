/*
 * When the Main Camera's own collider leaves this trigger, the script calls
 * SetPlayerHasLeftAirlock(true) by name on the state object from the camera's LevelInfo, and it
 * turns the Quest/Sparkles emitter back on.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AirlockExitTrigger7 : MonoBehaviour
{
	private LevelInfo info;

	private object audioPlayer;

	private object state;

	private Collider playerCollider;

	public AirlockExitTrigger7()
	{
	}

	public void Start()
	{
		GameObject gameObject = GameObject.Find("Main Camera");
		info = (LevelInfo)gameObject.GetComponent(typeof(LevelInfo));
		audioPlayer = info.GetAudioPlayer();
		state = info.GetStateObject();
		playerCollider = (Collider)gameObject.GetComponent(typeof(Collider));
	}

	public void OnTriggerExit(object collider)
	{
		// Only the very collider taken from the Main Camera at Start matches; any other collider
		// leaving does nothing.
		if (RuntimeServices.EqualityOperator(collider, playerCollider))
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(state, "SetPlayerHasLeftAirlock", new object[1] { true }, typeof(MonoBehaviour));
			GameObject.Find("Quest/Sparkles").particleEmitter.emit = true;
		}
	}

	public void Main()
	{
	}
}
