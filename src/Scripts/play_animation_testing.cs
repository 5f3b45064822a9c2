/*
 * Releasing J plays the "open" animation clip, and releasing K plays "extend".
 */
using System;
using UnityEngine;

[Serializable]
public class play_animation_testing : MonoBehaviour
{
	public void Update() {
		if (Input.GetKeyUp("j"))	animation.Play("open");
		if (Input.GetKeyUp("k"))	animation.Play("extend");
	}
}
