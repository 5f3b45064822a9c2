using UnityEngine;
using System.Collections;

[System.Serializable]
public class MiniMap : MonoBehaviour {


	public Texture MapImage;
	public Texture PositionIndicator;
	public string GoalLabel;
	public Vector2 GoalLocation;

	private bool activated = true;
	private GameObject origin;
	private object mapItems = null;
	private object state = null;


	public void Start() {

		// Captured once. Items tagged after Start are not drawn.
		mapItems = GameObject.FindGameObjectsWithTag("Minimap Item");

		// Takes whichever mission state exists. If none does, state stays null and the player
		// marker is always drawn.
		state = FindObjectOfType(typeof(State1));
		if (state == null) state = FindObjectOfType(typeof(State2));
		if (state == null) state = FindObjectOfType(typeof(State3));
		if (state == null) state = FindObjectOfType(typeof(State4));
	}

	public Vector2 ProjectToMinimap(object v) {
		// Projects a 3D world location to a corresponding position on the minimap.
		var pc = (Vector3)v - origin.transform.position;

		// Scales by 1.1 and flips z, because GUI y grows downward. Example: an offset of (10, 0,
		// 5) from the origin maps to (28, 2.5) px from the map centre.
		return new Vector2(pc.x * 1.1f + 17, pc.z * (1.1f * -1) + 8);
	}

	public void ToggleDisplay() {

		activated = !activated;
	}

	public void OnGUI() {

		// If there is no origin object:
		if (!origin) {
			
			// Try to set to the quest object:
			origin = GameObject.Find("Quest");
		}

		if (activated) {

			var width = 250;
			var height = width;
			// A 250 px square map, 20 px from the bottom-left corner.
			var ypos = Screen.height - height - 20;
			var xpos = 20;

			GUI.DrawTexture(new Rect(xpos, ypos, width, height), MapImage);
			GUI.Label(new Rect(GoalLocation.x + xpos, GoalLocation.y + ypos, 100, 20), GoalLabel);

			if (mapItems != null) {

				foreach (GameObject mapItem in (IEnumerable)mapItems) {

					// Tags are checked again because they may have changed since Start.
					if (mapItem.tag != "Minimap Item") {

						continue;
					}

					var ppos = ProjectToMinimap(mapItem.transform.position);
					var size = 4;
					GUI.DrawTexture(new Rect(xpos + width / 2 + ppos.x - size / 2, ypos + height / 2 + ppos.y - size / 2, size, size), PositionIndicator);
				}
			}


			// Draws a secondary marker for the player's current location:
			var pc = ProjectToMinimap(camera.transform.position);

			// Calculate the front vector of the player and reduce it to 2 dimensions
			// for 2D rotation and offset it by 90 degrees to begin pointing north (forward)
			var dir = camera.transform.localRotation * Vector3.forward;
			// Facing +z gives Atan2(0, 1) = 0, so the angle is -90.
			var angle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg - 90;
			// Rotate the GUI around the pivot point of the indicator
			GUIUtility.RotateAroundPivot(angle, new Vector2(xpos + width / 2 + pc.x, ypos + height / 2 + pc.y));

			var size2 = 15;

			// The player marker is hidden while the briefing is active. state's type must have an
			// IsBriefingActive method returning bool.
			if (state == null || !(bool)state.GetType().GetMethod("IsBriefingActive").Invoke(state, new object[0]))
				GUI.DrawTexture(new Rect(xpos + width / 2 + pc.x - size2 / 2, ypos + height / 2 + pc.y - size2 / 2, size2, size2), PositionIndicator);
		}
	}

}
