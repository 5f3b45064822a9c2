// Stand-in for Unity's immediate-mode GUI (UnityEngine): GUI, GUILayout, GUIUtility, Event, GUISkin, GUIStyle.
// OnGUI runs once for each input event and once for Repaint; the Repaint pass records each control drawn,
// with its text and screen rect, into GUI.Drawn, which the host prints and clicks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12 }

	public sealed class Event
	{
		public EventType type;
		public KeyCode keyCode;
		public char character;
		public Vector2 mousePosition;
		public static Event current { get; internal set; }
		public void Use() { type = EventType.Used; }
	}

	public class GUISkin : Object { }

	public class GUIStyle
	{
		public string name;
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	// A control drawn in the last Repaint: its kind, its text and where it stands on the screen.
	public sealed class DrawnControl
	{
		public string kind, text;
		public Rect rect;
		public Color color;
		public bool dim { get { return color.r < 1 && color.r == color.g && color.g == color.b; } }
		public override string ToString() { return kind + " \"" + text.Replace("\n", "\\n").Replace("\t", " ") + "\"" + (dim ? " (dim)" : ""); }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white, backgroundColor = Color.white;
		public static Matrix4x4 matrix;
		public static List<DrawnControl> Drawn { get; internal set; } = new List<DrawnControl>();
		private static List<DrawnControl> drawing = new List<DrawnControl>();
		private static readonly Stack<Vector2> offsets = new Stack<Vector2>();
		private static Vector2 offset;
		private static string nextControlName, focused;

		internal static void RunFrame(List<Event> events)
		{
			events.Add(new Event { type = EventType.Repaint });
			foreach (Event e in events)
			{
				Event.current = e;
				drawing = new List<DrawnControl>();
				foreach (MonoBehaviour m in Engine.Behaviours())
				{
					if (!m.started) continue;
					skin = null;
					color = backgroundColor = Color.white;
					matrix = Matrix4x4.identity;
					offsets.Clear();
					offset = Vector2.zero;
					GUILayout.Reset();
					Engine.SendTo(m, "OnGUI");
					if (GUILayout.Open > 0) Engine.Print("[error] " + m.GetType().Name + ".OnGUI left " + GUILayout.Open + " layout group(s) open");
				}
				if (e.type == EventType.Repaint) Drawn = drawing;
			}
			Event.current = null;
		}

		private static Rect Screen(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }

		private static void Record(string kind, Rect r, object content)
		{
			if (Event.current == null || Event.current.type != EventType.Repaint) return;
			Texture t = content as Texture;
			string text = t != null ? "[" + t.name + "]" : Convert.ToString(content) ?? "";
			drawing.Add(new DrawnControl { kind = kind, text = text, rect = Screen(r), color = color });
		}

		private static bool Clicked(Rect r)
		{
			Event e = Event.current;
			if (e == null || e.type != EventType.MouseUp || !Screen(r).Contains(e.mousePosition)) return false;
			e.Use();
			return true;
		}

		public static void Label(Rect r, string text) { Record("Label", r, text); }
		/// <summary>
		/// The style is ignored here, while Unity draws the control with it.
		/// </summary>
		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text); }
		public static void Label(Rect r, Texture image) { Record("Label", r, image); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Record("Label", r, image); }
		public static void Box(Rect r, string text) { Record("Box", r, text); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text); }
		public static void Box(Rect r, Texture image) { Record("Box", r, image); }
		public static void DrawTexture(Rect r, Texture image) { Record("Texture", r, image); }

		/// <summary>
		/// Here a mouse-up inside the rect alone counts as a click; Unity's button also needs the
		/// press to have started on it.
		/// </summary>
		public static bool Button(Rect r, string text) { Record("Button", r, text); return Clicked(r); }
		public static bool Button(Rect r, string text, GUIStyle style) { Record("Button", r, text); return Clicked(r); }
		public static bool Button(Rect r, Texture image) { Record("Button", r, image); return Clicked(r); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { Record("Button", r, image); return Clicked(r); }

		public static bool Toggle(Rect r, bool value, string text)
		{
			Record("Toggle", r, (value ? "[X] " : "[ ] ") + text);
			return Clicked(r) ? !value : value;
		}

		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount, GUIStyle style)
		{
			int rows = (texts.Length + xCount - 1) / xCount;
			float w = r.width / xCount, h = r.height / Math.Max(rows, 1);
			for (int i = 0; i < texts.Length; i++)
			{
				Rect cell = new Rect(r.x + (i % xCount) * w, r.y + (i / xCount) * h, w, h);
				Record(i == selected ? "Selected" : "Choice", cell, texts[i]);
				if (Clicked(cell)) selected = i;
			}
			return selected;
		}

		public static void SetNextControlName(string name) { nextControlName = name; }
		public static void FocusControl(string name) { focused = name; }

		public static string TextField(Rect r, string text, int maxLength)
		{
			string name = nextControlName;
			nextControlName = null;
			Event e = Event.current;
			if (e.type == EventType.MouseUp && Screen(r).Contains(e.mousePosition)) { focused = name; e.Use(); }
			if (name != null && name == focused && e.type == EventType.KeyDown)
			{
				// Only Backspace and printable characters edit the text here; Unity's text field
				// also handles arrows, Delete and selection.
				if (e.keyCode == KeyCode.Backspace && text.Length > 0) { text = text.Substring(0, text.Length - 1); e.Use(); }
				else if (e.character >= ' ' && text.Length < maxLength) { text += e.character; e.Use(); }
			}
			Record("TextField", r, text);
			return text;
		}

		public static float HorizontalSlider(Rect r, float value, float left, float right)
		{
			Event e = Event.current;
			if (e.type == EventType.MouseUp && Screen(r).Contains(e.mousePosition))
			{
				value = left + (right - left) * (e.mousePosition.x - Screen(r).x) / r.width;
				e.Use();
			}
			Record("Slider", r, value.ToString("0.##"));
			return value;
		}

		/// <summary>
		/// This stub ignores input and returns the value unchanged, while Unity lets the user drag
		/// the scrollbar.
		/// </summary>
		public static float HorizontalScrollbar(Rect r, float value, float size, float left, float right)
		{
			Record("Bar", r, (right > left ? (size - left) / (right - left) * 100 : 0).ToString("0") + " %" + (color.g < color.r ? " (red)" : ""));
			return value;
		}

		public static void BeginGroup(Rect r) { offsets.Push(offset); offset = new Vector2(offset.x + r.x, offset.y + r.y); }
		public static void EndGroup() { offset = offsets.Count > 0 ? offsets.Pop() : Vector2.zero; }

		/// <summary>
		/// The scroll position always comes back unchanged and nothing is clipped here; in Unity
		/// the view clips its contents and its scrollbars move the position.
		/// </summary>
		public static Vector2 BeginScrollView(Rect r, Vector2 scroll, Rect view)
		{
			offsets.Push(offset);
			offset = new Vector2(offset.x + r.x - scroll.x, offset.y + r.y - scroll.y);
			return scroll;
		}
		public static void EndScrollView() { EndGroup(); }

		// GUILayout's automatic rects: controls stack down a column, or along a row.
		internal static Rect Layout(string text)
		{
			string[] lines = (text ?? "").Split('\n');
			return GUILayout.Next(lines.Max(l => l.Length) * 8 + 10, lines.Length * 20);
		}
	}

	public static class GUILayout
	{
		private static readonly Stack<bool> horizontal = new Stack<bool>();
		private static Vector2 cursor;
		private static float rowHeight;

		internal static Rect Next(float w, float h)
		{
			Rect r = new Rect(cursor.x, cursor.y, w, h);
			if (horizontal.Count > 0 && horizontal.Peek()) { cursor.x += w; rowHeight = Math.Max(rowHeight, h); }
			else cursor.y += h;
			return r;
		}
		internal static void Reset() { horizontal.Clear(); cursor = Vector2.zero; }
		internal static int Open { get { return horizontal.Count; } }

		public static void Label(string text, GUIStyle style) { GUI.Label(GUI.Layout(text), text); }
		public static bool Button(string text, GUIStyle style) { return GUI.Button(GUI.Layout(text), text); }
		public static void BeginVertical() { horizontal.Push(false); }
		public static void EndVertical() { if (horizontal.Count > 0) horizontal.Pop(); }
		public static void BeginHorizontal() { horizontal.Push(true); rowHeight = 0; }
		public static void EndHorizontal()
		{
			if (horizontal.Count > 0) horizontal.Pop();
			cursor = new Vector2(0, cursor.y + rowHeight);
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// This replaces GUI.matrix, while Unity multiplies the current matrix by the rotation.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot) { GUI.matrix = new Matrix4x4 { angle = angle, pivot = pivot }; }
	}
}
