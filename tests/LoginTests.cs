/*
 * Covers the scenes before a mission: the splash, the login and profile screens, mission selection
 * and the video login. The tests run on a Game started at a chosen scene. One test gives two Games
 * the same prefs file, so the profile made by the first is there for the second.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests
{
	[Fact]
	public void SplashPlaysItsMovieThenLoadsTheLoginAfterFiveSeconds()
	{
		using (Game game = new Game("Splash"))
		{
			Assert.True(game.Said("[movie splash movie]"));
			// At 4.5 s the splash is still loaded. By 5.5 s the login scene has replaced it.
			game.Do("wait 4.5");
			Assert.Equal("Splash", Engine.LoadedLevel);
			game.Do("wait 1");
			Assert.Equal("Station_Orbit", Engine.LoadedLevel);
			Mesh planet = GameObject.Find("Planet").GetComponent<MeshFilter>().mesh;
			// The planet mesh is a 21 by 41 vertex grid, which is 861 vertices. Its 20 by 40 quads
			// split into two triangles of three indices each, giving 4800 indices.
			Assert.Equal(21 * 41, planet.vertices.Length);
			Assert.Equal(20 * 40 * 2 * 3, planet.GetTriangles(0).Length);
			Quaternion before = GameObject.Find("Planet").transform.rotation;
			game.Do("wait 1");
			// Rotations are compared as strings after a second of spin.
			Assert.NotEqual(before.ToString(), GameObject.Find("Planet").transform.rotation.ToString());
		}
	}

	[Fact]
	public void ANewProfileIsCreatedThenLoggedIntoAgainFromTheSavedPrefs()
	{
		// The temp file is deleted so the path starts empty. Because the path is passed in, Game
		// does not own it and leaves it for the second Game. The last line removes it.
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		using (Game game = new Game("Station_Orbit", prefs))
		{
			// A name ending in a dot dims Enter and keeps the name screen. Backspace drops the
			// dot.
			game.Do("key space", "type Ada.", "key return");
			Assert.Contains("Button \"Enter\" (dim)", game.Shown);
			Assert.True(game.Shows("What Is Your Name"));
			game.Do("key backspace", "key return");
			Assert.True(game.Shows("Create a New Profile?"));
			game.Do("click Create");
			Assert.True(game.Shows("CAREER STATISTICS"));
			Assert.True(game.Shows("Experiment 7"));
			Assert.True(game.Shows("You have not unlocked any badges"));
			Assert.Equal(10f, PlayerPrefs.GetFloat("Ada.mouseSensitivity"));
		}
		using (Game game = new Game("Station_Orbit", prefs))
		{
			game.Do("key space", "type Ada", "key return");
			Assert.True(game.Shows("Welcome Back!"));
			game.Do("click Log In");
			Assert.True(game.Shows("CAREER STATISTICS"));
			game.Do("key l");
			Assert.True(game.Shows("What Is Your Name"));
		}
		File.Delete(prefs);
	}

	[Fact]
	public void AMissionPickedByKeyStartsItsSceneATenthOfASecondLater()
	{
		using (Game game = new Game().LogIn())
		{
			game.Do("key 4");
			Assert.Contains("Selected \"4. Repair the Torn Solar Array. Difficulty: ***\"", game.Shown);
			game.Do("click Start");
			// Start does not load the level at once. The load is only heard after 0.1 s.
			Assert.False(game.Said("[load level"));
			game.Do("wait 0.1");
			Assert.True(game.Said("[load level Station_4]"));
		}
	}

	[Fact]
	public void TheVideoLoginLoopsItsMovieOnTheCube()
	{
		using (Game game = new Game("Station_Video_Login"))
		{
			GameObject cube = GameObject.Find("Cube");
			Assert.True(((MovieTexture)cube.renderer.material.mainTexture).loop);
			// After 40 s the looping movie's sound is still playing.
			game.Do("wait 40");
			Assert.True(cube.audio.isPlaying);
		}
	}
}

public class LoginRuleTests
{
	[Fact]
	public void TheNameFieldTakesTwentyCharactersAndEscapeGoesBackToTheIntro()
	{
		using (Game game = new Game())
		{
			game.Do("key space", "type abcdefghijklmnopqrstuvwxyz");
			// Twenty-six letters are typed, and only the first twenty are kept.
			Assert.Contains("TextField \"abcdefghijklmnopqrst\"", game.Shown);
			game.Do("key escape");
			Assert.Contains("Button \"[intro text]\"", game.Shown);
		}
	}

	[Fact]
	public void AClickIsUsedByTheFirstButtonThatTakesIt()
	{
		using (Game game = new Game())
		{
			int before = game.Heard.Count;
			game.Do("click [intro text]");
			// Only lines heard after this click are counted, and exactly one click sound is
			// expected.
			Assert.Single(game.Heard.GetRange(before, game.Heard.Count - before), l => l.Contains("[audio click]"));
			Assert.True(game.Shows("What Is Your Name"));
		}
	}

	[Fact]
	public void BackFromTheProfileQuestionForgetsTheName()
	{
		using (Game game = new Game())
		{
			// b on the profile question returns to the name screen with an empty field.
			game.Do("key space", "type Ada", "key return", "key b");
			Assert.True(game.Shows("What Is Your Name"));
			Assert.Contains("TextField \"\"", game.Shown);
		}
	}
}
