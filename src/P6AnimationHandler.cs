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
		mainCamera = (GameObject) GameObject.Find("Main Camera");
		state = (State1) mainCamera.GetComponent(typeof(State1));
	}

	public bool Play(object n)
	{
		object obj = n;
		if (RuntimeServices.EqualityOperator(obj, 0))
		{
			((Component) this).animation.CrossFadeQueued("Move");
		}
		else if (RuntimeServices.EqualityOperator(obj, 1))
		{
			((Component) this).animation.CrossFadeQueued("Move_hold_1");
		}
		else if (RuntimeServices.EqualityOperator(obj, 2))
		{
			((Component) this).animation.CrossFadeQueued("Move_hold_2");
		}
		else if (RuntimeServices.EqualityOperator(obj, 3))
		{
			((Component) this).animation.CrossFadeQueued("Move_mount");
		}
		else if (RuntimeServices.EqualityOperator(obj, 4))
		{
			((Component) this).animation.CrossFadeQueued("Move_retract");
		}
		return true;
	}

	public bool IsPlaying()
	{
		return ((Component) this).animation.isPlaying;
	}

	public float Length()
	{
		return ((Component) this).animation.clip.length;
	}

	public void Update()
	{
	}

	public void Main()
	{
	}
}
