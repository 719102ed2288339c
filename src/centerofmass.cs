using UnityEngine;

/// <summary>
/// Overrides the physics centre of mass with the value set in the inspector.
/// </summary>
public class centerofmass : MonoBehaviour {
	public Vector3 com;

	// Use this for initialization
	void Start () {
		rigidbody.centerOfMass = com;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
