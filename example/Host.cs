// The host's commands: key, hold, type, click, look, goto, wait, show, quit (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Host
{
	/// <summary>
	/// Scenes.Build is installed as the scene builder ahead of Reset and LoadLevel. One Frame then
	/// runs, so the scene has had a frame before the first command is read.
	/// </summary>
	public void Start(string scene)
	{
		Engine.SceneBuilder = Scenes.Build;
		Engine.Reset();
		Engine.LoadLevel(scene);
		Engine.Frame();
	}

	// The player: Sphere1 in the SPHERES experiment, else the Main Camera.
	public static GameObject Player { get { return GameObject.Find("Sphere1") ?? GameObject.Find("Main Camera"); } }

	/// <summary>
	/// Returns false only for quit. An ArgumentException or FormatException, from the helpers or
	/// from float.Parse, is printed and the loop goes on; any other exception propagates.
	/// </summary>
	public bool Run(string line)
	{
		line = line.Trim();
		int space = line.IndexOf(' ');
		// The command is the text before the first space and the argument is all the rest, so
		// "hold w 1.5" gives "hold" and "w 1.5". A line with no space has an empty argument.
		string command = space < 0 ? line : line.Substring(0, space), arg = space < 0 ? "" : line.Substring(space + 1);
		try
		{
			switch (command)
			{
				case "": break;
				case "key": Key(arg); break;
				case "hold":
					// Empty entries are dropped, so extra spaces between the name and the seconds
					// still give two parts.
					string[] parts = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length != 2) throw new ArgumentException("usage: hold NAME SECONDS");
					// The invariant culture makes "1.5" parse as one and a half whatever the
					// machine's locale.
					Hold(parts[0], float.Parse(parts[1], CultureInfo.InvariantCulture));
					break;
				case "type": Type(arg); break;
				case "click": Click(arg); break;
				case "look": Look(arg); break;
				case "goto": Goto(arg); break;
				case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				case "quit": return false;
				default: Engine.Print("unknown command: " + line); break;
			}
			// The frame the player then sees.
			if (command != "show" && command != "wait" && command != "") Engine.Frame();
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException) { Engine.Print(e.Message); }
		return true;
	}

	/// <summary>
	/// The cast relies on these KeyCode values equalling the character codes. Any other key types
	/// '\0'.
	/// </summary>
	private static char CharOf(KeyCode key)
	{
		if (key >= KeyCode.A && key <= KeyCode.Z || key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9 || key == KeyCode.Space || key == KeyCode.Minus || key == KeyCode.Period) return (char)key;
		return '\0';
	}

	/// <summary>
	/// The press and the release fall in two separate frames, so the key is down for one whole
	/// frame.
	/// </summary>
	public void Key(string name)
	{
		KeyCode key = Input.KeyFromName(name);
		Input.Press(key, CharOf(key));
		Engine.Frame();
		Input.Release(key);
		Engine.Frame();
	}

	/// <summary>
	/// The key stays down while the engine runs for the given seconds; one more frame then follows
	/// the release.
	/// </summary>
	public void Hold(string name, float seconds)
	{
		KeyCode key = Input.KeyFromName(name);
		Input.Press(key, CharOf(key));
		Engine.Run(seconds);
		Input.Release(key);
		Engine.Frame();
	}

	public void Type(string text)
	{
		foreach (char c in text)
		{
			// The key is found from the lowercase character, but the character is passed with its
			// case, so 'A' presses the A key and types 'A'. Press and release share one frame.
			KeyCode key = Input.KeyFromName(char.ToLowerInvariant(c).ToString());
			Input.Press(key, c);
			Input.Release(key);
			Engine.Frame();
		}
	}

	// Clicks the control drawn with that text: a clickable one first, the exact text before a part of it.
	public void Click(string text)
	{
		string[] clickable = { "Button", "Toggle", "Choice", "Selected", "TextField", "Slider" };
		// There are three passes. The first looks for a clickable kind whose text equals the
		// argument or ends in "] " plus it, so "[X] Sound" matches "Sound". The second looks for a
		// clickable kind whose text contains the argument. The last looks for any drawn control
		// whose text contains it. Only controls from the last Repaint are searched.
		DrawnControl control = GUI.Drawn.Where(c => clickable.Contains(c.kind)).FirstOrDefault(c => c.text == text || c.text.EndsWith("] " + text))
			?? GUI.Drawn.Where(c => clickable.Contains(c.kind)).FirstOrDefault(c => c.text.Contains(text))
			?? GUI.Drawn.FirstOrDefault(c => c.text.Contains(text));
		if (control == null) throw new ArgumentException("nothing drawn says \"" + text + "\"");
		// The click lands at the rect's centre, so Rect(10, 50, 90, 25) is clicked at (55, 62.5).
		Input.Click(new Vector2(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2));
		Engine.Frame();
	}

	/// <summary>
	/// Throwing ArgumentException lets Run print the message instead of ending the loop.
	/// </summary>
	private static GameObject Target(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) throw new ArgumentException("no object named " + name);
		return target;
	}

	public void Look(string name)
	{
		GameObject target = Target(name);
		BoxCollider box = target.GetComponent<BoxCollider>();
		// The player aims at the box collider's centre turned into world space when there is one;
		// otherwise it aims at the object's position.
		Player.transform.LookAt(box != null ? target.transform.TransformPoint(box.center) : target.transform.position);
		Engine.Frame();
	}

	public void Goto(string name)
	{
		GameObject player = Player;
		player.transform.position = Target(name).transform.position;
		// Zeroing the velocity keeps a moving rigidbody from carrying the player away from the
		// target.
		if (player.rigidbody != null) player.rigidbody.velocity = Vector3.zero;
		Engine.Frame();
		Engine.Frame();
	}

	// What the last Repaint drew, the meshes in view, and what the player's view holds.
	public void Show()
	{
		GameObject player = Player;
		if (player != null)
		{
			QuestArrow arrow = player.GetComponentInChildren<QuestArrow>();
			GlowEffect glow = player.GetComponent<GlowEffect>();
			MotionBlur blur = player.GetComponent<MotionBlur>();
			Light lamp = player.GetComponentInChildren<Light>();
			Engine.Print("view from " + player.transform.position + " toward " + player.transform.forward +
				(arrow != null && arrow.transform.Find("arrow").renderer.enabled ? ", quest arrow" : "") +
				(glow != null && glow.enabled ? ", visor glow" : "") +
				(lamp != null && lamp.intensity > 0 ? ", headlamp on" : "") +
				(blur != null && blur.enabled ? ", blurred" : ""));
		}
		// Controls whose text is only underscores and spaces are dropped, such as the "_" labels
		// of the mission dialog.
		var drawn = GUI.Drawn.Where(c => c.text.Trim('_', ' ').Length > 0).Select(c => c.ToString()).ToList();
		for (int i = 0, n; i < drawn.Count; i += n)
		{
			// n counts the run of equal neighbours, so three identical labels print once with "
			// x3".
			for (n = 1; i + n < drawn.Count && drawn[i + n] == drawn[i]; n++) { }
			Engine.Print(drawn[i] + (n > 1 ? " x" + n : ""));
		}
		foreach (MeshFilter f in Engine.Find<MeshFilter>())
			Engine.Print(f.name + ": mesh of " + f.mesh.vertices.Length + " vertices in " + f.mesh.subMeshCount + " parts, turned " + f.transform.eulerAngles);
	}
}
