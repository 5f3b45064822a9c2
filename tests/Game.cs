// Drives the scenes that example/ builds through the same loop, with a PlayerPrefs file of its own,
// and keeps what the player saw and heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each instance points the process-wide PLAYERPREFS variable and Engine.Output at itself. Two
/// games must not overlap, which is why test parallelization is disabled for the assembly.
/// </summary>
public sealed class Game : IDisposable
{
	public readonly List<string> Heard = new List<string>();
	public readonly Host Host = new Host();
	private readonly string prefs;
	private readonly bool ownsPrefs;

	public Game(string scene = "Station_Orbit", string prefsFile = null)
	{
		// GetTempFileName creates an empty file. It is deleted so the game starts with no prefs at
		// all. Only a file made here is removed on Dispose; a caller's file survives for a later
		// Game to read back.
		prefs = prefsFile ?? Path.GetTempFileName();
		ownsPrefs = prefsFile == null;
		if (ownsPrefs) File.Delete(prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
		Engine.Output = Heard.Add;
		Host.Start(scene);
	}

	public Game Do(params string[] commands)
	{
		foreach (string c in commands) Host.Run(c);
		return this;
	}

	public IEnumerable<string> Shown { get { return GUI.Drawn.Select(c => c.ToString()); } }
	public bool Shows(string text) { return GUI.Drawn.Any(c => c.text.Contains(text)); }
	public bool Said(string text) { return Heard.Any(l => l.Contains(text)); }

	// Logs a new player in at the mission choice.
	public Game LogIn(string name = "Ada")
	{
		// With fresh prefs the name is new, so the second return answers the new-profile question.
		return Do("key space", "type " + name, "key return", "key return");
	}

	// Logs in, picks the mission by its key, starts it and waits for its scene (the briefing showing).
	public Game Mission(string key)
	{
		// The half-second wait covers the 0.1 s delay between Start and the level load.
		return LogIn().Do("key " + key, "click Start", "wait 0.5");
	}

	public GameObject Player { get { return Host.Player; } }
	public T On<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public void Dispose()
	{
		// Restores console output so lines logged after this game ends do not land in its Heard
		// list.
		Engine.Output = Console.WriteLine;
		if (ownsPrefs) File.Delete(prefs);
	}
}
