/*
 * Each frame, moves the object along its local x and z axes by input axis times elapsed time times
 * speed.
 */
using UnityEngine;

[System.Serializable]
public class Move_player : MonoBehaviour {
    public float speed = 5.0f;

    public void Update() {
        float moveLeftRight = Input.GetAxis("Horizontal") * Time.deltaTime * speed;
        float moveUpDown = Input.GetAxis("Vertical") * Time.deltaTime * speed;

        transform.Translate(moveLeftRight, 0.0f, moveUpDown);
    }
}
