/*
 * Keeps a cycle of three tools and draws the active tool's name, icon and a centered reticle. Each
 * tool is a hashtable of name, icon, reticle and in-range reticle, built in Start from inspector
 * fields. Pressing T advances the index and enables only the Multimeter or Communicator component
 * whose name matches the new tool. Other scripts set inRange, which swaps the reticle, and
 * ToggleDisplay hides the drawing.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Multimeter))]
[RequireComponent(typeof(Communicator))]
public class Inventory5 : MonoBehaviour{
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
	
	public string t1Name = string.Empty;
	public Texture t1Icon;
	public Texture t1Reticle;
	public string t2Name = "Multimeter";
	public Texture t2Icon;
	public Texture t2Reticle;
	public string t3Name = "Communicator";
	public Texture t3Icon;
	public Texture t3Reticle;
	public Texture t1inRangeReticle;
	public Texture t2inRangeReticle;
	public Texture t3inRangeReticle;
	
	private Multimeter mm;
	private Communicator com;
	
	public void Start()
	{
		// instantiate toolset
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
		
		System.Collections.Hashtable t3 = new System.Collections.Hashtable();
		t3.Add("name", t3Name);
		t3.Add("icon", t3Icon);
		t3.Add("reticle", t3Reticle);
		t3.Add("inRangeReticle", t3inRangeReticle);
		
		// The getters index this array, so they depend on Start having run first.
		toolset = new System.Collections.Hashtable[]{t1, t2, t3};
		
		index = 0;
		length = toolset.Length;
		
		guiSkin = Resources.Load("StationSkin");
		
		mm = (Multimeter)gameObject.GetComponent(typeof(Multimeter));
		com = (Communicator)gameObject.GetComponent(typeof(Communicator));
	}
	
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
		// inRange is set from outside through SetInRange, for example by Interaction5's throttled
		// raycast.
		if(inRange)
			return toolset[index]["inRangeReticle"];
		else
			return toolset[index]["reticle"];
	}
	
	public object GetActiveToolIndex()
	{
		return index;
	}
	
	public void NextTool()
	{
		// Wraps back to the first tool: with three tools, index 2 becomes (2 + 1) % 3 = 0.
		index = (index + 1) % length;
	}
	
	public void Update()
	{
		if(Input.GetKeyUp("t"))
		{
			NextTool();
			// The comparison is by tool name, so t2Name and t3Name must stay "Multimeter" and
			// "Communicator" for these components to be enabled.
			if(object.Equals(GetActiveToolName(), "Multimeter"))
				mm.enabled = true;
			else
				mm.enabled = false;
			
			if(object.Equals(GetActiveToolName(), "Communicator"))
				com.enabled = true;
			else
				com.enabled = false;
		}
	}
	
	public void OnGUI()
	{
		if(showGUI)
		{
			GUI.skin = (GUISkin)guiSkin;
			GUI.Label(new Rect(16,64,100,25), (string)GetActiveToolName());
			GUI.Label(new Rect(16+2,90,iconW,iconH), (Texture)GetActiveToolIcon());
			// Centers the 24x24 reticle on the screen, shifted 3 pixels to the right.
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
