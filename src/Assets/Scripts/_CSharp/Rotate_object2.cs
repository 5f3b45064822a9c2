/*
 * Resets time scale to 1 at start, then spins about world up at speed degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class Rotate_object2 : MonoBehaviour {
    public float speed = 12f;

    public void Start() {
		Time.timeScale = 1; 
    }

    public void Update() {
		transform.Rotate(Vector3.up * speed * Time.deltaTime, Space.World); 
    } // Rotate around the up/y axis
}
