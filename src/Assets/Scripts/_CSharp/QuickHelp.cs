/*
 * Draws a key help overlay, a title box above a body box, centred on a fixed viewport point of the
 * main camera. It draws only when both okToShow and visible are true. visible starts from the User
 * component's quick help setting, and the X key flips it. The screen position is computed once at
 * start.
 */
using UnityEngine;

[System.Serializable]
public class QuickHelp : MonoBehaviour {
    public int label_height = 38;
    public int help_height = 150;
    public int help_width = 245;
    public int pad = 8;

    private Camera cam;
    private float pos_x = 0.56f;
    private float pos_y = 0.40f;
    private Vector3 helpPos;
    private Vector3 screenPos;

    private string displayText = "Quick Help. Press ESC for details." + "\n"
    								+ "Press X to dismiss this help.";
    private string helpText = "  Q      E        Downward, Upward" + "\n\n" +
        "     W            Forward" + "\n" +
        "  A  S  D        Left, Backward, Right" + "\n\n" +
        "  Z                Emergency Stop Motion" + "\n\n" +
        "  Space          Use Active Tool" + "\n\n" +
        "  Move the mouse to look around.\n";
        
    private object guiBodyStyle;
    private object guiTitleStyle;
    
    // ensures that these popups to not appears until the
    // mission briefing has been acknowledged
    private bool okToShow = false;

    private bool visible = false;
    
    public void Start() {
        cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        
        guiBodyStyle = Resources.Load("InfoBodyStyle");
        guiTitleStyle = Resources.Load("InfoTitleStyle");

        helpPos = new Vector3(pos_x, pos_y, 0);
        screenPos = cam.ViewportToScreenPoint(helpPos);

        visible = ((User)gameObject.GetComponent("User")).GetQuickHelp();
    }
    
    public void OnGUI() {
        if (okToShow && visible) {
            GUI.skin = (GUISkin)guiTitleStyle;
        	// screenPos is in pixels with y counted up from the bottom, hence Screen.height minus
        	// screenPos.y for GUI rects, whose y runs down.
        	GUI.Box(new Rect(screenPos.x - help_width/2,
                        Screen.height - screenPos.y - label_height/2,
                        help_width,
                        label_height),
                    displayText);

            GUI.skin = (GUISkin)guiBodyStyle;
        	GUI.Box(new Rect(screenPos.x - help_width/2,
                        Screen.height - screenPos.y + label_height/2 + pad,
                        help_width,
                        help_height),
                    helpText);

            // Use() marks the event as used, so the show check below does not also react to this
            // same X release and reopen the help.
            if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.X) {
                Event.current.Use();
                gameObject.GetComponent<QuickHelp>().HideQuickHelp();
            }
        }

        // Only an unused X release gets here, which happens when the help is not drawn, so X can
        // set visible even before okToShow; the help then appears once okToShow is true.
        if (Event.current.type.Equals(EventType.KeyUp) && Event.current.keyCode == KeyCode.X) {
            Event.current.Use();
            gameObject.GetComponent<QuickHelp>().ShowQuickHelp();
        }
    }

    public void SetOkToShow (object b) {
        okToShow = (bool)b;
    }

    public void ShowQuickHelp() {
        visible = true;
    }

    public void HideQuickHelp() {
        visible = false;
    }
}
