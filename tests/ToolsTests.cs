/*
 * Plays mission 2: tools drifting in their spawn zones, collecting them for oxygen and the badge,
 * the oxygen cost of flying, running out, and scoring on return. Most tests adjust OxygenSupply.o2
 * directly to reach a state quickly. They then check clips, shown text and the remaining value.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Mission 2, Tools (Station_3), with flight and oxygen.
public class ToolsTests
{
	[Fact]
	public void ToolsStartInsideTheRandomZonesAndDrift()
	{
		using (Game game = new Game().Mission("2"))
		{
			Transform[] zones = GameObject.Find("RandomZones").transform.Cast<Transform>().ToArray();
			foreach (ToolState tool in Engine.Find<ToolState>())
			{
				Vector3 p = tool.transform.position;
				// A tool counts as inside a zone when each axis is within half the zone's world
				// scale, plus 0.2 of drift since spawning.
				Assert.Contains(zones, z => Mathf.Abs(p.x - z.position.x) <= z.lossyScale.x / 2 + 0.2f && Mathf.Abs(p.y - z.position.y) <= z.lossyScale.y / 2 + 0.2f && Mathf.Abs(p.z - z.position.z) <= z.lossyScale.z / 2 + 0.2f);
				Assert.NotEqual(Vector3.zero, tool.rigidbody.velocity);
			}
		}
	}

	[Fact]
	public void CollectingAToolPlaysItsClipRestoresOxygenAndCountsTowardTheBadge()
	{
		using (Game game = new Game().Mission("2"))
		{
			game.Do("key c", "key space");
			Assert.Equal(0, game.Player.GetComponent<State3>().GetNumToolsCollected());
			OxygenSupply oxygen = game.Player.GetComponent<OxygenSupply>();
			// Collecting at 0.5 must leave oxygen between 0.58 and 0.6. That allows for the
			// restore minus what is spent during the walk.
			oxygen.o2 = 0.5f;
			game.Do("key escape", "key o", "key c", "wait 2", "look hammer", "goto hammer", "key space");
			Assert.True(game.Said("[audio Capcom503]"));
			Assert.True(game.Shows("The hammer is a common tool"));
			Assert.InRange(oxygen.o2, 0.58f, 0.6f);
			Assert.False(GameObject.Find("hammer"));
			Assert.True(game.Shows("Hammer"));
			Assert.True(game.Shows("Tool Collector:\n1 of 10 Tools Collected"));
			Assert.Equal(1, game.Player.GetComponent<State3>().GetNumToolsCollected());
			// Starting at 0.95, a second tool brings oxygen to 1 at two decimal places rather than
			// above it.
			oxygen.o2 = 0.95f;
			game.Do("look wrench", "goto wrench", "key space");
			Assert.Equal(1f, oxygen.o2, 2);
		}
	}

	[Fact]
	public void FlyingSpendsMoreOxygenThanRestingAndZStops()
	{
		using (Game game = new Game().Mission("2"))
		{
			OxygenSupply oxygen = game.Player.GetComponent<OxygenSupply>();
			game.Do("key c");
			float before = oxygen.o2;
			game.Do("wait 2");
			float resting = before - oxygen.o2;
			before = oxygen.o2;
			// A hold without seconds gets the usage line. The asserts then expect a two-second
			// forward flight to spend over 1.5 times the oxygen of two resting seconds and move
			// the player past z 0.5.
			game.Do("hold w", "hold w  2");
			Assert.True(game.Said("usage: hold NAME SECONDS"));
			Assert.True(before - oxygen.o2 > 1.5f * resting);
			Assert.True(game.Player.transform.position.z > 0.5f);
			Assert.True(game.Shows("Oxygen"));
			// Holding z for 0.1 s stops all drift, so the position is unchanged a second later.
			game.Do("hold z 0.1");
			Vector3 stopped = game.Player.transform.position;
			game.Do("wait 1");
			Assert.Equal(stopped, game.Player.transform.position);
		}
	}

	[Fact]
	public void OxygenRunningOutWarnsBlursAndRescuesIntoAFailedDebriefing()
	{
		using (Game game = new Game().Mission("2"))
		{
			game.Do("key c", "wait 2");
			// At 0.26 a low-oxygen warning comes within 3 s. The second warning must play only
			// once, then blur and noise start, and a rescue leads to the failed debriefing.
			game.Player.GetComponent<OxygenSupply>().o2 = 0.26f;
			game.Do("wait 3");
			Assert.True(game.Said("[audio Capcom47]"));
			game.Do("wait 32");
			Assert.Single(game.Heard, l => l.Contains("[audio Capcom48]"));
			Assert.True(game.Said("[audio Capcom21]"));
			Assert.True(game.Player.GetComponent<MotionBlur>().enabled);
			Assert.True(GameObject.Find("Background Camera").GetComponent<NoiseEffect>().enabled);
			game.Do("wait 21");
			Assert.True(game.Said("[audio Capcom20]"));
			game.Do("wait 5");
			Assert.True(game.Shows("MISSION FAILED"));
			Assert.True(game.Shows("Not Awarded"));
			Assert.True(game.Shows("Tools Collected:"));
		}
	}

	[Fact]
	public void ReturningWithAToolScoresItOnGameOver3()
	{
		using (Game game = new Game().Mission("2"))
		{
			game.Do("key c", "wait 2", "look ratchet", "goto ratchet", "key space", "wait 2", "goto Quest", "wait 2");
			Assert.True(game.Said("[audio Capcom106]"));
			game.Do("key c", "wait 4.1");
			Assert.True(game.Said("[audio Capcom600]"));
			string stats = GUI.Drawn.Single(c => c.text.StartsWith("MISSION SUCCESSFUL")).text;
			// One tool times 100 gives 100, which is also the total.
			Assert.Contains("\n1\nx\n100\n----\n100\n\n\n100\n\n\n", stats);
			Assert.True(game.Shows("Spacewalk 2"));
			game.Do("key d", "wait 0.1");
			Assert.True(game.Shows("Spacewalk 2\t\tYes"));
		}
	}

	[Fact]
	public void TheBriefingFreezesOxygenUntilItIsDismissed()
	{
		using (Game game = new Game().Mission("2"))
		{
			OxygenSupply oxygen = game.Player.GetComponent<OxygenSupply>();
			float before = oxygen.o2;
			game.Do("wait 3");
			// Oxygen is frozen while the briefing is up, and elapsed time counts only from its
			// dismissal, so about 3 s.
			Assert.Equal(before, oxygen.o2);
			game.Do("key c", "wait 3");
			Assert.True(oxygen.o2 < before);
			Assert.InRange(oxygen.GetTimeElapsed(), 2, 4);
		}
	}
}
