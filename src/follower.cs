/*
 * Rides as the bus's child and yaws with horizontal input while kinematic. On any collision, or on
 * entering any trigger that is not a cowGoal, it costs one fare. Either way it detaches, turns
 * dynamic, keeps the parent's velocity and disables itself.
 */
using UnityEngine;

public class follower : MonoBehaviour {
	
	drive d;
	
	bool fall = false;

	// Use this for initialization
	void Start () {
		d = transform.parent.GetComponent<drive>();
	}
	
	void FixedUpdate () {
		if(rigidbody.isKinematic)
		{
			
			transform.localRotation = Quaternion.Euler(0,270 + 20 * Input.GetAxis("Horizontal"), 0);
		}
	}
	
	void OnCollisionEnter()
	{
		if(!enabled)
			return;
		
		// Velocity is read before unparenting, since it is reached through transform.parent.
		Vector3 speed = transform.parent.rigidbody.velocity;
		fare.main.ForceAddFare(-1);

		transform.parent = null;
		rigidbody.isKinematic = false;
		rigidbody.velocity = speed;
		
		enabled = false;
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(!enabled)
			return;
		
		cowGoal cg = other.gameObject.GetComponent<cowGoal>();
		
		if(cg != null)
		{
			cg.WonCow();
		}
		else
		{
		
		fare.main.ForceAddFare(-1);
		}
		Vector3 speed = transform.parent.rigidbody.velocity;

		transform.parent = null;
		rigidbody.isKinematic = false;
		rigidbody.velocity = speed;
		
		enabled = false;
	}
}
