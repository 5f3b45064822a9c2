using UnityEngine;

[System.Serializable]
public class Rotate_object : MonoBehaviour {
    public float speed = 12f;

    public void Update() {
		// Rotates by speed degrees per second around world X, whatever the object's own
		// orientation.
		transform.Rotate(Vector3.right * speed * Time.deltaTime, Space.World); 
    } // Rotate around the right/x axis
}
