/*
 * When a drive-carrying rigidbody enters, this trigger turns itself off and raises the first child
 * at 5 units per second until its local y reaches zero, then enables that child's collider.
 */
using UnityEngine;

public class corn : MonoBehaviour {
	private bool growCorn;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(growCorn)
		{
			Transform cc = transform.GetChild(0);
			if(cc.localPosition.y < 0)
			{
				cc.Translate(Time.fixedDeltaTime * Vector3.up * 5);
			}
			else
			{
				cc.gameObject.GetComponent<BoxCollider>().enabled = true;
				// Disabling the component stops FixedUpdate, so the growth runs only once.
				enabled = false;
			}
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.attachedRigidbody.gameObject.GetComponent<drive>() != null)
		{
			GetComponent<BoxCollider>().enabled = false;
			growCorn = true;
			transform.GetChild(0).gameObject.SetActive(true);
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.DrawCube(transform.position, Vector3.one * 4);
	}
}
