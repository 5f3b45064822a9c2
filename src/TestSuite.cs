/*
 * Runs a seven-step control diagnostic in which each test is a hash holding its flags, voice clip
 * names, checklist label and rotation axes. Start builds these, plays two intro clips and chains
 * into BeginNextTest, which announces the next test and marks it active. Update waits for that
 * test's key and either completes it or, if it was rolled as glitchy, runs Glitch, which spins the
 * object and later reactivates the same test. CompleteCurrentTest advances num_tests_completed,
 * ticks the checklist and chains back, so that counter and the single active flag drive the whole
 * sequence.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TestSuite : MonoBehaviour
{
	/// <summary>
	/// Sibling components fetched in Start; the coroutines call audioPlayer and state without null
	/// checks.
	/// </summary>
	private State6 state;

	private AudioPlayer6 audioPlayer;

	private TerminalMenu terminal;

	/// <summary>
	/// Chance from 0 to 1 that a test's first correct keypress glitches instead of completing; 0.2
	/// gives roughly one test in five.
	/// </summary>
	private float GLITCH_CHANCE;

	private int NUM_TESTS;

	/// <summary>
	/// Finished-test count; num_tests_completed + 1 is the current test's index, which Glitch and
	/// BeginNextTest both rely on.
	/// </summary>
	private int num_tests_completed;

	/// <summary>
	/// Hashes addressed by test number 1..NUM_TESTS; index 0 is never filled.
	/// </summary>
	private UnityScript.Lang.Array tests;

	private Vector3 rotation_axes;

	/// <summary>
	/// Degrees per rotation step; GlitchRotate applies it 36 times, a full 360-degree turn that
	/// leaves the object where it started.
	/// </summary>
	private int deg;

	private Camera cam;

	/// <summary>
	/// Viewport fractions (0 to 1) for the checklist's horizontal centre and top edge, turned into
	/// pixels in Start.
	/// </summary>
	private float pos_x;

	private float pos_y;

	private Vector3 listPos;

	private Vector3 screenPos;

	private int list_height;

	private int list_width;

	private int pad;

	private object guiBodyStyle;

	private string checklist;

	public TestSuite()
	{
		GLITCH_CHANCE = 0.2f;
		// Must equal the seven entries in each table built in Start.
		NUM_TESTS = 7;
		num_tests_completed = 0;
		tests = (UnityScript.Lang.Array)(System.Array)new object[0];
		deg = 10;
		pos_x = 0.125f;
		pos_y = 0.675f;
		list_height = 140;
		list_width = 170;
		pad = 8;
		checklist = string.Empty;
	}

	public IEnumerator Start()
	{
		state = (State6)gameObject.GetComponent(typeof(State6));
		audioPlayer = (AudioPlayer6)gameObject.GetComponent(typeof(AudioPlayer6));
		terminal = (TerminalMenu)GameObject.Find("Main Camera").GetComponent("TerminalMenu");
		// Tests are numbered from 1 so test i matches tests[i] and the key checks in Update.
		for (int i = 1; i <= NUM_TESTS; i = checked(i + 1))
		{
			Hash test = new Hash();
			test.Add("active", false);
			tests[i] = test;
			// Rolled once per test per run, so which tests glitch changes between plays.
			bool glitchy = UnityEngine.Random.Range(0f, 1f) < GLITCH_CHANCE;
			RuntimeServices.SetSlice(tests[i], string.Empty, new object[] { "glitchy", glitchy });
		}
		// The last test, Stop Motion, is never glitchy whatever was rolled; its rotation axes are
		// all zero.
		RuntimeServices.SetSlice(tests[NUM_TESTS], string.Empty, new object[] { "glitchy", false });

		string[] whatToDoClips = { "Capcom127", "Capcom129", "Capcom131", "Capcom133", "Capcom136", "Capcom138", "Capcom139" };
		string[] wellDoneClips = { "Capcom128", "Capcom130", "Capcom132", "Capcom132", "Capcom137", "Capcom128", "Capcom132" };
		string[] testStrings = { "[  ] Move Up", "[  ] Move Down", "[  ] Move Left", "[  ] Move Right", "[  ] Move Forward", "[  ] Move Back", "[  ] Stop Motion" };
		Vector3[] axes =
		{
			new Vector3(deg, 0f, 0f),
			new Vector3(deg, 0f, 0f),
			new Vector3(0f, deg, 0f),
			new Vector3(0f, deg, 0f),
			new Vector3(deg, 0f, 0f),
			new Vector3(0f, deg, 0f),
			new Vector3(0f, 0f, 0f)
		};
		// Index k fills test k + 1, so the k-th entries of the four tables belong together.
		for (int k = 0; k < whatToDoClips.Length; k++)
		{
			object test = tests[k + 1];
			RuntimeServices.SetSlice(test, string.Empty, new object[] { "whattodo_clip", whatToDoClips[k] });
			RuntimeServices.SetSlice(test, string.Empty, new object[] { "welldone_clip", wellDoneClips[k] });
			RuntimeServices.SetSlice(test, string.Empty, new object[] { "test_string", testStrings[k] });
			RuntimeServices.SetSlice(test, string.Empty, new object[] { "rotation_axes", axes[k] });
		}

		// Needs test_string set above, and gives OnGUI text before the first test finishes.
		UpdateChecklist();
		cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		guiBodyStyle = Resources.Load("InfoBodyStyle");
		listPos = new Vector3(pos_x, pos_y, 0f);
		// Computed once, so the box keeps its pixel position if the screen size changes later.
		screenPos = cam.ViewportToScreenPoint(listPos);

		audioPlayer.Play("Capcom125");
		// Waits for the length of the clip on this object's audio source before the next line.
		yield return new WaitForSeconds(audio.clip.length);
		audioPlayer.Play("Capcom126");
		yield return new WaitForSeconds(audio.clip.length);
		StartCoroutine_Auto(BeginNextTest());
	}

	public IEnumerator BeginNextTest()
	{
		int next = checked(num_tests_completed + 1);
		if (next <= NUM_TESTS)
		{
			audioPlayer.Play((string)RuntimeServices.GetSlice(tests[next], string.Empty, new object[] { "whattodo_clip" }));
			yield return new WaitForSeconds(audio.clip.length);
			// Set only after the instruction clip, so the key pressed during it is ignored.
			RuntimeServices.SetSlice(tests[next], string.Empty, new object[] { "active", true });
		}
		else
		{
			// Reached once all seven tests are done.
			state.SetObjective1Complete();
			yield return new WaitForSeconds(3f);
			audioPlayer.Play("Capcom140");
			yield return new WaitForSeconds(audio.clip.length + 1f);
			RuntimeServices.SetProperty(GameObject.Find("Main Camera").GetComponent("TerminalMenu"), "enabled", true);
			// Disabling stops Update and OnGUI, so keys no longer reach the tests and the
			// checklist disappears.
			enabled = false;
		}
	}

	public IEnumerator CompleteCurrentTest()
	{
		// Incremented first so num_tests_completed now indexes the test just finished, which
		// UpdateTestString and the welldone lookup rely on.
		num_tests_completed = checked(num_tests_completed + 1);
		// Clearing active at once makes a repeated keypress ignored while the clips play.
		RuntimeServices.SetSlice(tests[num_tests_completed], string.Empty, new object[] { "active", false });
		UpdateTestString();
		UpdateChecklist();
		audioPlayer.Play((string)RuntimeServices.GetSlice(tests[num_tests_completed], string.Empty, new object[] { "welldone_clip" }));
		yield return new WaitForSeconds(audio.clip.length);
		StartCoroutine_Auto(BeginNextTest());
	}

	public IEnumerator Glitch()
	{
		int current = checked(num_tests_completed + 1);
		// Clearing glitchy makes the retry complete; clearing active blocks input while the glitch
		// plays.
		RuntimeServices.SetSlice(tests[current], string.Empty, new object[] { "glitchy", false });
		RuntimeServices.SetSlice(tests[current], string.Empty, new object[] { "active", false });
		// Started, not awaited, so the spin runs alongside the two clips.
		StartCoroutine_Auto(GlitchRotate(current));
		audioPlayer.Play("Capcom134");
		yield return new WaitForSeconds(audio.clip.length + 2f);
		audioPlayer.Play("Capcom135");
		yield return new WaitForSeconds(audio.clip.length);
		RuntimeServices.SetSlice(tests[current], string.Empty, new object[] { "active", true });
	}

	public void Update()
	{
		// Keys map to tests: E 1, Q 2, A or Left 3, D or Right 4, W or Up 5, S or Down 6, Z 7;
		// only the active test reacts, since one test is active at a time.
		if (Input.GetKeyUp(KeyCode.E))
		{
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[1], string.Empty, new object[] { "active" })))
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[1], string.Empty, new object[] { "glitchy" })))
				{
					StartCoroutine_Auto(Glitch());
				}
				else
				{
					StartCoroutine_Auto(CompleteCurrentTest());
				}
			}
		}
		else if (Input.GetKeyUp(KeyCode.Q))
		{
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[2], string.Empty, new object[] { "active" })))
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[2], string.Empty, new object[] { "glitchy" })))
				{
					StartCoroutine_Auto(Glitch());
				}
				else
				{
					StartCoroutine_Auto(CompleteCurrentTest());
				}
			}
		}
		else if (Input.GetKeyUp(KeyCode.A) || Input.GetKeyUp(KeyCode.LeftArrow))
		{
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[3], string.Empty, new object[] { "active" })))
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[3], string.Empty, new object[] { "glitchy" })))
				{
					StartCoroutine_Auto(Glitch());
				}
				else
				{
					StartCoroutine_Auto(CompleteCurrentTest());
				}
			}
		}
		else if (Input.GetKeyUp(KeyCode.D) || Input.GetKeyUp(KeyCode.RightArrow))
		{
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[4], string.Empty, new object[] { "active" })))
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[4], string.Empty, new object[] { "glitchy" })))
				{
					StartCoroutine_Auto(Glitch());
				}
				else
				{
					StartCoroutine_Auto(CompleteCurrentTest());
				}
			}
		}
		else if (Input.GetKeyUp(KeyCode.W) || Input.GetKeyUp(KeyCode.UpArrow))
		{
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[5], string.Empty, new object[] { "active" })))
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[5], string.Empty, new object[] { "glitchy" })))
				{
					StartCoroutine_Auto(Glitch());
				}
				else
				{
					StartCoroutine_Auto(CompleteCurrentTest());
				}
			}
		}
		else if (Input.GetKeyUp(KeyCode.S) || Input.GetKeyUp(KeyCode.DownArrow))
		{
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[6], string.Empty, new object[] { "active" })))
			{
				if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[6], string.Empty, new object[] { "glitchy" })))
				{
					StartCoroutine_Auto(Glitch());
				}
				else
				{
					StartCoroutine_Auto(CompleteCurrentTest());
				}
			}
		}
		else if (Input.GetKeyUp(KeyCode.Z) && RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[7], string.Empty, new object[] { "active" })))
		{
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(tests[7], string.Empty, new object[] { "glitchy" })))
			{
				StartCoroutine_Auto(Glitch());
			}
			else
			{
				StartCoroutine_Auto(CompleteCurrentTest());
			}
		}
	}

	public void OnGUI()
	{
		GUI.skin = (GUISkin)RuntimeServices.Coerce(guiBodyStyle, typeof(GUISkin));
		// Centres the box on screenPos.x and flips y because GUI counts from the top; on 800x600,
		// (0.125, 0.675) gives (100, 405), so the box sits at (15, 195).
		GUI.Box(new Rect(screenPos.x - list_width / 2, Screen.height - screenPos.y, list_width, list_height), checklist);
	}

	public void UpdateTestString()
	{
		object obj = RuntimeServices.GetSlice(tests[num_tests_completed], string.Empty, new object[] { "test_string" });
		// Replaces the four-character box with a tick: "[  ] Move Up".Substring(4) is " Move Up",
		// giving "[+] Move Up".
		obj = RuntimeServices.InvokeBinaryOperator("op_Addition", "[+]", RuntimeServices.Invoke(obj, "Substring", new object[] { 4 }));
		RuntimeServices.SetSlice(tests[num_tests_completed], string.Empty, new object[] { "test_string", obj });
	}

	public void UpdateChecklist()
	{
		checklist = "Diagnostic Test Progress\n\n";
		for (int i = 1; i <= NUM_TESTS; i = checked(i + 1))
		{
			// Rebuilds the whole text each time, one label per line, after the header.
			checklist = (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", checklist, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(tests[i], string.Empty, new object[] { "test_string" }), "\n")), typeof(string));
		}
	}

	public IEnumerator GlitchRotate(object i)
	{
		rotation_axes = (Vector3)RuntimeServices.GetSlice(tests[RuntimeServices.UnboxInt32(i)], string.Empty, new object[] { "rotation_axes" });
		// 36 steps of 0.05 seconds spin the object for about 1.8 seconds.
		for (int step = 0; step < 36; step = checked(step + 1))
		{
			gameObject.transform.Rotate(rotation_axes);
			yield return new WaitForSeconds(0.05f);
		}
	}

	public void Main()
	{
	}
}
