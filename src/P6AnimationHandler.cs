/*
 * Queues cross-faded animations on this object by numeric code: 0 to 4 map to Move, Move_hold_1,
 * Move_hold_2, Move_mount and Move_retract. Any other code queues nothing, and Play still returns
 * true. IsPlaying and Length read the same Animation component.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class P6AnimationHandler : MonoBehaviour
{
	private GameObject mainCamera;

	private State1 state;

	public P6AnimationHandler()
	{
	}

	public void Start()
	{
		mainCamera = GameObject.Find("Main Camera");
		state = (State1) mainCamera.GetComponent(typeof(State1));
	}

	public bool Play(object n)
	{
		if (RuntimeServices.EqualityOperator(n, 0))
		{
			animation.CrossFadeQueued("Move");
		}
		else if (RuntimeServices.EqualityOperator(n, 1))
		{
			animation.CrossFadeQueued("Move_hold_1");
		}
		else if (RuntimeServices.EqualityOperator(n, 2))
		{
			animation.CrossFadeQueued("Move_hold_2");
		}
		else if (RuntimeServices.EqualityOperator(n, 3))
		{
			animation.CrossFadeQueued("Move_mount");
		}
		else if (RuntimeServices.EqualityOperator(n, 4))
		{
			animation.CrossFadeQueued("Move_retract");
		}
		return true;
	}

	public bool IsPlaying()
	{
		return animation.isPlaying;
	}

	/// <summary>
	/// Reads the Animation's default clip, which may differ from the clip Play queued last.
	/// </summary>
	public float Length()
	{
		return animation.clip.length;
	}

	public void Update()
	{
	}

	public void Main()
	{
	}
}
