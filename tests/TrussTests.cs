/*
 * Plays mission 6: the arm brings the truss, it is measured with one tool and bolted with another,
 * and the finished truss is shown. ReadyToMeasure waits out the arm's approach. UseWith switches
 * to the tool it needs and applies it to a target. Two more tests cover wrong tools and a quick
 * re-entry to the work site.
 */
using UnityEngine;
using Xunit;

// Mission 6, Truss (Station_1).
public class TrussTests
{
	private static Game ReadyToMeasure()
	{
		// The 30 s wait lets the arm's move and hold finish, so objective one is complete and
		// measuring is ready.
		return new Game().Mission("6").Do("key c", "wait 2", "goto ApproachS5Trigger", "wait 6", "goto AtS5Trigger", "wait 30");
	}

	private static string Tool(Game game) { return (string)game.Player.GetComponent<Inventory1>().GetActiveToolName(); }

	private static void UseWith(Game game, string tool, string target)
	{
		// One t press changes the active tool, so a single press is made whenever the active tool
		// is not the one asked for.
		if (Tool(game) != tool) game.Do("key t");
		game.Do("goto " + target, "key space", "wait 3");
	}

	[Fact]
	public void TheTrussIsMeasuredAndBoltedThroughToTheDebriefing()
	{
		using (Game game = ReadyToMeasure())
		{
			State1 state = game.Player.GetComponent<State1>();
			Assert.True(game.Said("[audio Capcom25]"));
			Assert.True(game.Said("[animation Arm_motion_L1 Move]"));
			Assert.True(state.GetObjective1Complete());
			Assert.True(game.Said("[animation Arm_motion_L1 Move_hold_2]"));
			Assert.True(game.Said("[audio Capcom31]"));
			Assert.True(state.GetReadyToMeasure());
			Assert.True(GameObject.Find("MeasurementZone/Arrow1/DimensionArrow").renderer.enabled);

			// Measuring the first arrow hides it. The second measurement plays the completion
			// clip.
			UseWith(game, "Measuring Tool", "MeasurementZone/Arrow1/DimensionArrow");
			Assert.False(GameObject.Find("MeasurementZone/Arrow1/DimensionArrow").renderer.enabled);
			UseWith(game, "Measuring Tool", "MeasurementZone/Arrow2/DimensionArrow");
			Assert.True(game.Said("[audio Capcom40]"));
			// The mount starts only once the player is back at the work site.
			game.Do("goto AtS5Trigger", "wait 10");
			Assert.True(game.Said("[animation Arm_motion_L1 Move_mount]"));
			Assert.True(state.GetObjective2Complete());
			Assert.True(GameObject.Find("Bolt1/Sparkles").particleEmitter.emit);
			Assert.True(game.Said("[animation s5 impact]"));

			foreach (string bolt in new[] { "Bolt1", "Bolt2", "Bolt3", "Bolt4" })
			{
				UseWith(game, "Pistol Grip Tool", "s5/" + bolt + "/bolt_S6_uv");
				Assert.True(game.Said("[animation " + bolt + " insert]"));
				Assert.False(GameObject.Find(bolt + "/Sparkles").particleEmitter.emit);
			}
			Assert.True(state.MissionIsComplete());
			Assert.True(GameObject.Find("S6_install").renderer.enabled);
			Assert.False(GameObject.Find("base8/S6_install 1").renderer.enabled);
			Assert.True(game.Said("[animation Arm_motion_L1 Move_retract]"));
			game.Do("wait 13");
			Assert.True(game.Said("[audio Capcom38]"));
			Assert.True(game.Shows("MISSION SUCCESSFUL"));
			Assert.True(game.Shows("Spacewalk 6"));
		}
	}

	[Fact]
	public void TheWrongToolIsToldAndMeasuringWithThePlayerInTheWayWaitsUntilHeLeaves()
	{
		using (Game game = ReadyToMeasure())
		{
			State1 state = game.Player.GetComponent<State1>();
			game.Do("wait 5");
			// The pistol grip on an arrow gets a wrong-tool clip and takes no measurement.
			UseWith(game, "Pistol Grip Tool", "MeasurementZone/Arrow1/DimensionArrow");
			Assert.True(game.Said("[audio Capcom46]"));
			Assert.Equal(0, state.GetNumMeasurementsTaken());
			UseWith(game, "Measuring Tool", "MeasurementZone/Arrow1/DimensionArrow");
			UseWith(game, "Measuring Tool", "MeasurementZone/Arrow2/DimensionArrow");
			// After both measurements, 12 s away from the work site leaves objective two open.
			// Returning completes it.
			game.Do("wait 12");
			Assert.False(state.GetObjective2Complete());
			game.Do("goto AtS5Trigger", "wait 10");
			Assert.True(state.GetObjective2Complete());
			game.Do("wait 6");
			// The measuring tool on a bolt gets its own wrong-tool clip and leaves the bolt out.
			UseWith(game, "Measuring Tool", "s5/Bolt1/bolt_S6_uv");
			Assert.True(game.Said("[audio Capcom45]"));
			Assert.False(GameObject.Find("s5/Bolt1/bolt_S6_uv").GetComponent<BoltState>().GetBoltHasBeenInserted());
		}
	}

	[Fact]
	public void LeavingTheWorkSiteAndComingBackSoonAfterDoesNotStartItsSequenceAgain()
	{
		using (Game game = new Game().Mission("6").Do("key c", "wait 2", "goto ApproachS5Trigger", "wait 6", "goto AtS5Trigger", "wait 1", "goto ApproachS5Trigger", "goto AtS5Trigger", "wait 8"))
		{
			// Leaving and re-entering within a second must not replay the hold animation or the
			// clip.
			Assert.Single(game.Heard, l => l.Contains("[animation Arm_motion_L1 Move_hold_1]"));
			Assert.Single(game.Heard, l => l.Contains("[audio Capcom600]"));
		}
	}

	[Fact]
	public void MPlaysTheBoltsInsertAndTrigger1PlaysPlace()
	{
		// m plays the first bolt's insert animation, and the trigger plays its place animation.
		using (Game game = new Game().Mission("6").Do("key c", "key m", "goto trigger1"))
		{
			Assert.True(game.Said("[animation Bolt1 insert]"));
			Assert.True(game.Said("[animation trigger1 place]"));
		}
	}
}
