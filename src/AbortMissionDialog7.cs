/*
 * Draws a centred 210 by 90 box that asks whether to complete the mission. It has Complete and Not
 * Yet buttons, which can also be answered by releasing C or N. Both answers consume the event,
 * play the click sound and dismiss the dialog through the State7 found on this object at Start.
 * Complete also calls SetObjective1Complete and starts the debriefing coroutine on that State7.
 */
using System;
using UnityEngine;

[Serializable]
public class AbortMissionDialog7 : MonoBehaviour
{
	private int GROUP_WIDTH;

	private int GROUP_HEIGHT;

	private State7 state;

	public AudioSource clickSound;

	public AbortMissionDialog7()
	{
		GROUP_WIDTH = 210;
		GROUP_HEIGHT = 90;
	}

	public void Start()
	{
		state = (State7)GetComponent(typeof(State7));
	}

	public void OnGUI()
	{
		// The group is centred by subtracting half its size from the screen centre; on a 1024 by
		// 768 screen it starts at (407, 339).
		GUI.BeginGroup(checked(new Rect(Screen.width / 2 - GROUP_WIDTH / 2, Screen.height / 2 - GROUP_HEIGHT / 2, GROUP_WIDTH, GROUP_HEIGHT)));
		GUI.Box(new Rect(0f, 0f, GROUP_WIDTH, GROUP_HEIGHT), "\nComplete the mission?");
		if (GUI.Button(new Rect(10f, 50f, 90f, 25f), "Complete") || (Event.current.type.Equals((object)EventType.KeyUp) && Event.current.keyCode == KeyCode.C))
		{
			Event.current.Use();
			clickSound.Play();
			state.DismissAbortDialog();
			state.SetObjective1Complete();
			state.StartCoroutine_Auto(state.LoadDebriefingScreen());
		}
		if (GUI.Button(new Rect(110f, 50f, 90f, 25f), "Not Yet") || (Event.current.type.Equals((object)EventType.KeyUp) && Event.current.keyCode == KeyCode.N))
		{
			Event.current.Use();
			clickSound.Play();
			state.DismissAbortDialog();
		}
		GUI.Label(new Rect(checked(10 + 20), 55f, 90f, 25f), "_");
		GUI.Label(new Rect(checked(110 + 26), 55f, 90f, 25f), "_");
		GUI.EndGroup();
	}

	public void Main()
	{
	}
}
