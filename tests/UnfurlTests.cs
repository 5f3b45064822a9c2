/*
 * Plays mission 3, opening two cinches and removing their straps so the solar array opens and
 * extends. AtS6, Open and Remove give the tests one way to reach the site and work a cinch. Later
 * tests check that strap removal follows the opening of its cinch, that repeated congratulation
 * sparks show fully, and that the debug keys work.
 */
using UnityEngine;
using Xunit;

// Mission 3, Unfurl (Station_2).
public class UnfurlTests
{
	private static Game AtS6()
	{
		return new Game().Mission("3").Do("key c", "wait 2", "goto AtS6Trigger");
	}

	/// <summary>
	/// Moves to the cinch's work site, looks at its strap and presses space to unlock it.
	/// </summary>
	private static Game Open(Game game, string cinch)
	{
		return game.Do("goto " + cinch + "/AtWorkSite", "look S6_model/" + cinch + "/Cinch_strap", "key space");
	}

	private static Game Remove(Game game, string cinch)
	{
		return game.Do("look S6_model/" + cinch + "/Cinch_strap/strapW2a", "key space");
	}

	[Fact]
	public void BothArraysUnfurlThroughToTheDebriefing()
	{
		using (Game game = AtS6())
		{
			State2 state = game.Player.GetComponent<State2>();
			Assert.True(state.GetObjective1Complete());
			Assert.True(game.Said("[audio Capcom600]"));
			Assert.True(GameObject.Find("S6_model/Cinch1/Cinch_strap/Sparkles").particleEmitter.emit);
			game.Do("wait 6");
			// The first clip must be heard before the second.
			Assert.True(game.Heard.FindIndex(l => l.Contains("Capcom10")) < game.Heard.FindIndex(l => l.Contains("Capcom11")));
			Open(game, "Cinch1");
			Assert.True(game.Said("[animation Cinch_strap unlock]"));
			Assert.False(GameObject.Find("S6_model/Cinch1/Cinch_strap/Sparkles").particleEmitter.emit);
			// The 11 s wait lets the unlock sequence finish. Then the secondary sparkles mark the
			// strap as ready to remove.
			game.Do("wait 11");
			Assert.True(game.Said("[audio Capcom16]"));
			Assert.True(game.Said("[audio Capcom12]"));
			Assert.True(GameObject.Find("S6_model/Cinch1/Cinch_strap/SecondarySparkles").particleEmitter.emit);
			Remove(game, "Cinch1");
			Assert.False(GameObject.Find("S6_model/Cinch1/Cinch_strap/strapW2a").renderer.enabled);
			Assert.True(state.GetObjective2Complete());
			Assert.True(game.Said("[animation solarArray open]"));
			game.Do("wait 3");
			Assert.True(game.Said("[audio Capcom13]"));
			Assert.True(game.Said("[animation solarArray extend]"));
			Open(game, "Cinch2");
			game.Do("wait 11");
			Assert.True(game.Said("[audio Capcom17]"));
			Assert.True(game.Said("[audio Capcom14]"));
			Remove(game, "Cinch2");
			Assert.True(state.GetObjective3Complete());
			game.Do("wait 3");
			Assert.True(game.Said("[audio Capcom18]"));
			game.Do("wait 13");
			Assert.True(game.Shows("MISSION SUCCESSFUL"));
			Assert.True(game.Shows("Spacewalk 3"));
			game.Do("key d", "wait 0.1");
			Assert.Equal("Station_Video_Login", Engine.LoadedLevel);
		}
	}

	[Fact]
	public void AStrapComesOffOnlyOnceItsCinchIsOpenAndEachRemovalCountsOnce()
	{
		using (Game game = AtS6())
		{
			State2 state = game.Player.GetComponent<State2>();
			game.Do("goto Cinch2/AtWorkSite");
			// Removing a strap before its cinch is open leaves it showing and counts nothing.
			Remove(game, "Cinch2");
			Assert.True(GameObject.Find("S6_model/Cinch2/Cinch_strap/strapW2a").renderer.enabled);
			Assert.False(state.GetObjective2Complete());
			Open(game, "Cinch2");
			Remove(game, "Cinch2");
			Assert.True(state.GetObjective2Complete());
			// A second removal of the same strap must not complete objective three.
			Remove(game, "Cinch2");
			Assert.False(state.GetObjective3Complete());
		}
	}

	[Fact]
	public void SparksAskedForAgainAfterTheLastEndedShowForTheirFullThreeSeconds()
	{
		using (Game game = AtS6())
		{
			ExtremeCongrats congrats = game.On<ExtremeCongrats>("Main Camera");
			game.Do("wait 2");
			// The first call comes at 2 s and the second at 4 s. The explosion must still be there
			// 1.5 s after the second call.
			congrats.Congratulate();
			game.Do("wait 2");
			congrats.Congratulate();
			game.Do("wait 1.5");
			Assert.True(GameObject.Find("Main Camera/Explosion"));
		}
	}

	[Fact]
	public void JAndKPlayTheTestArraysAnimations()
	{
		using (Game game = AtS6())
		{
			// j plays the array's open animation, and k plays its extend animation.
			game.Do("key j");
			Assert.True(game.Said("[animation solarArray open]"));
			game.Do("key k");
			Assert.True(game.Said("[animation solarArray extend]"));
		}
	}
}
