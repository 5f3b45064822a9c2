using System;
using UnityEngine;

/// <summary>
/// Moves the object that this script is attached to inertially, applying forces
/// from the player's input and spending oxygen based on the movement.
/// 
/// Requires an OxygenSupply script attached to the same object. 
/// </summary>

[System.Serializable]
[RequireComponent(typeof(OxygenSupply))]
[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class InertialMovementWO2 : MonoBehaviour {

    public float speed = 20.0f; //Control the acceleration of the MWS
	public bool stopOnCollide = false; //Stop moving after colliding with object?
    private float x = 0.0f, y = 0.0f, z = 0.0f;
	private Vector3 moveDirection = Vector3.zero;
    private OxygenSupply o;

    public void Start() 
    {
       o = (OxygenSupply)gameObject.GetComponent(typeof(OxygenSupply)); 
    }

	public void FixedUpdate() {
	
        // Axis input runs from -1 to 1, and Time.deltaTime is the fixed step here. With speed 20
        // and a 0.02 s step, each axis adds at most 0.4.
        x = Input.GetAxis("Horizontal")*Time.deltaTime*speed;
        z = Input.GetAxis("Vertical")*Time.deltaTime*speed;

		if (Input.GetKey("e"))
            y = (Time.deltaTime)*speed;
        else if (Input.GetKey("q"))
            y = (Time.deltaTime)*speed*(1*-1);
        else
            y = 0;

        moveDirection = new Vector3(x,y,z);

        moveDirection = transform.TransformDirection(moveDirection); 

		rigidbody.AddForce(moveDirection);

        // Cost follows the length of the world-space force, so diagonal input costs more: 0.4 on
        // two axes spends about 0.57.
        o.Spend(moveDirection.magnitude); //spends oxygen amount based on movement speed

        if (Input.GetKey("z"))
            rigidbody.velocity = Vector3.zero;
	}
}
