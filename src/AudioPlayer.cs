/*
 * Plays radio cues by key and draws their captions. Each key, such as "Capcom25", matches a public
 * AudioClip field prefixed s and a caption string prefixed c. AssignClip builds those names and
 * evaluates them at run time through the UnityScript evaluator, for which this class supplies the
 * evaluation domain and imports. Play starts a cue at once or, while the AudioSource is busy,
 * reschedules it after the current clip; OnGUI shows the caption until the clip's length has
 * passed since t.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Scripting;
using UnityScript.Lang;

[Serializable]
public class AudioPlayer : MonoBehaviour, IEvaluationDomainProvider
{
	/// <summary>
	/// Clips are set in the Inspector; the constructor gives the matching c fields their caption
	/// text.
	/// </summary>
	public AudioClip sCapcom19;
	public string cCapcom19;
	public AudioClip sCapcom24;
	public string cCapcom24;
	public AudioClip sCapcom25;
	public string cCapcom25;
	public AudioClip sCapcom26;
	public string cCapcom26;
	public AudioClip sCapcom27;
	public string cCapcom27;
	public AudioClip sCapcom28;
	public string cCapcom28;
	public AudioClip sCapcom29;
	public string cCapcom29;
	public AudioClip sCapcom30;
	public string cCapcom30;
	public AudioClip sCapcom31;
	public string cCapcom31;
	public AudioClip sCapcom32;
	public string cCapcom32;
	public AudioClip sCapcom33;
	public string cCapcom33;
	public AudioClip sCapcom34;
	public string cCapcom34;
	public AudioClip sCapcom35;
	public string cCapcom35;
	public AudioClip sCapcom36;
	public string cCapcom36;
	public AudioClip sCapcom37;
	public string cCapcom37;
	public AudioClip sCapcom38;
	public string cCapcom38;
	public AudioClip sCapcom20;
	public string cCapcom20;
	public AudioClip sCapcom21;
	public string cCapcom21;
	public AudioClip sCapcom39;
	public string cCapcom39;
	public AudioClip sCapcom40;
	public string cCapcom40;
	public AudioClip sCapcom22;
	public string cCapcom22;
	public AudioClip sCapcom41;
	public string cCapcom41;
	public AudioClip sCapcom42;
	public string cCapcom42;
	public AudioClip sCapcom100;
	public string cCapcom100;
	public AudioClip sCapcom43;
	public string cCapcom43;
	public AudioClip sCapcom44;
	public string cCapcom44;
	public AudioClip sCapcom8;
	public string cCapcom8;
	public AudioClip sCapcom45;
	public string cCapcom45;
	public AudioClip sCapcom46;
	public string cCapcom46;
	public AudioClip sCapcom105;
	public string cCapcom105;
	public AudioClip sCapcom102;
	public string cCapcom102;
	public AudioClip sCapcom103;
	public string cCapcom103;
	public AudioClip sCapcom101;
	public string cCapcom101;
	public AudioClip sCapcom104;
	public string cCapcom104;
	public AudioClip sCapcom600;
	public string cCapcom600;
	/// <summary>
	/// Time.time at which the current cue started; Play, DelayPlay and OnGUI all measure from it.
	/// </summary>
	private float t;
	/// <summary>
	/// Holds the result of the User component's GetClosedCaptions, read with ToBool;
	/// SetShowCaptions can replace it.
	/// </summary>
	private object ShowCaptions;
	private string cMsg;
	/// <summary>
	/// cOn means the current cue's caption is showing; display is a separate switch that hides the
	/// box without clearing cOn.
	/// </summary>
	private bool cOn;
	private bool display;
	private object guiSkin;
	protected EvaluationDomain evaluationDomain;
	
	public AudioPlayer()
	{
		this.cCapcom19 = "This is Mission Control, you are cleared to leave the airlock.";
		this.cCapcom24 = "Head up toward the truss sections.";
		this.cCapcom25 = "All right, move to truss section S5";
		this.cCapcom26 = "Looks like you're going the wrong way, head back the other direction.";
		this.cCapcom27 = "Copy that, OK, we are moving truss S6 into position.";
		this.cCapcom28 = "Hold where you are.";
		this.cCapcom29 = "Copy that, moving truss S6 to 30 cm from truss S5.";
		this.cCapcom30 = "Copy that, moving truss S6 to 15 cm.";
		this.cCapcom31 = "Can you verify with your measurement tool that truss S6 is 15 centimeters from truss S5?";
		this.cCapcom32 = "Copy that, moving S6 to contact position.";
		this.cCapcom33 = "Copy that, proceed with securing the truss S6 bolts with your Pistol Grip Tool.";
		this.cCapcom34 = "One bolt down and three to go.";
		this.cCapcom35 = "Good job, just two more bolts.";
		this.cCapcom36 = "All right, just one left.";
		this.cCapcom37 = "We will release the truss from the Canadarm 2.";
		this.cCapcom38 = "Congratulations, you have completed the mission.";
		this.cCapcom20 = "That was a good effort. Take a break and we\'ll try again.";
		this.cCapcom21 = "Astronaut, you\'re running out of oxygen.";
		this.cCapcom39 = "Good. Now take one more measurement.";
		this.cCapcom40 = "Clear the area, Astronaut.";
		this.cCapcom22 = "Make your way out of the airlock and head up toward the truss sections.";
		this.cCapcom41 = "You\'ll need to check the clearances, so head to the end of truss S5.";
		this.cCapcom42 = "You\'re drifting, Astronaut! You need to get back to the work area.";
		this.cCapcom100 = "Press Z to stabilize yourself, then use your minimap to find your way back.";
		this.cCapcom43 = "Use the Tab key to switch between tools.";
		this.cCapcom44 = "Press Enter or Space, or click the mouse to use the currently active tool.";
		this.cCapcom8 = "Press the ESC key for help.";
		this.cCapcom45 = "Astronaut, try using the Pistol Grip Tool for this task.";
		this.cCapcom46 = "Astronaut, you\'ll have to use the Measuring Tool for this task.";
		this.cCapcom105 = "Astronaut, the sparkles will help you.";
		this.cCapcom102 = string.Empty;
		this.cCapcom103 = string.Empty;
		this.cCapcom101 = string.Empty;
		this.cCapcom104 = string.Empty;
		this.cCapcom600 = "Objective Complete";
		this.t = Time.time;
		this.cMsg = string.Empty;
		this.cOn = false;
		this.display = true;
	}
	
	public void Start()
	{
		this.guiSkin = Resources.Load("StationSkin");
		// The User component is fetched by name and called dynamically, so it must sit on the same
		// GameObject.
		Component user = this.gameObject.GetComponent("User");
		this.ShowCaptions = UnityRuntimeServices.Invoke(user, "GetClosedCaptions", new object[0], typeof(MonoBehaviour));
	}
	
	public void Play(object n)
	{
		if (!this.audio.isPlaying)
		{
			this.AssignClip(n);
			this.t = Time.time;
			this.audio.Play();
			// Captions appear only when they are enabled, except that Capcom8 is captioned
			// regardless of the setting; a null or empty caption is never boxed.
			if ((RuntimeServices.ToBool(this.ShowCaptions)) || (RuntimeServices.EqualityOperator(n, "Capcom8")))
			{
				if ((this.cMsg != (string)(null)) && (this.cMsg != string.Empty))
				{
					this.Caption();
				}
			}
		}
		else
		{
			// Busy: the cue is retried later, and the time already played of the current clip is
			// passed along.
			StartCoroutine(this.DelayPlay(n, Time.time - this.t));
		}
	}
	
	public IEnumerator DelayPlay(object n, object dt)
	{
		// Waits for the rest of the current clip plus half a second: a 6 s clip started 2 s ago
		// gives 6 - 2 + 0.5 = 4.5 s. Play then runs again, so if another cue started meanwhile,
		// this one is rescheduled once more.
		yield return new WaitForSeconds(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Subtraction", this.audio.clip.length, dt), 0.5f)));
		this.Play(n);
	}
	
	public void AssignClip(object n)
	{
		// For n = "Capcom25", the texts "sCapcom25" and "cCapcom25" are evaluated in a context
		// built on this component, and the results are coerced to AudioClip and string.
		EvalContext context = new EvalContext(this);
		context.n = n;
		this.audio.clip = (AudioClip)RuntimeServices.Coerce(Evaluator.Eval(context, (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "s", context.n), typeof(string))), typeof(AudioClip));
		this.cMsg = (string)RuntimeServices.Coerce(Evaluator.Eval(context, (string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "c", context.n), typeof(string))), typeof(string));
	}
	
	public void Caption()
	{
		this.cOn = true;
	}
	
	public void SetShowCaptions(object v)
	{
		this.ShowCaptions = v;
	}
	
	public void OnGUI()
	{
		if ((this.cOn) && (this.display))
		{
			GUI.skin = (GUISkin)RuntimeServices.Coerce(this.guiSkin, typeof(GUISkin));
			// Width is 8 pixels per character, centred: a 40-character caption is 320 px wide,
			// starts at Screen.width/2 - 160 and sits 75 px from the top.
			int size = checked(this.cMsg.Length * 8);
			GUI.Box(new Rect(Screen.width / 2 - size / 2, 75, size, 50), RuntimeServices.op_Addition("\n", this.cMsg));
			float elapsed = Time.time - this.t;
			// The caption is cleared once the current clip's length has passed since t, so it
			// lasts about as long as its audio.
			if (elapsed > this.audio.clip.length)
			{
				this.cOn = false;
			}
		}
	}
	
	/// <summary>
	/// Only hides or shows the box; Play and OnGUI keep switching captions on and off while it is
	/// hidden.
	/// </summary>
	public void ToggleDisplay()
	{
		this.display = !this.display;
	}
	
	public void Main()
	{
	}
	
	/// <summary>
	/// Created on first use and then reused for every later evaluation.
	/// </summary>
	public EvaluationDomain GetEvaluationDomain()
	{
		return this.evaluationDomain ?? (this.evaluationDomain = new EvaluationDomain());
	}
	
	/// <summary>
	/// Namespaces visible to the evaluated expressions.
	/// </summary>
	public string[] GetImports()
	{
		return (new string[] {
				"UnityEngine",
				"System.Collections"});
	}
	
	[Serializable]
	public class EvalContext : EvaluationContext
	{
		public object n;
		
		public EvalContext(IEvaluationDomainProvider container) : base(container)
		{
		}
	}
}
