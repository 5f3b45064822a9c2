// Stand-in for Unity's Application, PlayerPrefs, Debug, Resources, Screen and QualitySettings (UnityEngine).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, LinuxPlayer }

	public static class Application
	{
		// A desktop player, not a web player: every level is there at once.
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool CanStreamedLevelBeLoaded(string name) { return true; }
		public static float GetStreamProgressForLevel(string name) { return 1; }

		public static void LoadLevel(string name)
		{
			Engine.Print("[load level " + name + "]");
			Engine.levelToLoad = name;
		}

		/// <summary>
		/// Only prints the address; unlike Unity, no browser opens.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("[open url " + url + "]"); }
		public static void ExternalCall(string function, params object[] args) { Engine.Print("[external call " + function + "(" + string.Join(", ", args) + ")]"); }
		public static void ExternalEval(string script) { Engine.Print("[external eval " + script + "]"); }
	}

	// Kept in a plain file between runs, one "kind key=value" a line: the environment variable PLAYERPREFS
	// names the file (by default playerprefs.txt in the working folder).
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values;
		private static string loadedFrom;

		public static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; }
		}

		private static Dictionary<string, object> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				loadedFrom = FilePath;
				values = new Dictionary<string, object>();
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						int eq = line.IndexOf('=');
						if (eq < 2) continue;
						string key = Unescape(line.Substring(2, eq - 2)), v = Unescape(line.Substring(eq + 1));
						if (line[0] == 'i') values[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (line[0] == 'f') values[key] = float.Parse(v, CultureInfo.InvariantCulture);
						else values[key] = v;
					}
				return values;
			}
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }
		private static string Unescape(string s) { return s.Replace("\\e", "=").Replace("\\n", "\n").Replace("\\\\", "\\"); }

		private static void Set(string key, object value)
		{
			Values[key] = value;
			File.WriteAllLines(FilePath, values.Select(p =>
				(p.Value is int ? "i " : p.Value is float ? "f " : "s ") + Escape(p.Key) + "=" +
				Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}

		private static T Get<T>(string key, T fallback)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[log] " + message); }
	}

	public static class Resources
	{
		// The game's resources are GUI skins; here each is a blank placeholder of that name.
		public static Object Load(string name) { return new GUISkin { name = name }; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800x600; unlike Unity, which reports the real window size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
		/// <summary>
		/// A plain field here: setting it locks and hides nothing, whereas Unity locks and hides
		/// the cursor.
		/// </summary>
		public static bool lockCursor;
		public static bool showCursor = true;
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
		public static int shadowCascades = 2;
	}
}
