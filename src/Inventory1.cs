/*
 * Keeps two tools, each a Hashtable of name, icon, reticle and in-range reticle built at Start
 * from the inspector fields, plus an index to the active one. Releasing T advances the index.
 * OnGUI draws the active tool's name and icon at the top left and its reticle at the screen
 * centre. It picks the in-range reticle while the last SetInRange call passed true. ToggleDisplay
 * hides or shows all three.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Mission Truss's tools: the Pistol Grip Tool and the Measuring Tool, which Interaction
/// compares by name. T cycles them; the HUD shows the active tool and its reticle.
/// </summary>

public class Inventory1 : MonoBehaviour{
	private System.Collections.Hashtable[] toolset;
	private int
		index,
		length,
		iconW = 50,
		iconH = 50,
		retW = 24,
		retH = 24;
	private bool
		showGUI = true,
		inRange = false;
	
	private object guiSkin;
	
	public string t1Name = "Pistol Grip Tool";
	public Texture t1Icon;
	public Texture t1Reticle;
	public string t2Name = "Measuring Tool";
	public Texture t2Icon;
	public Texture t2Reticle;
	public Texture t1inRangeReticle;
	public Texture t2inRangeReticle;
	
	public void Start()
	{
		System.Collections.Hashtable t1 = new System.Collections.Hashtable();
		t1.Add("name", t1Name);
		t1.Add("icon", t1Icon);
		t1.Add("reticle", t1Reticle);
		t1.Add("inRangeReticle", t1inRangeReticle);
		
		System.Collections.Hashtable t2 = new System.Collections.Hashtable();
		t2.Add("name", t2Name);
		t2.Add("icon", t2Icon);
		t2.Add("reticle", t2Reticle);
		t2.Add("inRangeReticle", t2inRangeReticle);
		
		toolset = new System.Collections.Hashtable[]{t1, t2};
		
		index = 0;
		length = toolset.Length;
		
		guiSkin = Resources.Load("StationSkin");
	}
	
	/// <summary>
	/// Values come back as object; OnGUI casts them to string and Texture.
	/// </summary>
	public object GetActiveToolName()
	{
		return toolset[index]["name"];
	}
	
	public object GetActiveToolIcon()
	{
		return toolset[index]["icon"];
	}
	
	public object GetActiveToolReticle()
	{
		if(inRange)
			return toolset[index]["inRangeReticle"];
		else
			return toolset[index]["reticle"];
	}
	
	public void NextTool()
	{
		// With two tools the index runs 0, 1, 0, 1. Start must have run first, because it sets
		// length, and a length of zero would make the modulo throw.
		index = (index + 1) % length;
	}
	
	public void Update()
	{
		if(Input.GetKeyUp("t"))
			NextTool();
	}
	
	public void OnGUI()
	{
		if(showGUI)
		{
			GUI.skin = (GUISkin)guiSkin;
			GUI.Label(new Rect(16,64,150,25), (string)GetActiveToolName());
			GUI.Label(new Rect(16+2,90,iconW,iconH), (Texture)GetActiveToolIcon());
			GUI.Label(new Rect(Screen.width/2 - retW/2+3, Screen.height/2 - retH/2, retW, retH), (Texture)GetActiveToolReticle());
		}
	}
	
	public void ToggleDisplay()
	{
		showGUI = !showGUI;
	}
	
	public void SetInRange(bool b)
	{
		inRange = b;
	}
}
