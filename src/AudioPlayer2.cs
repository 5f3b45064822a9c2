/*
 * Plays a spoken clip and shows its caption, both picked by a name suffix such as "Capcom10".
 * AssignClip evaluates the field names "s" + n and "c" + n through the UnityScript evaluator, with
 * this component as the evaluation domain provider. Play defers itself through DelayPlay while
 * another clip is sounding, so overlapping requests play one after another. OnGUI draws the
 * caption while cOn and display are both set, and clears cOn once the clip's length has passed
 * since t.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using UnityScript.Scripting;

[Serializable]
public class AudioPlayer2 : MonoBehaviour, IEvaluationDomainProvider
{
	public AudioClip sCapcom9;

	public string cCapcom9;

	public AudioClip sCapcom10;

	public string cCapcom10;

	public AudioClip sCapcom11;

	public string cCapcom11;

	public AudioClip sCapcom12;

	public string cCapcom12;

	public AudioClip sCapcom13;

	public string cCapcom13;

	public AudioClip sCapcom14;

	public string cCapcom14;

	public AudioClip sCapcom16;

	public string cCapcom16;

	public AudioClip sCapcom17;

	public string cCapcom17;

	public AudioClip sCapcom18;

	public string cCapcom18;

	public AudioClip sCapcom101;

	public string cCapcom101;

	public AudioClip sCapcom80;

	public string cCapcom80;

	public AudioClip sCapcom81;

	public string cCapcom81;

	public AudioClip sCapcom82;

	public string cCapcom82;

	public AudioClip sCapcom19;

	public string cCapcom19;

	public AudioClip sCapcom20;

	public string cCapcom20;

	public AudioClip sCapcom21;

	public string cCapcom21;

	public AudioClip sCapcom22;

	public string cCapcom22;

	public AudioClip sCapcom42;

	public string cCapcom42;

	public AudioClip sCapcom100;

	public string cCapcom100;

	public AudioClip sCapcom8;

	public string cCapcom8;

	public AudioClip sCapcom23;

	public string cCapcom23;

	public AudioClip sCapcom600;

	public string cCapcom600;

	/// <summary>
	/// Time the current clip started; DelayPlay uses it to work out the remaining playback time and
	/// OnGUI uses it to expire the caption.
	/// </summary>
	private float t;

	/// <summary>
	/// Value returned by the User component's GetClosedCaptions, or one set through
	/// SetShowCaptions; it is only read through ToBool.
	/// </summary>
	private object ShowCaptions;

	private string cMsg;

	private bool cOn;

	private bool display;

	private object guiSkin;

	protected EvaluationDomain evaluationDomain;

	public AudioPlayer2()
	{
		cCapcom9 = "Make your way toward truss section S6.";
		cCapcom10 = "You're getting close. You're looking for two blue restraints.";
		cCapcom11 = "We need you to take them off so we can unfurl the solar arrays.";
		cCapcom12 = "Good work. Now grab that cinch.";
		cCapcom13 = "Head over to the other one while we unfurl this solar array.";
		cCapcom14 = "OK. The array is free. Grab the cinch and we'll handle it from there.";
		cCapcom16 = "Looks like you found one. Use your hands to undo the cinch.";
		cCapcom17 = "OK, you're in position. Release the cinch.";
		cCapcom18 = "That was some nice work, Astronaut. Come back after the array has unfurled.";
		cCapcom101 = string.Empty;
		cCapcom80 = string.Empty;
		cCapcom81 = string.Empty;
		cCapcom82 = string.Empty;
		cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";
		cCapcom20 = "That was a good effort. Take a break and we'll try again.";
		cCapcom21 = "Astronaut, you're running out of oxygen.";
		cCapcom22 = "Make your way out of the airlock and head up toward the truss sections.";
		cCapcom42 = "You're drifting, Astronaut! You need to get back to the work area.";
		cCapcom100 = "Press Z to stabilize yourself, then use your minimap to find your way back.";
		cCapcom8 = "Press the ESC key for help.";
		cCapcom23 = "Astronaut, use your hands for this task.";
		cCapcom600 = "Objective Complete";
		t = Time.time;
		cMsg = string.Empty;
		cOn = false;
		display = true;
	}

	public void Start()
	{
		guiSkin = Resources.Load("StationSkin");
		// The method is called by name on the "User" component of this GameObject.
		ShowCaptions = UnityRuntimeServices.Invoke(gameObject.GetComponent("User"), "GetClosedCaptions", new object[0], typeof(MonoBehaviour));
	}

	public void Play(object n)
	{
		if (!audio.isPlaying)
		{
			AssignClip(n);
			t = Time.time;
			audio.Play();
			// Captions appear only when ShowCaptions is truthy, except that "Capcom8" is always
			// captioned.
			if (!RuntimeServices.ToBool(ShowCaptions) && !RuntimeServices.EqualityOperator(n, "Capcom8"))
			{
				return;
			}
			if (!(cMsg != null))
			{
				return;
			}
			// A null or empty caption shows no box; the four Capcom101/80/81/82 entries have empty
			// text, so they play without a caption.
			if (!(cMsg != string.Empty))
			{
				return;
			}
			Caption();
		}
		else
		{
			// Example: a 4-second clip started at t=10 and Play is called at 11, so dt=1 and the
			// wait is 4-1+0.5=3.5 s. After the wait, Play checks isPlaying again and may defer
			// once more.
			StartCoroutine_Auto(DelayPlay(n, Time.time - t));
		}
	}

	public IEnumerator DelayPlay(object n, object dt)
	{
		// The clip length is read when the coroutine starts, so it is the length of the clip that
		// is playing at that moment.
		yield return new WaitForSeconds(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Subtraction", audio.clip.length, dt), 0.5f)));
		Play(n);
	}

	public void AssignClip(object n)
	{
		ClipContext clipContext = new ClipContext(this);
		clipContext.n = n;
		// n must match an existing sCapcom/cCapcom field pair; for example, "Capcom10" evaluates
		// to the expressions "sCapcom10" and "cCapcom10".
		audio.clip = (AudioClip)RuntimeServices.Coerce(Evaluator.Eval(clipContext, (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "s", clipContext.n), typeof(string))), typeof(AudioClip));
		cMsg = (string)RuntimeServices.Coerce(Evaluator.Eval(clipContext, (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "c", clipContext.n), typeof(string))), typeof(string));
	}

	public void Caption()
	{
		cOn = true;
	}

	public void SetShowCaptions(object v)
	{
		ShowCaptions = v;
	}

	public void OnGUI()
	{
		if (cOn && display)
		{
			GUI.skin = (GUISkin)RuntimeServices.Coerce(guiSkin, typeof(GUISkin));
			// The box is 8 pixels wide per character; a 40-character caption gives a 320-pixel box
			// at x = Screen.width/2 - 160.
			int size = checked(cMsg.Length * 8);
			GUI.Box(new Rect(checked(Screen.width / 2 - size / 2), 75f, size, 50f), RuntimeServices.op_Addition("\n", cMsg));
			float elapsed = Time.time - t;
			// While display is off, this check is skipped, so cOn stays set until a frame is drawn
			// again.
			if (elapsed > audio.clip.length)
			{
				cOn = false;
			}
		}
	}

	public void ToggleDisplay()
	{
		display = !display;
	}

	public void Main()
	{
	}

	/// <summary>
	/// The domain is created lazily and reused by every later evaluation.
	/// </summary>
	public EvaluationDomain GetEvaluationDomain()
	{
		if (evaluationDomain == null)
		{
			evaluationDomain = new EvaluationDomain();
		}
		return evaluationDomain;
	}

	/// <summary>
	/// Namespaces imported into the evaluated expressions.
	/// </summary>
	public string[] GetImports()
	{
		return new string[2] { "UnityEngine", "System.Collections" };
	}

	/// <summary>
	/// Carries the requested suffix n into each evaluation.
	/// </summary>
	[Serializable]
	public class ClipContext : EvaluationContext
	{
		public object n;

		public ClipContext(IEvaluationDomainProvider container) : base(container)
		{
		}
	}
}
