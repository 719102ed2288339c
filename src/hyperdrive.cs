using UnityEngine;

/// <summary>
/// Holds a drive reference but applies no behaviour.
/// </summary>
public class hyperdrive : MonoBehaviour {
	
	drive d;
	
	// Use this for initialization
	void Start () {
		d = GetComponent<drive>();
	}
	
	void FixedUpdate () {
		
	}
}
