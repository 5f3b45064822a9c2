/*
 * Releasing V toggles the GlowEffect component on this object on or off.
 */
using System;
using UnityEngine;

[Serializable]
public class Visor : MonoBehaviour
{
	public void Update() {
		if (Input.GetKeyUp("v")) {
			GlowEffect ge = (GlowEffect)gameObject.GetComponent(typeof(GlowEffect));
			ge.enabled = !ge.enabled;
		}
	}
}
