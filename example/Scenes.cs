// The scenes, built in code as the Unity scene files would hold them (see ../shared/JOBS.md, "What each scene
// holds"). Art is blank placeholders; clips are placeholders with a length.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each scene name maps to one builder; an unknown name builds nothing and returns false.
	/// </summary>
	public static bool Build(string name)
	{
		switch (name)
		{
			case "Splash": Splash(); return true;
			case "Station_Orbit": StationOrbit(); return true;
			case "Station_Video_Login": StationVideoLogin(); return true;
			case "Station_7": Station7(); return true;
			case "Station_3": Station3(); return true;
			case "Station_2": Station2(); return true;
			case "Station_4": Station4(); return true;
			case "Station_5": Station5(); return true;
			case "Station_1": Station1(); return true;
			case "Station_6": Station6(); return true;
		}
		return false;
	}

	internal static GameObject Obj(string name, Transform parent = null, Vector3 position = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// The parent is set before the position, so the position is local to the parent, or world
		// when the parent is null. For example, Obj("Cube", null, new Vector3(0, 0, 5)) ends up at
		// world z = 5.
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Placeholders carry only a name and, for clips, the length that timing depends on.
	/// </summary>
	internal static AudioClip Clip(string name, float length) { return new AudioClip { name = name, length = length }; }
	internal static Texture Tex(string name) { return new Texture { name = name }; }

	internal static AudioSource Audio(GameObject go, AudioClip clip = null)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		// With no clip, as Player's Audio(cam) leaves it, the source has nothing to play until a
		// clip is assigned.
		a.clip = clip;
		return a;
	}

	// "Cube": a movie on its material, with its sound.
	private static GameObject MovieCube(string movie, float length)
	{
		GameObject cube = Obj("Cube", null, new Vector3(0, 0, 5));
		// This sets the texture on the renderer's own default material. The sound is named after
		// the movie and lasts as long as the caller says: 5 for the splash and 30 for the station
		// video.
		cube.AddComponent<MeshRenderer>().material.mainTexture = new MovieTexture { name = movie };
		Audio(cube, Clip(movie + " sound", length));
		return cube;
	}

	private static void Splash()
	{
		MovieCube("splash movie", 5);
		Obj("SplashScreen").AddComponent<SplashScreen>();
	}

	// The login camera: User, Achievements, LevelInfo and LoginEVASelection8x600, with focus.
	private static GameObject LoginCamera()
	{
		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		AudioSource click = Audio(cam, Clip("click", 0.1f));
		cam.AddComponent<User>();
		Achievements achievements = cam.AddComponent<Achievements>();
		// Filled by hand, so Fill's field-named placeholders are not used here.
		achievements.sound_effect = Clip("badge", 1);
		achievements.all_levels_icon = Tex("Mission Specialist badge");
		achievements.one_of_each_tool_icon = Tex("Tool Collector badge");
		achievements.visit_all_modules_icon = Tex("Station Explorer badge");
		cam.AddComponent<LevelInfo>();
		LoginEVASelection8x600 login = cam.AddComponent<LoginEVASelection8x600>();
		login.clickSound = click;
		login.sts119Title = Tex("STS-119 title");
		login.introTextImg = Tex("intro text");
		login.lorvavexLogo = Tex("logo");
		cam.AddComponent<focus>();
		return cam;
	}

	private static void StationOrbit()
	{
		GameObject cam = LoginCamera();
		// The orbit scene reuses the login camera and adds Move_player to it.
		cam.AddComponent<Move_player>();
		GameObject planet = Obj("Planet", null, new Vector3(0, -60, 120));
		planet.transform.localScale = new Vector3(100, 100, 100);
		planet.AddComponent<MeshFilter>();
		planet.AddComponent<MeshRenderer>();
		planet.AddComponent<PlanetGeometry>().textures = new[] { Tex("earth") };
		planet.AddComponent<Rotate_object>();
		planet.AddComponent<Rotate_object2>();
	}

	private static void StationVideoLogin()
	{
		LoginCamera();
		MovieCube("station video", 30).AddComponent<PlayVideoOnCube>();
	}
}
