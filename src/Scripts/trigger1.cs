/*
 * Any collider entering this trigger plays the "place" animation; there is no check on what
 * entered.
 */
using System;
using UnityEngine;

[Serializable]
public class trigger1 : MonoBehaviour
{
	public void OnTriggerEnter(Collider other)
	{
		animation.Play("place");
	}
}
