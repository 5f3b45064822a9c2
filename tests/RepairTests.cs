/*
 * Plays mission 4, the arm ride to the torn array and its repair with cuffs and lines. It also
 * checks the order the repair must follow and the oxygen cost of touching the array. AtWorkArea
 * and Use give the tests a common start and a single way to use a part.
 */
using UnityEngine;
using Xunit;

// Mission 4, Repair (Station_4).
public class RepairTests
{
	private static Game AtWorkArea()
	{
		// Rides the arm from embark to debark, then waits at the work area for the scripted lines.
		return new Game().Mission("4").Do("key c", "wait 2", "goto ArmEmbark", "wait 25", "goto ArmDebark", "wait 3", "goto WorkAreaTrigger", "wait 5");
	}

	private static void Use(Game game, string target)
	{
		// Each use waits 3 s, so any animation it starts is heard before the next step.
		game.Do("look " + target, "key space", "wait 3");
	}

	[Fact]
	public void TheArmCarriesThePlayerToTheTearWhichIsRepairedThroughToTheDebriefing()
	{
		using (Game game = new Game().Mission("4").Do("key c", "wait 2", "goto ArmEmbark"))
		{
			// Boarding parents the player to the foot hold and disables free movement.
			Assert.Equal(GameObject.Find("Foot_hold").transform, game.Player.transform.parent);
			Assert.False(game.Player.GetComponent<InertialMovementWO2>().enabled);
			Assert.Equal("", game.Player.GetComponent<MiniMap>().GoalLabel);
			Assert.True(game.Said("[audio Capcom75]"));
			game.Do("wait 1", "goto Cut_solar_5b", "goto ArmEmbark", "wait 5");
			Assert.True(game.Said("[animation Arm_ride arm_ride]"));
			// Leaving and reboarding must not replay the boarding clip.
			Assert.Single(game.Heard, l => l.Contains("[audio Capcom75]"));
			game.Do("wait 19");
			Assert.True(game.Said("[audio Capcom77]"));
			game.Do("goto ArmDebark");
			Assert.True(game.Player.GetComponent<State4>().GetObjective1Complete());
			Assert.True(GameObject.Find("DangerZone"));
			Assert.True(game.Player.GetComponent<InertialMovementWO2>().enabled);
			Assert.Equal(GameObject.Find("Scale_fix").transform, game.Player.transform.parent);
			// Debarking puts the player within 0.01 of the debark point and reparents them to the
			// station.
			Assert.True((GameObject.Find("ArmDebark").transform.position - game.Player.transform.position).magnitude < 0.01f);
			Assert.True(game.Said("[animation Arm_ride retract]"));
			game.Do("wait 3", "goto WorkAreaTrigger", "wait 5");
			Assert.True(game.Said("[audio Capcom72]"));
			Use(game, "CuffLeftCollider");
			Assert.True(GameObject.Find("Cuff_left").renderer.enabled);
			Use(game, "CuffRightCollider");
			Use(game, "RopeLeftCollider");
			Assert.True(game.Said("[animation Cut_solar_5b L_move]"));
			Use(game, "RopeRightCollider");
			Assert.True(game.Player.GetComponent<State4>().MissionIsComplete());
			game.Do("wait 8");
			Assert.True(game.Said("[audio Capcom71]"));
			Assert.True(game.Shows("MISSION SUCCESSFUL"));
			Assert.True(game.Shows("Spacewalk 4"));
		}
	}

	[Fact]
	public void TheTearIsRepairedOnlyLeftCuffRightCuffLeftLineRightLine()
	{
		using (Game game = AtWorkArea())
		{
			// The line and right cuff are tried before the left cuff. Neither may take effect.
			Use(game, "RopeLeftCollider");
			Use(game, "CuffRightCollider");
			Assert.False(game.Said("[animation Cut_solar_5b L_move]"));
			Assert.False(GameObject.Find("Cuff_right").renderer.enabled);
			Use(game, "CuffLeftCollider");
			Use(game, "RopeRightCollider");
			Assert.False(game.Said("[animation Cut_solar_5b R_move]"));
			Use(game, "CuffRightCollider");
			Use(game, "RopeLeftCollider");
			Use(game, "RopeRightCollider");
			Assert.True(game.Said("[animation Cut_solar_5b R_move]"));
			Assert.True(game.Player.GetComponent<State4>().MissionIsComplete());
		}
	}

	[Fact]
	public void TouchingTheArrayWarnsThenCostsOxygenEachStep()
	{
		using (Game game = AtWorkArea())
		{
			OxygenSupply oxygen = game.Player.GetComponent<OxygenSupply>();
			float before = oxygen.o2;
			game.Do("goto DangerZone", "wait 1");
			// One second in the danger zone must cost more than 50 steps of 0.002, which is 0.1
			// oxygen.
			Assert.True(before - oxygen.o2 > 50 * 0.002f);
			// The warning draws a bar whose green channel is 0.
			Assert.Contains(GUI.Drawn, c => c.kind == "Bar" && c.color.g == 0);
			game.Do("goto Scale_fix", "wait 6");
			Assert.True(game.Said("[audio Capcom73]"));
			Assert.True(game.Said("[audio Capcom42]"));
			// Touching the array again after the warnings plays a third clip.
			game.Do("wait 3", "goto DangerZone");
			Assert.True(game.Said("[audio Capcom74]"));
		}
	}
}
