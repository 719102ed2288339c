using UnityEngine;

public class fperson : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Holding right shift turns the view with the axes. Otherwise the axes move it along its
		// negated right and forward.
		if(Input.GetKey(KeyCode.RightShift))
		{
			transform.Rotate(Input.GetAxis("Horizontal") * Vector3.up);
			transform.Rotate(Input.GetAxis("Vertical") * Vector3.right);
		}
		else
		{
			transform.Translate(Input.GetAxis("Horizontal") * -Vector3.right);
			transform.Translate(Input.GetAxis("Vertical") * -Vector3.forward);
		}
	}
}
