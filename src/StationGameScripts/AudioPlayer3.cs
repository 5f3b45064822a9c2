/*
 * Plays spoken mission messages and shows their captions. Each message is a pair of fields: an
 * AudioClip named "s" plus an id and a caption string named "c" plus the same id. Play takes the
 * id, and AssignClip resolves both fields by evaluating the built names as script through this
 * component's evaluation domain. If a clip is still playing, the request is retried by a coroutine
 * after the current clip ends. OnGUI shows the caption while the clip is playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using UnityScript.Scripting;

[Serializable]
public class AudioPlayer3 : MonoBehaviour, IEvaluationDomainProvider
{
	/// <summary>
	/// AssignClip finds each message by the field names "s&lt;id&gt;" and "c&lt;id&gt;". A new
	/// message needs both fields with the same suffix, and renaming a field breaks its lookup.
	/// </summary>
	public AudioClip sCapcom19;

	public string cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";

	public AudioClip sCapcom20;

	public string cCapcom20 = "That was a good effort. Take a break and we'll try again.";

	public AudioClip sCapcom21;

	public string cCapcom21 = "Astronaut, you're running out of oxygen.";

	public AudioClip sCapcom47;

	public string cCapcom47 = "Astronaut, you have a quarter tank of oxygen left.";

	public AudioClip sCapcom48;

	public string cCapcom48 = "You should probably start heading back to the airlock.";

	public AudioClip sCapcom1;

	public string cCapcom1 = "Your tools are floating all around the station.";

	public AudioClip sCapcom2;

	public string cCapcom2 = "You should be able to see them on your map as yellow dots.";

	public AudioClip sCapcom3;

	public string cCapcom3 = "Grab as many tools as quickly as you can.";

	public AudioClip sCapcom4;

	public string cCapcom4 = "But save enough oxygen to make it back to the airlock.";

	public AudioClip sCapcom444;

	public string cCapcom444 = "Each tool you collect will grant you a little additional oxygen.";

	public AudioClip sCapcom49;

	public string cCapcom49 = "Aha! You found a grease gun.";

	public AudioClip sCapcom50;

	public string cCapcom50 = "Good work, you got a ratchet.";

	public AudioClip sCapcom51;

	public string cCapcom51 = "Nice job, you've secured a hammer.";

	public AudioClip sCapcom52;

	public string cCapcom52 = "You picked up a wrench.";

	public AudioClip sCapcom53;

	public string cCapcom53 = "Way to go. You found a helmet.";

	public AudioClip sCapcom54;

	public string cCapcom54 = "Excellent. You recovered a tether.";

	public AudioClip sCapcom55;

	public string cCapcom55 = "Great! You found an infrared camera.";

	public AudioClip sCapcom56;

	public string cCapcom56 = "That looks like a Pistol Grip Tool.";

	public AudioClip sCapcom57;

	public string cCapcom57 = "You picked up a Measurement Tool.";

	public AudioClip sCapcom8;

	public string cCapcom8 = "Press the ESC key for help.";

	public AudioClip sCapcom106;

	public string cCapcom106 = "Good. You made it back. Great job out there.";

	public AudioClip sCapcom333;

	public string cCapcom333 = "Do not worry if you can only get one tool. The important thing is to make it back to the airlock to complete the mission.";

	public AudioClip sCapcom502;

	public string cCapcom502 = "As on Earth, grease is used in space to reduce friction between moving parts. The grease gun is used to apply a special, heavy, vacuum stable grease that been designed to operate in the extreme temperature space environment.";

	public AudioClip sCapcom503;

	public string cCapcom503 = "The hammer is a common tool modified for extravehicular use. The handle is wrapped with Velcro to provide a positive grip for the astronaut’s gloved hand and a ring at the end allows for tethering. Its fiberglass shaft and brass head dampen the shock of hammer blows.";

	public AudioClip sCapcom504;

	public string cCapcom504 = "The extravehicular mobility unit (EMU), or spacesuit, provides astronauts with environmental protection, life support, mobility, communications, and visibility while performing space walks. The helmet is made of Lexan polycarbonate.";

	public AudioClip sCapcom505;

	public string cCapcom505 = "The Infrared (IR) camera can record temperature variances from -400 to 1,200 degrees Celsius. IR thermography can provide a means of detecting certain kinds of damage while on orbit.";

	public AudioClip sCapcom506;

	public string cCapcom506 = "The Pistol Grip Tool is a battery powered unit with a tether fitting for attaching tools such as screwdrivers, sockets, and drill bits. It has a two-speed switch, a four-position torque control ring, and a forward/reverse switch.";

	public AudioClip sCapcom507;

	public string cCapcom507 = "The ratchet is another common tool modified for contingency extravehicular activity use. It allows ratcheting in both directions. Its handle is wrapped in Velcro and it has a tether ring on the end of the handle.";

	public AudioClip sCapcom509;

	public string cCapcom509 = "Tether hooks are designed with safety and reliability in mind because they are the primary restraints for astronauts and equipment. Tethers can be made of various materials such as Nomex, Spectra, and Kevlar. The astronaut safety tether is stainless steel cable.";

	public AudioClip sCapcom510;

	public string cCapcom510 = "The adjustable wrench is a common crescent wrench modified for contingency extravehicular activity. It can be used to tighten or loosen any square or hex nut or bolt with a 1-1/8 in. or smaller head. It has a Velcro wrapped handle and a ring at the end for tethering.";

	public AudioClip sCapcom511;

	public string cCapcom511 = "Communication between Earth and space is a critical part of all space missions. The Space Communications and Navigation (SCaN) networks support LORVAVEX’s space missions. Visit https://www.spacecomm.example.";

	public AudioClip sCapcom600;

	public string cCapcom600 = "Objective Complete";

	/// <summary>
	/// Holds the time the current clip started. DelayPlay uses it to work out the remaining wait,
	/// and OnGUI uses it to hide the caption.
	/// </summary>
	private float t = Time.time;

	/// <summary>
	/// This is the boxed result of User.GetClosedCaptions, or a later SetShowCaptions value. It is
	/// tested for truth with ToBool.
	/// </summary>
	private object ShowCaptions;

	private string cMsg = string.Empty;

	/// <summary>
	/// When set, OnGUI draws cMsg. It is cleared once the clip's length has passed.
	/// </summary>
	private bool cOn;

	/// <summary>
	/// This only hides or shows the caption box. It does not change cOn or the audio.
	/// </summary>
	private bool display = true;

	private object guiSkin;

	/// <summary>
	/// This is created lazily by GetEvaluationDomain and reused for every Evaluator.Eval call in
	/// AssignClip.
	/// </summary>
	protected EvaluationDomain _evaluationDomain;

	public virtual void Start()
	{
		guiSkin = Resources.Load("StationSkin");
		ShowCaptions = UnityRuntimeServices.Invoke(gameObject.GetComponent("User"), "GetClosedCaptions", new object[0], typeof(MonoBehaviour));
	}

	/// <summary>
	/// An idle source plays the clip at once. A busy source defers the request. The caption shows
	/// only when captions are enabled, except for "Capcom8", which always gets one. It is also
	/// skipped when the resolved caption text is empty.
	/// </summary>
	public virtual void Play(object n)
	{
		if (!audio.isPlaying)
		{
			AssignClip(n);
			t = Time.time;
			audio.Play();
			if (RuntimeServices.ToBool(ShowCaptions) || RuntimeServices.EqualityOperator(n, "Capcom8"))
			{
				if (cMsg != null && cMsg != string.Empty)
				{
					Caption();
				}
			}
		}
		else
		{
			// The time already elapsed on the current clip is passed in, so the wait covers only
			// what remains.
			StartCoroutine_Auto(DelayPlay(n, Time.time - t));
		}
	}

	public virtual IEnumerator DelayPlay(object n, object dt)
	{
		// The wait is the clip length minus the elapsed time plus 0.5 s. For example, a 4 s clip
		// that is 1.5 s in gives a wait of 4 - 1.5 + 0.5 = 3 s.
		yield return new WaitForSeconds(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Subtraction", audio.clip.length, dt), 0.5f)));
		// If another clip has started by now, Play defers again, so requests keep retrying until
		// the source is free.
		Play(n);
	}

	public virtual void AssignClip(object n)
	{
		// The context carries the id so that the evaluated expressions run against this component.
		ClipEvaluationContext context = new ClipEvaluationContext(this);
		context.n = n;
		// For an id of "Capcom49", this evaluates "sCapcom49" for the clip and then "cCapcom49"
		// for the caption text.
		audio.clip = (AudioClip)RuntimeServices.Coerce(Evaluator.Eval(context, (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "s", context.n), typeof(string))), typeof(AudioClip));
		cMsg = (string)RuntimeServices.Coerce(Evaluator.Eval(context, (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "c", context.n), typeof(string))), typeof(string));
	}

	public virtual void Caption()
	{
		cOn = true;
	}

	public virtual void SetShowCaptions(object v)
	{
		ShowCaptions = v;
	}

	public virtual void OnGUI()
	{
		if (cOn && display)
		{
			GUI.skin = (GUISkin)RuntimeServices.Coerce(guiSkin, typeof(GUISkin));
			// The box width is estimated at 8 px per character of the caption.
			int boxWidth = Extensions.get_length(cMsg) * 8;
			int boxHeight = 50;
			// Wide captions are capped at the screen width minus 400. Each extra whole multiple of
			// that width adds 10 px of height. For example, with a 1200 px screen the cap is 800,
			// and a 250-character caption is 2000 px wide. Then 2000 / 800 = 2, and 2 - 1 = 1
			// extra step, so the box becomes 800 × 60.
			if (boxWidth > Screen.width - 400)
			{
				boxHeight += 10 * (boxWidth / (Screen.width - 400) - 1);
				boxWidth = Screen.width - 400;
			}
			GUI.Box(new Rect(Screen.width / 2 - boxWidth / 2, 75f, boxWidth, boxHeight), RuntimeServices.op_Addition("\n", cMsg));
			float elapsed = Time.time - t;
			// The caption stays up for exactly the clip's length, timed from t as set in Play.
			if (elapsed > audio.clip.length)
			{
				cOn = false;
			}
		}
	}

	public virtual void ToggleDisplay()
	{
		display = !display;
	}

	public virtual void Main()
	{
	}

	public virtual EvaluationDomain GetEvaluationDomain()
	{
		if (_evaluationDomain == null)
		{
			_evaluationDomain = new EvaluationDomain();
		}
		return _evaluationDomain;
	}

	public virtual string[] GetImports()
	{
		// These namespaces are made available to the expressions evaluated in AssignClip.
		return new string[2] { "UnityEngine", "System.Collections" };
	}

	[Serializable]
	public class ClipEvaluationContext : EvaluationContext
	{
		/// <summary>
		/// This is the message id that AssignClip sets before it evaluates the field names.
		/// </summary>
		public object n;

		public ClipEvaluationContext(IEvaluationDomainProvider container) : base(container)
		{
		}
	}
}
