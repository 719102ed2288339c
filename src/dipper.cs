/*
 * Moves the rigidbody down one unit per second on each physics step.
 */
using UnityEngine;

public class dipper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		rigidbody.MovePosition(rigidbody.position + Vector3.down * Time.fixedDeltaTime);
	}
}
