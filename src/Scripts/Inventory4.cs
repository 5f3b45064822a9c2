/*
 * Holds the player's tool list, which has one tool here, and draws that tool's reticle at screen
 * centre on each GUI pass. Each tool is a Hashtable keyed by name, icon, reticle and
 * inRangeReticle. The in-range flag, set by Interaction4, picks which reticle is shown.
 */
using UnityEngine;
using System.Collections;

public class Inventory4 : MonoBehaviour {
	
	private Hashtable[] toolset;
	private int index;
	private int length;
	
	private int iconW = 50;
	private int iconH = 50;
	private int retW = 24;
	private int retH = 24;
	private bool showGUI = true;
	private object guiSkin;
	
	private bool inRange = false;
	
	public Texture t1Icon;
	public Texture t1reticle;
	public Texture t1inRangeReticle;
	
	void Start(){
		var t1  = new Hashtable {
			{ "name", "" }, 
			{ "icon", t1Icon }, 
			{ "reticle", t1reticle }, 
			{ "inRangeReticle", t1inRangeReticle }};
		
		toolset = new Hashtable[] {t1};
			
		index = 0;
		length = toolset.Length;
		guiSkin = Resources.Load("StationSkin");
	}
	
	public object GetActiveToolName(){
		return toolset[index]["name"];
	}
	
	public object GetActiveToolIcon(){
		return toolset[index]["icon"];
	}
	
	public object GetActiveToolReticle(){
		if (inRange)
			return toolset[index]["inRangeReticle"];
		else return toolset[index]["reticle"];
	}
	
	public object GetActiveToolIndex(){
		return index;
	}
	
	public void NextTool(){
		// Wraps back to 0 past the last tool, so with one tool the index stays 0.
		index = (index+1) % length;
	}
	
	void Update ( ){
		
	}
	
	void OnGUI(){
		
		if (showGUI) {
			GUI.skin = (GUISkin)guiSkin;
			// The 24-pixel reticle is centred on screen, then moved 3 pixels to the right.
			GUI.Label(new Rect (Screen.width/2 - retW/2+3, Screen.height/2 - retH/2, retW, retH), (Texture)GetActiveToolReticle());
		}
	}
	
	public void ToggleDisplay(){
		showGUI = !showGUI;
	}
	
	public void SetInRange(bool b){
		inRange = b;
	}
}
