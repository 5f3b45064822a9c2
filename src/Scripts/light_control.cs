/*
 * Each Headlamp button release toggles the light: intensity 0 becomes 0.5, any other value becomes
 * 0.
 */
using System;
using UnityEngine;

[Serializable]
public class light_control : MonoBehaviour
{
	public void Update() {
		if (Input.GetButtonUp("Headlamp"))
			if (light.intensity == 0.0f)
				light.intensity = 0.5f;
			else light.intensity = 0.0f;
	}
}
