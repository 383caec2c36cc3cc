/*
 * Each physics step adds a force of 10 for every held arrow key, pointing opposite to the arrow:
 * Left pushes toward +x and Up toward -z.
 */
using UnityEngine;

public class ForceInput : MonoBehaviour {
	void FixedUpdate () {
  	 	float xyMove = 10;
	    if (Input.GetKey(KeyCode.LeftArrow))
	    {
	      rigidbody.AddForce(-Vector3.left * xyMove);
	    }
	    if (Input.GetKey(KeyCode.RightArrow))
	    {
	      rigidbody.AddForce(-Vector3.right * xyMove);
	    }
	    if (Input.GetKey(KeyCode.UpArrow))
	    {
	      rigidbody.AddForce(-Vector3.forward * xyMove);
	    }
	    if (Input.GetKey(KeyCode.DownArrow))
	    {
	      rigidbody.AddForce(-Vector3.back * xyMove);
	    }
	}
}
