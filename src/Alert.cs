/*
 * Shows a timed message box: Flash stores the text and start time and switches it on, then OnGUI
 * draws it centred each GUI pass until duration seconds pass or Escape is released.
 */
using UnityEngine;
[System.Serializable]
public class Alert : MonoBehaviour
{
	public int duration = 3;
	public Color alertColor = new Color(1,0,0,1);
	private object guiSkin;
	private string msg = string.Empty;
	private float t = 0;
	private bool on = false;
	public void Start()
	{
		guiSkin = Resources.Load("StationSkin");
	}

	public void OnGUI()
	{
		if(on)
		{
			GUI.skin = (GUISkin)Boo.Lang.Runtime.RuntimeServices.Coerce(guiSkin, typeof(GUISkin));
			GUI.color = alertColor;
			// Width allows 8 pixels per character, so a 20-character message gives a 160-pixel box
			// offset 80 left of centre.
			int w = msg.Length*8;
			GUI.Box(new Rect(Screen.width/2 - w/2,175,w,50),"\n"+msg);
			float passed = Time.time - t;
			if( passed > duration || Input.GetKeyUp("escape")) on = false;
		}
	}

	public void Flash(object m)
	{
		msg = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(m, typeof(string));
		t = Time.time;
		on = true;
	}

	public void Main()
	{
	}
}
