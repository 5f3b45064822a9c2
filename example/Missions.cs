// The mission scenes: the player's Main Camera that every mission shares, and each mission's objects.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// The modules that ModuleInfo and the Station Explorer badge know, where each sits on the station.
	internal static readonly string[] Modules = { "unityInfo", "questInfo", "destinyInfo", "tranquilityInfo", "cupolaInfo",
		"harmonyInfo", "columbusInfo", "jemInfo", "zaryaInfo", "zvezdaInfo", "mplmInfo", "p1Info", "p3p4Info", "p5Info", "p6Info",
		"s0Info", "s1Info", "s3s4Info", "s5Info", "s6Info" };

	// Gives a component's empty clip and texture fields their placeholders, named after the field.
	internal static T Fill<T>(T c) where T : Component
	{
		// Only the public instance fields of the runtime type are visited, and any field that
		// already holds a value is skipped, so values set in a field's initializer or assigned
		// before Fill survive.
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.GetValue(c) != null) continue;
			// A leading lowercase s followed by a capital is dropped, so a field named sClick gets
			// a placeholder named Click, while sound_effect keeps its full name because its second
			// letter is lowercase.
			string name = f.Name.Length > 1 && f.Name[0] == 's' && char.IsUpper(f.Name[1]) ? f.Name.Substring(1) : f.Name;
			// The field type must equal AudioClip or Texture exactly: a MovieTexture, Material or
			// AudioSource field is left null. Every filled clip gets the same length of 2.
			if (f.FieldType == typeof(AudioClip)) f.SetValue(c, Clip(name, 2));
			else if (f.FieldType == typeof(Texture)) f.SetValue(c, Tex(name));
		}
		// Returns the same component, so a call can be chained, as in
		// Fill(cam.AddComponent<EscMenu>()).clickSound = click.
		return c;
	}

	internal static Component Add(GameObject go, string type)
	{
		// The type is looked up by full name first in the assembly that holds Scenes, then in
		// User's assembly with throwOnError set, so an unknown name throws TypeLoadException
		// instead of reaching AddComponent as null. Components added this way are filled as well.
		return Fill(go.AddComponent(typeof(Scenes).Assembly.GetType(type) ?? typeof(User).Assembly.GetType(type, true)));
	}

	internal static void Set(object c, string field, object value)
	{
		// Public and non-public instance fields are both reachable, which lets the caller set
		// fields on scripts known only by name. A field name that does not match gives a null
		// FieldInfo, and the SetValue call then throws NullReferenceException.
		c.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, value);
	}

	internal static BoxCollider Box(GameObject go, float size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.isTrigger = trigger;
		return box;
	}

	// A zone named after its script: a trigger box.
	internal static GameObject Zone(string script, Vector3 position, float size, Transform parent = null)
	{
		// The object takes the script's name, so later lookups by name, such as
		// GameObject.Find("AtS6Trigger") in Station2, find it. The position is local when a parent
		// is given and world otherwise.
		GameObject zone = Obj(script, parent, position);
		Box(zone, size, true);
		Add(zone, script);
		return zone;
	}

	internal static GameObject Emitter(string name, Transform parent, bool emit = false)
	{
		GameObject go = Obj(name, parent);
		// Emitters start switched off unless the caller asks for emission.
		go.AddComponent<ParticleEmitter>().emit = emit;
		return go;
	}

	// The player's Main Camera as every mission (1-6) holds it, at the airlock ("Quest").
	internal static GameObject Player(int eva, string state, string audioPlayer, string inventory, string interaction, string gameOver)
	{
		// Quest sits at the origin, inside the airlock zones, and becomes the state script's first
		// objective location further down.
		GameObject quest = Obj("Quest");
		Emitter("Sparkles", quest.transform);
		GameObject background = Obj("Background Camera");
		background.AddComponent<Camera>();
		background.AddComponent<MotionBlur>().enabled = false;
		background.AddComponent<NoiseEffect>().enabled = false;

		GameObject cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		// Layer 2 is Unity's built-in Ignore Raycast layer, so the camera's own box stays out of
		// raycasts, including the layer-8 rays that the missions use for picking.
		cam.layer = 2;
		GameObject clicks = Obj("Click", cam.transform);
		// This one Click source is shared by EscMenu, ResumeDialog and MissionBriefing. Station7
		// and Station3 find it again through transform.Find("Click"), so the child's name must
		// stay Click.
		AudioSource click = Audio(clicks, Clip("click", 0.1f));
		cam.AddComponent<Camera>();
		Box(cam, 1, false);
		cam.AddComponent<Rigidbody>();
		Audio(cam);
		cam.AddComponent<User>();
		// LevelInfo holds the script names as strings, and MissionBriefing reaches the state and
		// audio player through it, so these names must match the components added by name below.
		LevelInfo info = cam.AddComponent<LevelInfo>();
		info.EVANum = eva;
		info.StateScriptName = state;
		info.AudioPlayerName = audioPlayer;
		info.InventoryScriptName = inventory;
		info.InteractionScriptName = interaction;
		GameObject arrowHolder = Obj("Quest Arrow", cam.transform, new Vector3(0, -0.3f, 1));
		arrowHolder.AddComponent<QuestArrow>();
		Obj("arrow", arrowHolder.transform).AddComponent<MeshRenderer>().enabled = false;
		GameObject lamp = Obj("Headlamp", cam.transform);
		lamp.AddComponent<Light>().intensity = 0;
		lamp.AddComponent<light_control>();
		// The state script is kept so it can be wired to the cameras and the objective after the
		// debriefing camera exists.
		Component stateScript = Add(cam, state);
		Add(cam, audioPlayer);
		// An empty name means the mission has no inventory or interaction script, as Station7
		// passes.
		if (inventory != "") Add(cam, inventory);
		if (interaction != "") Add(cam, interaction);
		cam.AddComponent<OxygenSupply>();
		cam.AddComponent<InertialMovementWO2>();
		cam.AddComponent<FreeMouseLook>();
		cam.AddComponent<MotionBlur>().enabled = false;
		cam.AddComponent<NoiseEffect>().enabled = false;
		cam.AddComponent<GraphicsModule>();
		// Fill runs before the click is assigned, but it never touches AudioSource fields, so
		// clickSound stays the shared source.
		Fill(cam.AddComponent<EscMenu>()).clickSound = click;
		ResumeDialog resume = cam.AddComponent<ResumeDialog>();
		resume.clickSound = click;
		resume.enabled = false;
		cam.AddComponent<QuickHelp>();
		// MissionBriefing's Start looks up LevelInfo, OxygenSupply, QuickHelp and FreeMouseLook on
		// this same object, and all of them are added here.
		cam.AddComponent<MissionBriefing>().clickSound = click;
		MiniMap map = Fill(cam.AddComponent<MiniMap>());
		map.GoalLabel = "Airlock";
		map.GoalLocation = new Vector2(100, 120);
		cam.AddComponent<ModuleInfo>();
		Fill(cam.AddComponent<Achievements>());
		ExtremeCongrats congrats = Fill(cam.AddComponent<ExtremeCongrats>());
		// The prefab is filled by name and then given a ParticleEmitter on the prefab object
		// itself. Station6 loads the same prefab without adding one.
		congrats.explosionPrefab = Engine.Prefab("Explosion");
		congrats.explosionPrefab.AddComponent<ParticleEmitter>();
		cam.AddComponent<Alert>();
		cam.AddComponent<GlowEffect>();
		cam.AddComponent<Visor>();

		GameObject debriefing = Obj("Debriefing Camera");
		debriefing.AddComponent<Camera>();
		// The game-over script is added by name to the debriefing camera and given a click source
		// of its own. The camera starts inactive, and the state script holds it through
		// debriefingCamera.
		Set(Add(debriefing, gameOver), "clickSound", Audio(debriefing, Clip("click", 0.1f)));
		debriefing.active = false;
		// Set is used because the state script's type differs by mission; each state script must
		// declare mainCamera, debriefingCamera and LOC_OF_OBJECTIVE_1 fields, or Set throws.
		Set(stateScript, "mainCamera", cam);
		Set(stateScript, "debriefingCamera", debriefing);
		Set(stateScript, "LOC_OF_OBJECTIVE_1", quest.transform);

		// The station's named modules, each with its information trigger.
		GameObject triggers = Obj("InformationTriggers");
		for (int i = 0; i < Modules.Length; i++)
		{
			// Five modules to a row, 60 apart: x = 60 * (i % 5 - 2) runs from -120 to 120, and z =
			// 100 + 60 * (i / 5) runs from 100 to 280. For example, jemInfo at i = 7 lands at (0,
			// 0, 160).
			GameObject module = Obj(Modules[i], triggers.transform, new Vector3(60 * (i % 5 - 2), 0, 100 + 60 * (i / 5)));
			// Each module is a 12-unit trigger tagged InfoTrigger, with a renderer and a
			// VisibilityReporter.
			module.tag = "InfoTrigger";
			Box(module, 12, true);
			module.AddComponent<MeshRenderer>();
			module.AddComponent<VisibilityReporter>();
		}
		// Returns the Main Camera, which each mission then extends with its own scripts.
		return cam;
	}

	// The airlock's two zones: leaving the outer one leaves the airlock, entering the inner one comes back.
	internal static void Airlock(string exit, string entry)
	{
		// Both zones are centred on the origin, so the 4-unit entry box lies inside the 12-unit
		// exit box.
		Zone(exit, Vector3.zero, 12);
		Zone(entry, Vector3.zero, 4);
	}

	private static void Station7()
	{
		// Mission 7 has no inventory or interaction script, and it uses the shared GameOver
		// script.
		GameObject cam = Player(7, "State7", "AudioPlayer7", "", "", "GameOver");
		// The abort dialog gets the camera's shared Click source, then is disabled just below
		// through the Behaviour cast.
		Set(Add(cam, "AbortMissionDialog7"), "clickSound", cam.transform.Find("Click").audio);
		((Behaviour)cam.GetComponent("AbortMissionDialog7")).enabled = false;
		Airlock("AirlockExitTrigger7", "AirlockEntryTrigger7");
	}

	/// <summary>
	/// Each row pairs a tool's object name with its display name; there are 11 rows.
	/// </summary>
	private static readonly string[,] Tools = { { "Ggun", "Grease Gun" }, { "ratchet", "Ratchet" }, { "hammer", "Hammer" },
		{ "wrench", "Wrench" }, { "helmet", "Helmet" }, { "tether", "Tether" }, { "IR_camera", "IR Camera" }, { "PGT", "Pistol Grip Tool" },
		{ "space_measure_tool_1", "Measuring Tool" }, { "multimeter", "Multimeter" }, { "comm_tool", "Communication Tool" } };

	private static void Station3()
	{
		GameObject cam = Player(3, "State3", "AudioPlayer3", "Inventory3", "Interaction3", "GameOver3");
		// 1 << 8 = 256 selects layer 8 alone, the layer that the tools are put on below.
		cam.GetComponent<Interaction3>().layerMask = 1 << 8;
		Set(Add(cam, "AbortMissionDialog3"), "clickSound", cam.transform.Find("Click").audio);
		((Behaviour)cam.GetComponent("AbortMissionDialog3")).enabled = false;
		Airlock("AirlockExitTrigger3", "AirlockEntryTrigger3");

		// The tools drift in random zones about the airlock.
		GameObject zones = Obj("RandomZones");
		for (int i = 0; i < 3; i++)
			Obj("zone" + (i + 1), zones.transform, new Vector3(30 * (i - 1), 0, 25)).transform.localScale = new Vector3(16, 8, 16);
		for (int i = 0; i < Tools.GetLength(0); i++)
		{
			GameObject tool = Obj(Tools[i, 0]);
			tool.tag = "Minimap Item";
			// Layer 8 makes the tool pickable by Interaction3's mask, and the tag shows it on the
			// minimap.
			tool.layer = 8;
			Box(tool, 1, false);
			tool.AddComponent<MeshRenderer>();
			tool.AddComponent<Rigidbody>();
			ToolState state = Fill(tool.AddComponent<ToolState>());
			// Set after Fill; toolName is a string, so Fill would not have touched it anyway.
			state.toolName = Tools[i, 1];
		}
	}

	internal static Animation Anim(GameObject go, params string[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		// Every named clip lasts 3 seconds; anim.clip itself is left unset.
		foreach (string clip in clips) anim.clips.Add(new AnimationClip { name = clip, length = 3 });
		return anim;
	}

	// A cinch on S6: its buckle (Cinch_strap), the strap it holds (strapW2a), its sparkles and its solar array.
	private static GameObject Cinch(Transform s6, string name, Vector3 position)
	{
		GameObject holder = Obj(name, s6, position);
		GameObject buckle = Obj("Cinch_strap", holder.transform);
		buckle.layer = 8;
		Box(buckle, 1, false);
		Anim(buckle, "unlock");
		GameObject strap = Obj("strapW2a", buckle.transform, new Vector3(0, 2, 0));
		strap.layer = 8;
		strap.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		// A 10-unit box on an object scaled by 0.1 spans about 1 unit in world space, matching the
		// buckle's box when the parents are unscaled.
		Box(strap, 10, false);
		strap.AddComponent<SkinnedMeshRenderer>();
		Emitter("Sparkles", buckle.transform);
		Emitter("SecondarySparkles", buckle.transform);
		GameObject array = Obj("solarArray", holder.transform, new Vector3(0, 0, 5));
		Anim(array, "open", "extend");
		// CinchState lives on the buckle and points at the holder's solarArray sibling.
		buckle.AddComponent<CinchState>().solarArray = array;
		// Each cinch has its own AtWorkSite trigger, 3 units toward the player from the holder, so
		// two objects share that name.
		Zone("AtWorkSite", new Vector3(0, 0, -3), 4, holder.transform);
		return holder;
	}

	private static void Station2()
	{
		GameObject cam = Player(2, "State2", "AudioPlayer2", "Inventory2", "Interaction2", "GameOver");
		cam.GetComponent<Interaction2>().layerMask = 1 << 8;
		GameObject s6 = Obj("S6_model", null, new Vector3(0, 0, 40));
		// The 40-unit trigger centred at z = 38 spans z 18 to 58, which takes in the S6 model at z
		// = 40.
		Zone("AtS6Trigger", new Vector3(0, 0, 38), 40);
		GameObject cinch1 = Cinch(s6.transform, "Cinch1", new Vector3(-15, 0, 0));
		// Local to S6, the two cinches sit at world (-15, 0, 40) and (15, 0, 40).
		GameObject cinch2 = Cinch(s6.transform, "Cinch2", new Vector3(15, 0, 0));
		// Only the first cinch's array gets play_animation_testing.
		cinch1.transform.Find("solarArray").gameObject.AddComponent<play_animation_testing>();
		State2 state = cam.GetComponent<State2>();
		// This finds the zone by name, which relies on only one AtS6Trigger existing in the scene.
		state.LOC_OF_OBJECTIVE_1 = GameObject.Find("AtS6Trigger").transform;
		state.LOC_OF_OBJECTIVE_2 = cinch1.transform;
		state.LOC_OF_OBJECTIVE_3 = cinch2.transform;
	}

	// A target that Interaction's ray picks by name.
	internal static GameObject Target(string name, Vector3 position, Transform parent = null)
	{
		// Layer 8 with a solid box is what lets the missions' layer-8 interaction rays hit the
		// target.
		GameObject target = Obj(name, parent, position);
		target.layer = 8;
		Box(target, 1, false);
		return target;
	}

	// The torn array sits at the work area the arm reaches (the coordinates WorkAreaTrigger moves itself to).
	private static void Station4()
	{
		GameObject cam = Player(4, "State4", "AudioPlayer4", "Inventory4", "Interaction4", "GameOver");
		cam.GetComponent<Interaction4>().layerMask = 1 << 8;
		Vector3 site = new Vector3(-129.7278f, 3.4f, 39.58435f);

		GameObject arm = Obj("Arm_ride", null, new Vector3(0, 0, 12));
		Anim(arm, "arm_ride", "retract");
		Obj("Foot_hold", arm.transform);
		Emitter("ArmEmbarkEmitter", null, true).transform.position = new Vector3(0, 0, 10);
		Zone("ArmEmbark", new Vector3(0, 0, 10), 4);
		// Scale_fix sits at the same spot as the ArmDebark zone, 20 back from the site.
		Obj("Scale_fix", null, site + new Vector3(0, 0, -20));
		GameObject danger = Zone("DangerZone", site + new Vector3(0, 0, 8), 3);
		danger.active = false;
		// The danger zone is made inactive and handed to ArmDebark through its dangerzone field.
		Zone("ArmDebark", site + new Vector3(0, 0, -20), 4).GetComponent<ArmDebark>().dangerzone = danger;
		// A size-1 box scaled by 8 gives an 8-unit trigger around the site.
		Zone("WorkAreaTrigger", site, 1).transform.localScale = new Vector3(8, 8, 8);

		GameObject panel = Obj("Cut_solar_5b", null, site + new Vector3(0, 0, 6));
		Anim(panel, "L_move", "R_move");
		ArrayState array = panel.AddComponent<ArrayState>();
		array.emitterL1 = Emitter("EmitterL1", panel.transform).particleEmitter;
		array.emitterL2 = Emitter("EmitterL2", panel.transform).particleEmitter;
		array.emitterR1 = Emitter("EmitterR1", panel.transform).particleEmitter;
		array.emitterR2 = Emitter("EmitterR2", panel.transform).particleEmitter;
		foreach (string cuff in new[] { "Cuff_left", "Cuff_right", "Cuff_center" })
			Obj(cuff, panel.transform).AddComponent<MeshRenderer>().enabled = false;
		// The cuff targets sit at y +1 and the rope targets at y -1, 2 to either side and 3 ahead
		// of the site. They have no parent, so these are world positions.
		Target("CuffLeftCollider", site + new Vector3(-2, 1, 3));
		Target("CuffRightCollider", site + new Vector3(2, 1, 3));
		Target("RopeLeftCollider", site + new Vector3(-2, -1, 3));
		Target("RopeRightCollider", site + new Vector3(2, -1, 3));

		State4 state = cam.GetComponent<State4>();
		state.LOC_OF_OBJECTIVE_1 = arm.transform;
		state.LOC_OF_OBJECTIVE_2 = panel.transform;
	}

	internal static Material Movie(string name)
	{
		return new Material { name = name, mainTexture = new MovieTexture { name = name } };
	}

	private static void Station5()
	{
		GameObject cam = Player(5, "State5", "AudioPlayer5", "Inventory5", "Interaction5", "GameOver");
		cam.GetComponent<Interaction5>().layerMask = 1 << 8;
		GameObject armCamera = Obj("Arm Camera", cam.transform);
		armCamera.AddComponent<Camera>();
		// One inactive arm camera is shared by the Multimeter and the Communicator.
		armCamera.active = false;

		Multimeter meter = cam.AddComponent<Multimeter>();
		// 1 << 9 = 512 selects layer 9, the switch box's layer, while Interaction5 rays only layer
		// 8, where the switch colliders are.
		meter.layer_mask = 1 << 9;
		meter.arm_camera = armCamera;
		meter.mm_model = Obj("Multimeter Model", cam.transform);
		Obj("Arm_MM:Layer2", meter.mm_model.transform);
		// The meter's model is hidden and the script disabled until something turns them on.
		meter.mm_model.SetActiveRecursively(false);
		meter.enabled = false;

		Communicator com = Fill(cam.AddComponent<Communicator>());
		com.static_movie = Movie("static");
		com.no_xmit_movie = Movie("no transmission");
		com.congrats_movie = Movie("congratulations");
		com.xmit_movie = Movie("transmission");
		com.arm_camera = armCamera;
		com.com_model = Obj("Communicator Model", cam.transform);
		com.com_screen_top = Obj("Screen Top", com.com_model.transform);
		// The screens use the very Material objects stored in the Communicator's fields: static on
		// top and no transmission below.
		com.com_screen_top.AddComponent<MeshRenderer>().material = com.static_movie;
		Audio(com.com_screen_top);
		com.com_screen_bottom = Obj("Screen Bottom", com.com_model.transform);
		com.com_screen_bottom.AddComponent<MeshRenderer>().material = com.no_xmit_movie;
		com.com_model.SetActiveRecursively(false);
		com.enabled = false;

		GameObject antenna = Obj("L6_antenna", null, new Vector3(0, 0, 30));
		Emitter("Sparkles", antenna.transform, true);
		Zone("AntennaLocation", new Vector3(0, 0, 30), 8);
		Zone("SwitchesLocation", new Vector3(0, 0, 37), 4);
		GameObject box = Obj("switch_box1_w_ant1b", null, new Vector3(0, 0, 40));
		box.layer = 9;
		Box(box, 2, false);
		for (int i = 1; i <= 5; i++)
		{
			// For i = 1 to 5, the local x of i - 3 runs from -2 to 2.
			Anim(Obj("L6_switch_" + i, box.transform, new Vector3(i - 3, 1.5f, -1)), "on", "off");
			// The colliders sit at world (i - 3, 1.5, 39), the same place as the switches when the
			// box at z = 40 is unscaled (local z -1 gives 39). For example, SW1Collider is at (-2,
			// 1.5, 39), and its 0.5 scale gives a 0.5-unit box.
			Target("SW" + i + "Collider", new Vector3(i - 3, 1.5f, 39)).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		}
		box.AddComponent<Switches>();

		State5 state = cam.GetComponent<State5>();
		state.LOC_OF_OBJECTIVE_1 = antenna.transform;
		state.LOC_OF_OBJECTIVE_2 = box.transform;
		// The second and third objectives both point at the switch box.
		state.LOC_OF_OBJECTIVE_3 = box.transform;
	}

	private static void Station1()
	{
		// Mission 1 uses the unnumbered AudioPlayer and Interaction scripts, and it has only an
		// exit zone, with no entry zone.
		GameObject cam = Player(1, "State1", "AudioPlayer", "Inventory1", "Interaction", "GameOver");
		cam.GetComponent<Interaction>().layerMask = 1 << 8;
		Zone("AirlockExitTrigger", Vector3.zero, 12);
		// P6AnimationHandler goes on the arm object that carries the five clips.
		Anim(Obj("Arm_motion_L1", null, new Vector3(10, 0, 40)), "Move", "Move_hold_1", "Move_hold_2", "Move_mount", "Move_retract")
			.gameObject.AddComponent<P6AnimationHandler>();
		Zone("ApproachS5Trigger", new Vector3(0, 0, 25), 20);
		// The approach zone spans z 15 to 35 and the at-S5 zone spans z 37 to 47.
		Zone("AtS5Trigger", new Vector3(0, 0, 42), 10);

		// S5 with the four bolts that hold S6, each under its own parent with its sparkles.
		GameObject s5 = Obj("s5", null, new Vector3(0, 0, 40));
		Anim(s5, "impact");
		for (int i = 0; i < 4; i++)
		{
			// Bolts 1 to 4 land at (-2, 1), (2, 1), (-2, -1) and (2, -1) around S5's centre.
			GameObject holder = Obj("Bolt" + (i + 1), s5.transform, new Vector3(i % 2 == 0 ? -2 : 2, i < 2 ? 1 : -1, 0));
			Anim(holder, "insert", "impact");
			Emitter("Sparkles", holder.transform);
			// All four targets share the name bolt_S6_uv; BoltState.parent tells them apart by
			// their holder.
			Target("bolt_S6_uv", Vector3.zero, holder.transform).AddComponent<BoltState>().parent = holder;
		}
		// Only Bolt1 gets play_animation.
		s5.transform.Find("Bolt1").gameObject.AddComponent<play_animation>();

		// The zone the arm sweeps, with the two dimensions to measure.
		GameObject zone = Zone("MeasurementZoneTrigger", new Vector3(0, 0, 45), 4);
		// The object is renamed after Zone names it, so the script component is still
		// MeasurementZoneTrigger but the object is found as MeasurementZone.
		zone.name = "MeasurementZone";
		for (int i = 0; i < 2; i++)
		{
			// Arrow1 sits 4 back (world z = 41) and Arrow2 at the zone's centre (z = 45); each
			// DimensionArrow target sits at its arrow's origin.
			GameObject arrow = Target("DimensionArrow", Vector3.zero, Obj("Arrow" + (i + 1), zone.transform, new Vector3(0, 0, i == 0 ? -4 : 0)).transform);
			arrow.AddComponent<MeshRenderer>().enabled = false;
			arrow.AddComponent<DimensionArrowState>();
			Emitter("Sparkles", arrow.transform);
		}
		Obj("S6_install 1", Obj("base8", null, new Vector3(0, 0, 46)).transform).AddComponent<MeshRenderer>();
		// Both S6_install objects are at z = 46: the one under base8 is shown and the loose one is
		// hidden.
		Obj("S6_install", null, new Vector3(0, 0, 46)).AddComponent<MeshRenderer>().enabled = false;

		Anim(Zone("trigger1", new Vector3(20, 0, 0), 4), "place");
		cam.GetComponent<State1>().LOC_OF_OBJECTIVE_1 = s5.transform;
	}

	// The SPHERES experiment: the player steers Sphere1; the Main Camera holds the terminal.
	private static void Station6()
	{
		// Mission 6 does not use Player: the camera and the player are separate objects, and
		// Sphere1 carries the player scripts.
		GameObject cam = Obj("Main Camera", null, new Vector3(0, 2, -6));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		GameObject overhead = Obj("Overhead Camera", null, new Vector3(0, 10, 0));
		overhead.AddComponent<Camera>();

		GameObject sphere = Obj("Sphere1");
		// Sphere1 is put on layer 2, Ignore Raycast, as the Main Camera is in the other missions.
		sphere.layer = 2;
		AudioSource click = Audio(Obj("Click", sphere.transform), Clip("click", 0.1f));
		Box(sphere, 0.5f, false);
		sphere.AddComponent<Rigidbody>();
		Audio(sphere);
		sphere.AddComponent<User>();
		LevelInfo info = sphere.AddComponent<LevelInfo>();
		info.EVANum = 6;
		info.StateScriptName = "State6";
		info.AudioPlayerName = "AudioPlayer6";
		// Set by hand here; these names must match the State6 and AudioPlayer6 components added
		// below.
		info.InventoryScriptName = info.InteractionScriptName = "";
		State6 state = sphere.AddComponent<State6>();
		Fill(sphere.AddComponent<AudioPlayer6>());
		sphere.AddComponent<OxygenSupply>();
		sphere.AddComponent<InertialMovementWO2>();
		sphere.AddComponent<FreeMouseLook>();
		sphere.AddComponent<GraphicsModule>();
		Fill(sphere.AddComponent<EscMenu>()).clickSound = click;
		sphere.AddComponent<TestSuite>().enabled = false;
		Experiment6 experiment = sphere.AddComponent<Experiment6>();
		experiment.enabled = false;
		Followers followers = sphere.AddComponent<Followers>();
		// TestSuite, Experiment6 and Followers all start disabled; Followers is already wired to
		// the leader and its two followers.
		followers.enabled = false;
		followers.leader = sphere.transform;
		followers.followers = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			// The followers sit at (-1, 2, -1) and (1, 2, -1) and start inactive.
			GameObject follower = Obj("Sphere" + (i + 2), null, new Vector3(i * 2 - 1, 2, -1));
			follower.AddComponent<MeshRenderer>();
			follower.active = false;
			followers.followers[i] = follower.transform;
		}
		ExtremeCongrats congrats = Fill(sphere.AddComponent<ExtremeCongrats>());
		congrats.explosionPrefab = Engine.Prefab("Explosion");
		Fill(sphere.AddComponent<Achievements>());

		cam.AddComponent<TerminalMenu>().clickSound = click;
		// ModuleInfo sits on the camera, and obj_with_user points it at the sphere that holds
		// User.
		cam.AddComponent<ModuleInfo>().obj_with_user = sphere;

		// The course: four obstacles, each with its loop to fly through and its sparkles.
		GameObject[] obstacles = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// Obstacles alternate sides, 4 apart: (-3, 2, 4), (3, 2, 8), (-3, 2, 12) and (3, 2,
			// 16).
			GameObject obs = obstacles[i] = Obj("obs" + (i + 1), null, new Vector3(i % 2 == 0 ? -3 : 3, 2, 4 + 4 * i));
			obs.AddComponent<MeshRenderer>();
			Emitter("Sparkles", obs.transform);
			// Each LoopTrigger is a 1.5-unit trigger at its obstacle's centre, pointing back at
			// that obstacle.
			Zone("LoopTrigger", Vector3.zero, 1.5f, obs.transform).GetComponent<LoopTrigger>().loop = obs;
		}
		experiment.obs1 = obstacles[0];
		experiment.obs2 = obstacles[1];
		experiment.obs3 = obstacles[2];
		experiment.obs4 = obstacles[3];

		GameObject debriefing = Obj("Debriefing Camera");
		debriefing.AddComponent<Camera>();
		debriefing.AddComponent<GameOver6>().clickSound = Audio(debriefing, Clip("click", 0.1f));
		debriefing.active = false;
		state.mainCamera = cam;
		state.overheadCamera = overhead;
		// Fields are assigned directly because State6's type is known here.
		state.debriefingCamera = debriefing;
	}
}
