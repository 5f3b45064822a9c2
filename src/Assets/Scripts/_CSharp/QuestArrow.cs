/*
 * Shows a child arrow that points toward a goal transform set through SetGoal, and the g key
 * toggles it. While it is visible, the arrow is re-aimed every frame, and if the goal is gone it
 * hides itself.
 */
using UnityEngine;

[System.Serializable]
public class QuestArrow : MonoBehaviour {
    private Transform goal;
    private Transform arrow;
    private Renderer arrow_renderer;
    private bool visible = false;

    public void Start() {
        arrow = transform.Find("arrow");
        arrow_renderer = GetComponentInChildren<MeshRenderer>();
    }

    public void Update() {
        if (visible) {
            if (goal != null) {
                // point arrow at target
                arrow.LookAt(goal);

                // adjust arrow to point up/away from its forward direction
                arrow.Rotate(270.0f, 0, 0);
            }
            else Toggle(false);
        }

        // toggle display of arrow when desired button is pressed
        if (Input.GetKeyUp ("g")) Toggle();
    }

    public void SetGoal(Transform new_goal) {
        goal = new_goal;
    }

    public void Toggle() {
        Toggle(!visible);
    }

    /// <summary>
    /// Showing needs a goal, so with none the call does nothing, while hiding always works and
    /// disables the renderer.
    /// </summary>
    public void Toggle(bool state) {
        if (state) {
            if (goal != null) {
                visible = true;
                arrow_renderer.enabled = true;
            }
        } else {
            visible = false;
            arrow_renderer.enabled = false;
        }
    }
}
