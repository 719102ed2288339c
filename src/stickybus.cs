using UnityEngine;

public class stickybus : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter (Collision other) {
		
		if (other.rigidbody == null) return;
		
		// Stuck objects lose their physics and become children of the bus, so they ride along with
		// it.
		Destroy(other.collider);
		Destroy(other.rigidbody);
		other.transform.parent = transform;
	}
}
