/*
 * On the OS X web player, gives the page's Unity element a tab index and focus, then disables this
 * component.
 */
using System;
using UnityEngine;

[Serializable]
public class focus : MonoBehaviour
{
	public void Start() {
		if (Application.platform == RuntimePlatform.OSXWebPlayer) {
			Application.ExternalEval("GetUnity().tabIndex='1'");
			Application.ExternalEval("GetUnity().focus()");
		}
		enabled = false;
	}
}
