// The host's part: starts at the splash scene and runs one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Engine.Output = line => Console.WriteLine(Time.time.ToString("0.00").PadLeft(7) + "  " + line);
		Host host = new Host();
		host.Start("Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!host.Run(line)) break;
	}
}
