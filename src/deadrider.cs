using UnityEngine;

public class deadrider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Faces the main camera every frame, using its own up as the up hint.
		transform.LookAt (Camera.main.transform.position,transform.up);
	}
}
