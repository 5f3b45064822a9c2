/*
 * Draws the HUD for the tool system. A centred reticle switches to its in-range texture when
 * Interaction3 reports a target, and collected tool icons are stacked with their names and counts.
 * Tools arrive through AddToHUD, called by ToolState.Collect, and are drawn on each OnGUI pass
 * while showGUI is on.
 */
using System.Collections;
using UnityEngine;

public class Inventory3 : MonoBehaviour {
    private Boo.Lang.Hash[] toolset;
    private int index;
    private int length;
    private int iconW = 45;
    private int iconH = 45;
    private int retW = 24;
    private int retH = 24;
    private bool showGUI = true;
    private GUISkin guiSkin;
    private bool inRange = false;
    
    public Texture t1Icon;
    public Texture t1reticle;
    public Texture t1inRangeReticle;
    
    /// <summary>
    /// Maps a tool name to an array of its icon, its count and the slot it was first added in.
    /// </summary>
    private Hashtable collectedTools = new Boo.Lang.Hash();
    private int collectedToolsOrder = 0;
    
    public void Start() {
        Boo.Lang.Hash t1 = new Boo.Lang.Hash { { "name", "" }, { "icon", t1Icon }, { "reticle", t1reticle }, { "inRangeReticle", t1inRangeReticle } };
        toolset = new Boo.Lang.Hash[] { t1 };
        index = 0;
        length = toolset.Length;
        
        guiSkin = Resources.Load("StationSkin") as GUISkin;
    }
    public object GetActiveToolName() {
        return toolset[index]["name"];
    }
    public object GetActiveToolIcon() {
        return toolset[index]["icon"];
    }
    public object GetActiveToolReticle() {
        if (inRange) {
            return toolset[index]["inRangeReticle"];
        }
        else {
            return toolset[index]["reticle"];
        }
    }
    public int GetActiveToolIndex() {
        return index;
    }
    public void NextTool() {
        // Wraps to 0 after the last entry; with the single tool built in Start, the index stays 0.
        index = (index+1)%length;
    }
    
    public void AddToHUD(string toolName, Texture toolIcon) {
        if(collectedTools.ContainsKey(toolName)) {
            object[] entry = (object[])collectedTools[toolName];
            // A repeated name only raises the count and keeps its original slot.
            entry[1] = (int)entry[1] + 1;
        }
        else {
            collectedTools.Add(toolName, new object[] { toolIcon, 1, collectedToolsOrder });
            ++collectedToolsOrder;
        }
    }

    public void DisplayCollectedTools() {
        int yOffset;
        foreach(string t in collectedTools.Keys) {
            object[] entry = (object[])collectedTools[t];
            yOffset = (int)entry[2];
            // Placement comes from the stored slot, not from Hashtable key order, so icons stay
            // put. Each slot sits 50 px above the last: slot 2 draws at y 530 - 2*50 = 430.
            GUI.Label(new Rect(725, 530 - yOffset*(iconH+5), iconW, iconH), entry[0] as Texture);
            if ((int)entry[1] > 1)
            {
                GUI.color = new Color(1,1,0,1);
                GUI.Label(new Rect(760, 555 - yOffset*(iconH+5), iconW, iconH), "x" + entry[1] , "heading" );
                // White is restored so the following labels are not tinted yellow.
                GUI.color = new Color(1,1,1,1);
            }
            GUI.Label(new Rect(615, 545 - yOffset*(iconH + 5), 100, 25), t, "raLabel" );
        }
        // The backing box spans every slot: with 3 tools it starts at y 575 - 150 = 425 and is 155
        // px tall.
        if(collectedToolsOrder > 0) GUI.Box(new Rect(720, 575 - (iconH+5)*collectedToolsOrder, 60, (iconH+5)*collectedToolsOrder + 5), "");
    }
    
    public void Update() {
    }
    
    public void OnGUI() {
        if(showGUI) {
            GUI.skin = guiSkin;            
            GUI.Label(new Rect( (Screen.width/2)-(retW/2) + 3, (Screen.height/2)-(retH/2), retW, retH), GetActiveToolReticle() as Texture);
            DisplayCollectedTools();
        }
    }
    
    public void ToggleDisplay() {
        showGUI = !showGUI;
    }
    
    public void SetInRange(bool b) {
        inRange = b;
    }
}
