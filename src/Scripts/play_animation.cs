/*
 * Releasing M plays this object's "insert" animation clip.
 */
using System;
using UnityEngine;

[Serializable]
public class play_animation : MonoBehaviour
{
	public void Update() {
		if (Input.GetKeyUp("m"))	animation.Play("insert");
	}
}
