/*
 * Draws a small centred dialog asking whether to complete the mission and passes the answer to the
 * State3 component on the same object. Start must run before OnGUI so that state is set.
 * "Complete" (the button or a C key release) dismisses the dialog, marks objective 1 complete and
 * starts the debriefing. "Not Yet" (the button or N) only dismisses it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AbortMissionDialog3 : MonoBehaviour
{
	private int GROUP_WIDTH = 210;

	private int GROUP_HEIGHT = 90;

	private State3 state;

	public AudioSource clickSound;

	public virtual void Start()
	{
		state = (State3)gameObject.GetComponent(typeof(State3));
	}

	public virtual void OnGUI()
	{
		// Subtracting half the group size centres it on screen. Every rect inside the group is
		// relative to its top-left corner.
		GUI.BeginGroup(new Rect(Screen.width / 2 - GROUP_WIDTH / 2, Screen.height / 2 - GROUP_HEIGHT / 2, GROUP_WIDTH, GROUP_HEIGHT));
		GUI.Box(new Rect(0f, 0f, GROUP_WIDTH, GROUP_HEIGHT), "\nComplete the mission?");
		if (GUI.Button(new Rect(10f, 50f, 90f, 25f), "Complete") || Enum.Equals(Event.current.type, EventType.KeyUp) && Event.current.keyCode == KeyCode.C)
		{
			// Consuming the event stops later controls in this GUI pass from acting on the same
			// click or key.
			Event.current.Use();
			clickSound.Play();
			state.DismissAbortDialog();
			state.SetObjective1Complete();
			// The coroutine is started on the State3 component, so it runs under that behaviour
			// and not under this dialog.
			state.StartCoroutine_Auto(state.LoadDebriefingScreen());
		}
		if (GUI.Button(new Rect(110f, 50f, 90f, 25f), "Not Yet") || Enum.Equals(Event.current.type, EventType.KeyUp) && Event.current.keyCode == KeyCode.N)
		{
			Event.current.Use();
			clickSound.Play();
			state.DismissAbortDialog();
		}
		// These underscores are drawn over the two buttons at fixed offsets to mark their keyboard
		// shortcut letters.
		GUI.Label(new Rect(10 + 20, 55f, 90f, 25f), "_");
		GUI.Label(new Rect(110 + 26, 55f, 90f, 25f), "_");
		GUI.EndGroup();
	}

	public virtual void Main()
	{
	}
}
