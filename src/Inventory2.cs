/// <summary>
/// Keeps a list of tools and draws the active tool's crosshair at the screen centre, switching to a
/// second image while a target is in reach. Start builds the list as a single tool entry from the
/// three inspector textures, so the active index stays 0 even when "t" cycles tools. Interaction2
/// feeds SetInRange, OnGUI reads it through GetActiveToolReticle on each GUI pass, and
/// ToggleDisplay hides or shows the drawing.
/// </summary>
[System.Serializable]
public class Inventory2 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Array of hashes with name, icon, reticle and inRangeReticle keys; it is filled in Start, so
    /// the getters need Start to have run.
    /// </summary>
    private object toolset;
    private object index;
    private object length;
    private int iconW;
    private int iconH;
    private int retW;
    private int retH;
    private bool showGUI;
    private object guiSkin;
    private bool inRange;
    public UnityEngine.Texture t1Icon;
    public UnityEngine.Texture t1reticle;
    public UnityEngine.Texture t1inRangeReticle;
    
    public Inventory2()
    {
        this.iconW = 50;
        this.iconH = 50;
        this.retW = 24;
        this.retH = 24;
        this.showGUI = true;
        this.inRange = false;
    }
    
    public void Start()
    {
        Boo.Lang.Hash tool = new Boo.Lang.Hash();
        tool.Add("name", string.Empty);
        tool.Add("icon", this.t1Icon);
        tool.Add("reticle", this.t1reticle);
        tool.Add("inRangeReticle", this.t1inRangeReticle);
        this.toolset = new Boo.Lang.Hash[]{tool};
        this.index = 0;
        this.length = Boo.Lang.Runtime.RuntimeServices.GetProperty(this.toolset, "Length");
        // Skin loaded from Resources; OnGUI applies it to GUI.skin on each pass.
        this.guiSkin = UnityEngine.Resources.Load("StationSkin");
    }
    
    [Boo.Lang.DuckTyped()]
    public object GetActiveToolName()
    {
        // Reads the toolset field by name, indexes it with the active index and then takes the
        // entry's key.
        return Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "toolset", new object[]{this.index}), string.Empty, new object[]{"name"});
    }
    
    [Boo.Lang.DuckTyped()]
    public object GetActiveToolIcon()
    {
        return Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "toolset", new object[]{this.index}), string.Empty, new object[]{"icon"});
    }
    
    [Boo.Lang.DuckTyped()]
    public object GetActiveToolReticle()
    {
        if (this.inRange == true)
        {
            return Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "toolset", new object[]{this.index}), string.Empty, new object[]{"inRangeReticle"});
        }
        else
        {
            return Boo.Lang.Runtime.RuntimeServices.GetSlice(Boo.Lang.Runtime.RuntimeServices.GetSlice(this, "toolset", new object[]{this.index}), string.Empty, new object[]{"reticle"});
        }
    }
    
    public object GetActiveToolIndex()
    {
        return this.index;
    }
    
    public void NextTool()
    {
        // Wraps with the tool count: with 3 tools, index 2 moves to (2+1) % 3 = 0; with the single
        // tool built in Start it stays 0.
        this.index = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Modulus", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.index, 1), this.length);
    }
    
    public void Update()
    {
        if (UnityEngine.Input.GetKeyUp("t"))
        {
            this.NextTool();
        }
    }
    
    public void OnGUI()
    {
        if (this.showGUI == true)
        {
            UnityEngine.GUI.skin = (UnityEngine.GUISkin)Boo.Lang.Runtime.RuntimeServices.Coerce(this.guiSkin, typeof(UnityEngine.GUISkin));
            // Centres a retW by retH box and shifts it 3 pixels right; on a 1024 by 768 screen the
            // box sits at x 512-12+3 = 503, y 384-12 = 372.
            UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUI), "Label", new object[]{new UnityEngine.Rect(UnityEngine.Screen.width / 2 - this.retW / 2 + 3, UnityEngine.Screen.height / 2 - this.retH / 2, this.retW, this.retH), this.GetActiveToolReticle()}, typeof(UnityEngine.MonoBehaviour));
        }
    }
    
    public void ToggleDisplay()
    {
        this.showGUI = !this.showGUI;
    }
    
    public void SetInRange(bool b)
    {
        this.inRange = b;
    }
}
