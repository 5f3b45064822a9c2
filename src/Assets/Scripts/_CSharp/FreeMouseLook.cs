using UnityEngine;

/// <summary>
/// Looks around freely with the mouse, or with I, J, K, L: in microgravity there is no up,
/// so the view turns about its own axes with no limit. EscMenu sets the sensitivities;
/// Realign and AlignWithParent set the view after the player is attached to something.
/// </summary>

[System.Serializable]
public class FreeMouseLook : MonoBehaviour {
    public float sensitivityX = 10.0f;
    public float sensitivityY = 10.0f;
    public float keySensitivity = 6.0f; // degrees a frame, at sensitivity 10, for I, J, K, L

    public void Update() {
        float x = Input.GetAxis("Mouse X") * sensitivityX;
        float y = Input.GetAxis("Mouse Y") * sensitivityY;

        if (Input.GetKey("l")) x += keySensitivity * sensitivityX / 10.0f;
        if (Input.GetKey("j")) x -= keySensitivity * sensitivityX / 10.0f;
        if (Input.GetKey("i")) y += keySensitivity * sensitivityY / 10.0f;
        if (Input.GetKey("k")) y -= keySensitivity * sensitivityY / 10.0f;

        transform.localRotation = transform.localRotation * Quaternion.AngleAxis(x, Vector3.up) * Quaternion.AngleAxis(-y, Vector3.right);
    }

    // Keeps the heading but levels the view with its parent's horizon.
    public void Realign() {
        Vector3 forward = transform.localRotation * Vector3.forward;
        forward.y = 0.0f;
        transform.localRotation = forward.sqrMagnitude > 0.0f ? Quaternion.LookRotation(forward) : Quaternion.identity;
    }

    // Faces the way the parent faces.
    public void AlignWithParent() {
        transform.localRotation = Quaternion.identity;
    }
}
