// Stand-in for Unity's player loop (UnityEngine), with Time. Engine is the part the host drives: it builds a
// scene, runs one frame at a time with a fixed delta and hands what a player sees and hears to Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a scene one frame at a time on static lists shared with the other stub classes: live
	/// objects, queued destroys, coroutines and timers. LoadLevel fills a fresh object list through
	/// SceneBuilder, keeps the old scene when that returns false, and otherwise awakes the new
	/// components. Frame then runs Start, FixedUpdate with physics, Update, coroutines, timers,
	/// LateUpdate and the GUI in that order, and ends with destroys and any queued level load.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
		internal static bool building;
		private static float fixedTime;

		// What a player sees and hears, and the scripts' logs: the host prints it.
		public static Action<string> Output = Console.WriteLine;
		// Builds a scene by name; false when the host has no such scene.
		public static Func<string, bool> SceneBuilder = name => false;
		public static string LoadedLevel { get; private set; }
		internal static string levelToLoad;

		public static void Print(string line) { Output(line); }

		// A new run: no scene, time at zero, no keys held.
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			timers.Clear();
			destroyQueue.Clear();
			levelToLoad = null;
			LoadedLevel = null;
			Time.time = Time.levelStart = Time.realtimeSinceStartup = fixedTime = 0;
			Time.timeScale = 1;
			Input.Reset();
			GUI.Drawn = new List<DrawnControl>();
		}

		// An object kept out of the scene, for Instantiate to copy (a prefab asset).
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			objects.Remove(go);
			return go;
		}

		// The components of that type on active objects.
		public static IEnumerable<T> Find<T>() where T : Component
		{
			foreach (GameObject go in objects.ToArray())
				if (go.active && !go.destroyed)
					foreach (Component c in go.components.ToArray())
						if (c is T) yield return (T)c;
		}

		public static void LoadLevel(string name)
		{
			List<GameObject> old = objects;
			objects = new List<GameObject>();
			building = true;
			bool built;
			try { built = SceneBuilder(name); }
			finally { building = false; }
			if (!built)
			{
				objects = old;
				Print("[scene " + name + " is not built by this host; staying in " + LoadedLevel + "]");
				return;
			}
			foreach (GameObject go in old) go.destroyed = true;
			coroutines.Clear();
			timers.Clear();
			destroyQueue.Clear();
			LoadedLevel = name;
			Time.levelStart = Time.time;
			Print("[scene " + name + "]");
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray()) Awake(c);
		}

		/// <summary>
		/// Awake is sent here whether or not the object is active, unlike Unity, which waits until
		/// an inactive object is first activated.
		/// </summary>
		internal static void Awake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			SendTo(b, "Awake");
			if (b.enabled && b.gameObject.active) SendTo(b, "OnEnable");
		}

		// One frame: Starts, FixedUpdate and physics, Update, coroutines, LateUpdate, OnGUI, late Starts, destroys.
		public static void Frame()
		{
			Input.BeginFrame();
			RunStarts();
			// Each frame adds a fixed 0.02 to realtimeSinceStartup, and deltaTime is that step
			// times timeScale, unlike Unity, where both come from the wall clock.
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			if (Time.timeScale > 0)
			{
				fixedTime += Time.deltaTime;
				while (fixedTime >= Time.fixedDeltaTime)
				{
					fixedTime -= Time.fixedDeltaTime;
					Broadcast("FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
				}
			}
			Broadcast("Update");
			RunCoroutines();
			RunTimers();
			Broadcast("LateUpdate");
			Camera.UpdateVisibility();
			GUI.RunFrame(Input.TakeEvents());
			RunStarts();
			RunDestroys();
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadLevel(level);
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Frame();
		}

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Find<MonoBehaviour>().Where(m => m.enabled && !m.destroyed && m.awoken && m.gameObject.active);
		}

		private static void RunStarts()
		{
			foreach (MonoBehaviour m in Behaviours())
			{
				if (m.started) continue;
				m.started = true;
				SendTo(m, "Start");
			}
		}

		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour m in Behaviours()) if (m.started) SendTo(m, message);
		}

		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static MethodInfo Method(Type type, string message)
		{
			string key = type.FullName + "." + message;
			MethodInfo mi;
			if (!methods.TryGetValue(key, out mi))
			{
				for (Type t = type; t != null && mi == null; t = t.BaseType)
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
				methods[key] = mi;
			}
			return mi;
		}

		// Calls a message by name, whatever parameter type the script declares; an IEnumerator becomes a coroutine.
		internal static void SendTo(Component c, string message, object arg = null)
		{
			MethodInfo mi = Method(c.GetType(), message);
			if (mi == null) return;
			try
			{
				object r = mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new object[] { arg });
				IEnumerator routine = r as IEnumerator;
				if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		internal static void SendMessage(GameObject go, string message, object arg)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null && m.enabled && m.awoken && !m.destroyed) SendTo(m, message, arg);
			}
		}

		internal static void Report(Exception e)
		{
			Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; Report(e); return; }
			WaitForSeconds w = co.routine.Current as WaitForSeconds;
			co.resumeAt = w != null ? Time.time + w.seconds : Time.time;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || co.owner.gameObject.destroyed) { co.done = true; continue; }
				if (Time.time + 1e-4f < co.resumeAt) continue;
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void StopCoroutinesOf(object owner)
		{
			foreach (Coroutine co in coroutines)
				if (ReferenceEquals(co.owner, owner) || ReferenceEquals(co.owner.gameObject, owner)) co.done = true;
		}

		internal static void Later(float seconds, Action action)
		{
			timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, action));
		}

		private static void RunTimers()
		{
			foreach (var t in timers.ToArray())
				if (Time.time + 1e-4f >= t.Key) { timers.Remove(t); t.Value(); }
		}

		private static void RunDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch)
				{
					GameObject go = o as GameObject;
					if (go != null) DestroyTree(go);
					else if (o is Component)
					{
						Component c = (Component)o;
						c.destroyed = true;
						c.gameObject.components.Remove(c);
					}
					else o.destroyed = true;
				}
			}
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = Engine.FrameTime;
		internal static float levelStart;
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}
}
