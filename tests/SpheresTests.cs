/*
 * Plays mission 7, the SPHERES terminal. It covers the diagnostics that complete objective one,
 * the obstacle course, aborting, and a glitchy test that must be repeated. Diagnostics lists each
 * test's key with the name shown once it passes, in the order the suite runs them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Mission 7, SPHERES (Station_6).
public class SpheresTests
{
	/// <summary>
	/// There are seven rows, matching the seven unchecked lines counted in the progress panel.
	/// </summary>
	private static readonly string[,] Diagnostics = { { "e", "Move Up" }, { "q", "Move Down" }, { "a", "Move Left" },
		{ "d", "Move Right" }, { "w", "Move Forward" }, { "s", "Move Back" }, { "z", "Stop Motion" } };

	[Fact]
	public void TheDiagnosticsRunEachTestInTurnForObjectiveOne()
	{
		using (Game game = new Game().Mission("7"))
		{
			OxygenSupply battery = game.Player.GetComponent<OxygenSupply>();
			Vector3 at = game.Player.transform.position;
			Assert.True(game.Shows("Please make a selection:"));
			// Before a menu choice, holding w neither drains the battery below 1 nor moves the
			// player.
			game.Do("hold w 1");
			Assert.Equal(1f, battery.o2);
			Assert.Equal(at, game.Player.transform.position);

			game.Do("key 1");
			Assert.True(game.Shows("Initializing diagnostic suite ..."));
			// Pressing 2 while the diagnostics start must not begin the experiment or leave the
			// selection menu up.
			game.Do("wait 0.5", "key 2", "wait 0.6");
			Assert.False(game.Player.GetComponent<Experiment6>().enabled);
			Assert.False(game.Said("layout group(s) open"));
			Assert.False(game.Shows("Please make a selection:"));
			Assert.Equal(7, GUI.Drawn.Single(c => c.text.StartsWith("Diagnostic Test Progress")).text.Split('\n').Count(l => l.StartsWith("[  ]")));
			game.Do("wait 6");
			Assert.True(game.Said("[audio Capcom127]"));
			game.Do("key q");
			// q is the second test, so pressing it before the first passes nothing.
			Assert.False(game.Shows("[+]"));
			for (int i = 0; i < Diagnostics.GetLength(0); i++)
			{
				// Each test gets up to five tries, each followed by a 7 s wait, because a glitchy
				// run must be done again.
				for (int tries = 0; tries < 5 && !game.Shows("[+] " + Diagnostics[i, 1]); tries++)
					game.Do("key " + Diagnostics[i, 0], "wait 7");
				Assert.True(game.Shows("[+] " + Diagnostics[i, 1]));
			}
			Assert.True(game.Player.GetComponent<State6>().GetObjective1Complete());
			game.Do("wait 6");
			Assert.True(game.Said("[audio Capcom140]"));
			Assert.True(game.Shows("\tOK"));
			game.Do("key 1");
			Assert.True(game.Shows("Proceed with experiment."));
		}
	}

	[Fact]
	public void TheObstacleCourseEndsInGameOver6()
	{
		using (Game game = new Game().Mission("7"))
		{
			game.Do("key 2");
			Assert.True(game.Shows("Preparing experiment ..."));
			Assert.False(game.Said("layout group(s) open"));
			game.Do("wait 12");
			Assert.True(game.Said("[audio Capcom142]"));
			Assert.Equal(Color.red.ToString(), GameObject.Find("obs1").renderer.material.color.ToString());
			Assert.True(GameObject.Find("obs1/Sparkles").particleEmitter.emit);
			Assert.True(GameObject.Find("Sphere2"));
			for (int i = 1; i <= 4; i++)
			{
				game.Do("goto obs" + i + "/LoopTrigger", "goto Overhead Camera");
				Assert.NotEqual(Color.red.ToString(), GameObject.Find("obs" + i).renderer.material.color.ToString());
				if (i < 4) Assert.Equal(Color.red.ToString(), GameObject.Find("obs" + (i + 1)).renderer.material.color.ToString());
			}
			Assert.True(game.Player.GetComponent<State6>().GetObjective2Complete());
			game.Do("wait 6");
			Assert.True(game.Said("[audio Capcom143]"));
			Assert.True(game.Shows("Experiment 7"));
			Assert.True(game.Shows("MISSION SUCCESSFUL"));
			Assert.True(game.Shows("Complete the Obstacle Course:"));
			game.Do("key d", "wait 0.1");
			Assert.True(game.Shows("Experiment 7\t\tYes"));
		}
	}

	[Fact]
	public void AbortingFromTheTerminalFailsTheExperimentAndEscapeWaitsForTheTerminal()
	{
		using (Game game = new Game().Mission("7"))
		{
			// Escape before the terminal's first choice shows no menu. After diagnostics start,
			// escape opens it and a second escape closes it.
			game.Do("key escape");
			Assert.False(game.Shows("Battery Remaining"));
			game.Do("key 1", "wait 1.1", "key escape");
			Assert.True(game.Shows("Battery Remaining"));
			game.Do("key escape");
		}
		using (Game game = new Game().Mission("7"))
		{
			// Choice 3 aborts, and the failed debriefing is up after 0.1 s.
			game.Do("key 3", "wait 0.1");
			Assert.True(game.Shows("MISSION FAILED"));
			Assert.True(game.Shows("Experiment 7"));
		}
	}

	[Fact]
	public void AGlitchyTestSpinsTheSphereAndMustBeDoneAgain()
	{
		using (Game game = new Game().Mission("7").Do("key 1", "wait 8"))
		{
			TestSuite suite = game.Player.GetComponent<TestSuite>();
			// Reflection reads the suite's private tests field and marks the entry at index 1
			// glitchy. The following asserts expect the Move Up test to glitch.
			var tests = (UnityScript.Lang.Array)typeof(TestSuite).GetField("tests", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(suite);
			((System.Collections.Hashtable)tests[1])["glitchy"] = true;
			game.Do("key e", "wait 0.5");
			Assert.True(game.Said("[audio Capcom134]"));
			// A glitch plays a clip and turns the player off the world forward axis.
			Assert.NotEqual(Vector3.forward, game.Player.transform.forward);
			Assert.False(game.Shows("[+] Move Up"));
			// An immediate retry does not pass. Pressing e again after 6 s does.
			game.Do("key e");
			Assert.False(game.Shows("[+] Move Up"));
			game.Do("wait 6", "key e");
			Assert.True(game.Said("[audio Capcom135]"));
			Assert.True(game.Shows("[+] Move Up"));
		}
	}
}
