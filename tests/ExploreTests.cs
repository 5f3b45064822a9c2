/*
 * Runs mission 1 to cover the systems shared by every mission, plus the module-sight rules in a
 * second class. These are the briefing, Quick Help, the escape menu, module info, the return to
 * the airlock and the HUD keys. Each test starts a fresh Game logged in as Ada, so preference keys
 * are prefixed "Ada.".
 */
using UnityEngine;
using Xunit;

// Mission 1, Explore (Station_7), and the systems every mission shares.
public class ExploreTests
{
	[Fact]
	public void TheBriefingShowsTheObjectivesThenQuickHelpAndTheWelcome()
	{
		using (Game game = new Game().Mission("1"))
		{
			Assert.True(game.Shows("Have a look around!"));
			// Quick Help stays hidden until c dismisses the briefing. x then toggles it, and p
			// reopens the briefing.
			Assert.False(game.Shows("Quick Help"));
			Assert.True(game.Player.GetComponent<State7>().IsBriefingActive());
			game.Do("key c");
			Assert.True(game.Said("[audio Capcom8]"));
			Assert.True(game.Shows("Press the ESC key for help."));
			Assert.True(game.Shows("Quick Help"));
			game.Do("key x");
			Assert.False(game.Shows("Quick Help"));
			game.Do("key x");
			Assert.True(game.Shows("Quick Help"));
			game.Do("key p");
			Assert.True(game.Shows("Have a look around!"));
			game.Do("key c");
			// Dismissing the briefing a second time must not replay the welcome clip, so it
			// appears exactly once.
			Assert.Single(game.Heard, l => l.Contains("[audio Capcom8]"));
		}
	}

	[Fact]
	public void TheEscapeMenuPausesSavesItsOptionsAndAbortsToAFailedDebriefing()
	{
		using (Game game = new Game().Mission("1"))
		{
			game.Do("key c", "key escape");
			// Opening the menu pauses time at scale 0. Closing it with c restores scale 1.
			Assert.Equal(0, Time.timeScale);
			Assert.True(game.Shows("Current Objective: Return to Airlock"));
			game.Do("key s");
			Assert.True(game.Shows("STATION EXPLORER"));
			game.Do("key u");
			Assert.True(game.Shows("Developed by"));
			game.Do("key -", "key o", "key c");
			Assert.Equal(1, Time.timeScale);
			// The minus key lowers sensitivity from the default 10 (see LoginTests) by 0.125, to
			// 9.875. The o key stores closed captions as 1.
			Assert.Equal(9.875f, PlayerPrefs.GetFloat("Ada.mouseSensitivity"));
			Assert.Equal(1, PlayerPrefs.GetInt("Ada.closedCaptions"));
			// Escape then a aborts the mission. The 0.1 s wait lets the failed debriefing load.
			game.Do("key escape", "key a", "wait 0.1");
			Assert.True(game.Shows("MISSION FAILED"));
			Assert.True(game.Shows("Spacewalk 1"));
		}
	}

	[Fact]
	public void AModuleShowsItsNameAndDescriptionCountsTowardTheBadgeAndOpensItsPage()
	{
		using (Game game = new Game().Mission("1"))
		{
			game.Do("key c", "goto unityInfo", "wait 0.1");
			Assert.True(game.Shows("Unity Node 1"));
			Assert.True(game.Shows("The Unity Node is a connecting passageway"));
			Assert.True(game.Shows("Station Explorer:\n1 of 20 Modules Visited"));
			// m opens the module's web page and pauses the game. r resumes it.
			game.Do("key m");
			Assert.True(game.Said("[open url http://www.nasa.gov/mission_pages/station/structure/elements/node1.html]"));
			Assert.True(game.Shows("Game Paused"));
			Assert.Equal(0, Time.timeScale);
			game.Do("key r");
			Assert.False(game.Shows("Game Paused"));
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void ReturningToTheAirlockCompletesTheMissionIntoTheCareer()
	{
		using (Game game = new Game().Mission("1"))
		{
			// Reaching the airlock asks whether to finish. n declines, and a later return asks
			// again.
			game.Do("key c", "wait 2", "goto unityInfo", "goto Quest");
			Assert.True(game.Said("[audio Capcom106]"));
			Assert.True(game.Shows("Complete the mission?"));
			game.Do("key n");
			Assert.False(game.Shows("Complete the mission?"));
			game.Do("wait 2", "goto unityInfo", "goto Quest", "wait 2", "key c");
			Assert.True(game.Said("[audio Capcom600]"));
			Assert.True(game.Said("[audio soundEffect]"));
			game.Do("wait 4.1");
			Assert.True(game.Shows("MISSION SUCCESSFUL"));
			Assert.True(game.Shows("Return to Airlock:"));
			// d leaves the debriefing for the video login, where the career row shows mission 1
			// done with 200.
			game.Do("key d", "wait 0.1");
			Assert.Equal("Station_Video_Login", Engine.LoadedLevel);
			Assert.True(game.Shows("Spacewalk 1\t\tYes\t\t\t\t200"));
		}
	}

	[Fact]
	public void TheHudKeysToggleTheArrowTheVisorAndTheHeadlamp()
	{
		using (Game game = new Game().Mission("1"))
		{
			// g shows the quest arrow, v turns off the visor glow and h sets the headlamp to half
			// intensity.
			game.Do("key c", "goto unityInfo", "key g", "key v", "key h");
			Assert.True(game.Player.transform.Find("Quest Arrow/arrow").renderer.enabled);
			Assert.False(game.Player.GetComponent<GlowEffect>().enabled);
			Assert.Equal(0.5f, game.Player.GetComponentInChildren<Light>().intensity);
			Assert.True(game.Shows("[PositionIndicator]"));
		}
	}
}

public class ModuleSightTests
{
	[Fact]
	public void AModuleInViewWithinRangeShowsItsNameOnlyAndLeavingHidesIt()
	{
		using (Game game = new Game().Mission("1"))
		{
			game.Do("key c");
			// From 25 units away the module shows only its name. At 45 units the name is gone.
			// Going right up to it adds the description.
			game.Player.transform.position = GameObject.Find("unityInfo").transform.position + new Vector3(0, 0, -25);
			game.Do("look unityInfo", "wait 1.2");
			Assert.True(game.Shows("Unity Node 1"));
			Assert.False(game.Shows("The Unity Node is"));
			game.Player.transform.position += new Vector3(0, 0, -20);
			game.Do("wait 1.2");
			Assert.False(game.Shows("Unity Node 1"));
			game.Do("goto unityInfo", "wait 0.1");
			Assert.True(game.Shows("The Unity Node is"));
			game.Do("goto Quest", "wait 1.2");
			Assert.False(game.Shows("Unity Node 1"));
		}
	}

	[Fact]
	public void WithModuleInformationOffAModuleShowsAndCountsNothing()
	{
		using (Game game = new Game().Mission("1"))
		{
			// Escape then d turns module information off before the module is reached. Both the
			// shown name and the visit count stay empty.
			game.Do("key c", "key escape", "key d", "key c", "goto unityInfo", "wait 0.1");
			Assert.Equal(0, PlayerPrefs.GetInt("Ada.moduleInfo"));
			Assert.False(game.Shows("Unity Node 1"));
			Assert.Equal(0, PlayerPrefs.GetInt("Ada.unityInfo"));
		}
	}
}
