// Stand-in for Unity's Input (UnityEngine): key state per frame, the project's axes and buttons, and the
// key and mouse events the host queues for the GUI. KeyCode values are Unity's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps key state per frame: the host's Press and Release calls are queued and take effect
	/// when BeginFrame runs. GUI events are queued alongside them and handed over once per frame
	/// through TakeEvents.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45, Period = 46,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Equals = 61,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}

	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		private static readonly List<KeyValuePair<KeyCode, bool>> pending = new List<KeyValuePair<KeyCode, bool>>();
		private static List<Event> events = new List<Event>();
		private static bool mouseUp, mouseUpPending;

		// The project's input settings: each axis and button with its keys.
		private static readonly Dictionary<string, KeyCode[][]> axes = new Dictionary<string, KeyCode[][]>
		{
			{ "Horizontal", new[] { new[] { KeyCode.A, KeyCode.LeftArrow }, new[] { KeyCode.D, KeyCode.RightArrow } } },
			{ "Vertical", new[] { new[] { KeyCode.S, KeyCode.DownArrow }, new[] { KeyCode.W, KeyCode.UpArrow } } },
			{ "Headlamp", new[] { new KeyCode[0], new[] { KeyCode.H } } },
			{ "LaunchBrowser", new[] { new KeyCode[0], new[] { KeyCode.M } } },
		};

		public static KeyCode KeyFromName(string name)
		{
			switch (name)
			{
				case "return": case "enter": return KeyCode.Return;
				case "space": return KeyCode.Space;
				case "escape": case "esc": return KeyCode.Escape;
				case "backspace": return KeyCode.Backspace;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "-": case "minus": return KeyCode.Minus;
				case "+": case "plus": return KeyCode.Plus;
				case "=": case "equals": return KeyCode.Equals;
				case ".": return KeyCode.Period;
				case "[+]": return KeyCode.KeypadPlus;
				case "[-]": return KeyCode.KeypadMinus;
				case "[enter]": return KeyCode.KeypadEnter;
			}
			if (name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return KeyCode.A + (name[0] - 'a');
			if (name.Length == 1 && name[0] >= '0' && name[0] <= '9') return KeyCode.Alpha0 + (name[0] - '0');
			if (name.Length == 3 && name[0] == '[' && char.IsDigit(name[1])) return KeyCode.Keypad0 + (name[1] - '0');
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool GetKey(string name) { return held.Contains(KeyFromName(name)); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(string name) { return down.Contains(KeyFromName(name)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(string name) { return up.Contains(KeyFromName(name)); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only button 0 can report a release here, unlike Unity, which also tracks buttons 1 and
		/// 2.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		public static float GetAxis(string name)
		{
			// The host has no mouse motion: its look command turns the player.
			if (name == "Mouse X" || name == "Mouse Y") return 0;
			// The value jumps straight to -1, 0 or 1, unlike Unity, whose keyboard axes ramp
			// toward the target through their sensitivity and gravity settings.
			KeyCode[][] keys = Axis(name);
			return (keys[1].Any(held.Contains) ? 1f : 0f) - (keys[0].Any(held.Contains) ? 1f : 0f);
		}

		public static bool GetButtonUp(string name) { return Axis(name)[1].Any(up.Contains); }

		private static KeyCode[][] Axis(string name)
		{
			KeyCode[][] keys;
			if (!axes.TryGetValue(name, out keys)) throw new ArgumentException("Input Axis " + name + " is not setup.");
			return keys;
		}

		// The host's side: a key goes down or up at the next frame, with its GUI event.
		public static void Press(KeyCode key, char character = '\0')
		{
			pending.Add(new KeyValuePair<KeyCode, bool>(key, true));
			events.Add(new Event { type = EventType.KeyDown, keyCode = key, character = character });
		}

		public static void Release(KeyCode key)
		{
			pending.Add(new KeyValuePair<KeyCode, bool>(key, false));
			events.Add(new Event { type = EventType.KeyUp, keyCode = key });
		}

		public static void Click(Vector2 point)
		{
			mouseUpPending = true;
			events.Add(new Event { type = EventType.MouseUp, mousePosition = point });
		}

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); pending.Clear(); events.Clear();
			mouseUp = mouseUpPending = false;
		}

		internal static void BeginFrame()
		{
			down.Clear();
			up.Clear();
			mouseUp = mouseUpPending;
			mouseUpPending = false;
			foreach (var p in pending)
			{
				if (p.Value) { held.Add(p.Key); down.Add(p.Key); }
				else { held.Remove(p.Key); up.Add(p.Key); }
			}
			pending.Clear();
		}

		internal static List<Event> TakeEvents()
		{
			List<Event> e = events;
			events = new List<Event>();
			return e;
		}
	}
}
