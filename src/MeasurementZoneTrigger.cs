using System;
using UnityEngine;

/// <summary>
/// The zone that the arm sweeps when it brings S6 to contact. While the player is inside it he
/// is in the way; once he leaves it with the measurements ready, Interaction completes them.
/// </summary>

[Serializable]
public class MeasurementZoneTrigger : MonoBehaviour
{
	private Collider playerCollider;
	private Interaction interaction;
	private bool playerIsInTheWay = false;
	private bool readyToCompleteMeasurements = false;

	public void Start()
	{
		GameObject mainCamera = GameObject.Find("Main Camera");
		this.playerCollider = (Collider)mainCamera.GetComponent(typeof(Collider));
		this.interaction = (Interaction)mainCamera.GetComponent(typeof(Interaction));
	}

	public void OnTriggerEnter(object col)
	{
		// Only the player's own collider counts. Other colliders passing through are ignored.
		if (object.Equals(col, this.playerCollider))
			this.playerIsInTheWay = true;
	}

	public void OnTriggerExit(object col)
	{
		if (object.Equals(col, this.playerCollider))
		{
			this.playerIsInTheWay = false;
			// A deferred completion fires once. The flag is cleared before the coroutine starts.
			// The coroutine runs on Interaction, so it keeps running even if this zone is
			// disabled.
			if (this.readyToCompleteMeasurements)
			{
				this.readyToCompleteMeasurements = false;
				this.interaction.StartCoroutine(this.interaction.CompleteMeasurements());
			}
		}
	}

	public bool GetPlayerIsInTheWay()
	{
		return this.playerIsInTheWay;
	}

	public void SetReadyToCompleteMeasurements(object b)
	{
		// Accepts the boxed bool passed by Interaction's late-bound call.
		this.readyToCompleteMeasurements = Convert.ToBoolean(b);
	}
}
