/*
 * Scripts mission 5 through a shared Game driver and checks the antenna switch puzzle from the
 * multimeter readout to the debriefing. AtSwitches gives both tests the same starting point in
 * front of the switch box. The first test finds a solution by toggling switches and asserts each
 * objective in turn. The second asserts, over repeated generated puzzles, that the target voltage
 * is reachable and that a toggle can be undone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Mission 5, Antenna (Station_5).
public class AntennaTests
{
	private static Game AtSwitches()
	{
		// The waits after each goto let the scripted sequence at each spot finish before the next
		// step. Objective one is already complete when this returns.
		return new Game().Mission("5").Do("key c", "wait 2", "goto AntennaLocation", "wait 8", "goto SwitchesLocation", "wait 8");
	}

	[Fact]
	public void TheAntennaIsBroughtOnlineAndTheLinkVerifiedThroughToTheDebriefing()
	{
		using (Game game = AtSwitches())
		{
			State5 state = game.Player.GetComponent<State5>();
			Assert.True(state.GetObjective1Complete());
			Assert.False(GameObject.Find("L6_antenna/Sparkles").particleEmitter.emit);
			Assert.True(game.Said("[audio Capcom111]"));
			Assert.True(game.Said("[audio Capcom118]"));

			// The first t brings up the multimeter and its arm camera. Looking away from the box
			// turns the reading into dashes. Two more presses go to the communicator and then to
			// no tool, which removes the camera.
			game.Do("key t", "look switch_box1_w_ant1b", "wait 1.1");
			Assert.True(game.Shows("Multimeter"));
			Assert.True(GameObject.Find("Arm Camera"));
			Assert.True(game.Shows("Actual: 0"));
			Assert.True(game.Shows("Target: 28"));
			game.Do("look Quest", "wait 1.1");
			Assert.True(game.Shows("Actual: --"));
			game.Do("key t");
			Assert.True(game.Shows("Communicator"));
			game.Do("key t");
			Assert.False(GameObject.Find("Arm Camera"));

			// Try the switches in Gray-code order, one toggle a step, until the voltage is right.
			Switches box = GameObject.Find("switch_box1_w_ant1b").GetComponent<Switches>();
			for (int i = 1; i < 32 && !box.Solved(); i++)
			{
				// n is the 1-based position of the lowest set bit of i, which is the switch that
				// flips between Gray codes i-1 and i. For i = 1, 2, 3 and 4, n is 1, 2, 1 and 3.
				// Thirty-one toggles visit all 32 on/off sets of the five switches.
				int n = 1;
				while ((i & (1 << (n - 1))) == 0) n++;
				game.Do("look SW" + n + "Collider", "key space");
			}
			Assert.True(box.Solved());
			game.Do("wait 1.1");
			Assert.True(state.GetObjective2Complete());
			// Toggling a switch after the puzzle is solved must leave it solved.
			game.Do("look SW1Collider", "key space");
			Assert.True(box.Solved());
			game.Do("wait 6");
			Assert.True(game.Said("[audio Capcom117]"));

			game.Do("key t", "key t", "wait 5.5");
			Assert.True(game.Said("[movie congratulations]"));
			Assert.True(game.Said("[audio Capcom122]"));
			game.Do("wait 10");
			Assert.True(state.GetObjective3Complete());
			game.Do("wait 4.1");
			Assert.True(game.Shows("MISSION SUCCESSFUL"));
			Assert.True(game.Shows("Spacewalk 5"));
			Assert.True(game.Shows("Verify the Link is Active:"));
		}
	}

	[Fact]
	public void EveryGeneratedSolutionReachesTheTargetAndASwitchAddsThenRemovesItsValue()
	{
		using (Game game = AtSwitches())
		{
			Switches box = GameObject.Find("switch_box1_w_ant1b").GetComponent<Switches>();
			for (int run = 0; run < 50; run++)
			{
				int[] values = box.GenerateSolution();
				// Masks 1 to 31 are every non-empty subset of the five values. For example, mask 5
				// (binary 00101) sums values[0] and values[2]. At least one subset must equal the
				// target.
				Assert.Contains(Enumerable.Range(1, 31), mask => Enumerable.Range(0, 5).Where(i => (mask & (1 << i)) != 0).Sum(i => values[i]) == box.GetTargetVoltage());
			}
			// Toggling switch 2 on and then off must bring the voltage back to 0.
			box.ToggleSwitch(2);
			Assert.True(box.GetVoltage() > 0);
			box.ToggleSwitch(2);
			Assert.Equal(0, box.GetVoltage());
		}
	}
}
