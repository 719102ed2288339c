/*
 * Moves a kinematic body around an axis through reference, parallel to z, at a fixed radius.
 * Horizontal input slides it around the ring, it advances along world forward at speed plus boost,
 * and it is turned so its up faces the axis. Speed grows 2 per second; AddBoost moves into boost 5
 * per step and boost bleeds at 20 per second. Once the body is no longer kinematic, the lose UI is
 * enabled.
 */
using UnityEngine;

public class spacecar : MonoBehaviour {

	public float radius = 30;//geostationary orbit distance
	public Transform reference;
	public loseui lui;
	
	float speed = 100;
	
	public int AddBoost;
	
	float boost = 0;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (InputP.GetButton("Fire2"))
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		if (InputP.GetButton("Fire1"))
		{
			Application.LoadLevel(ProgressController.WorldName(ProgressController.LastWorld));
		}
	}
	
	void FixedUpdate () {
		
		if (rigidbody.isKinematic)
		{
			
			speed += Time.fixedDeltaTime * 2;
			
			if (AddBoost > 0)
			{
				boost += 5;
				// An AddBoost of 20 is transferred over 4 steps.
				AddBoost -= 5;
			} 
			
			if (boost > 0)
			{
				boost -= Time.fixedDeltaTime * 20;
			} else
			{
				boost = 0;
			}
			
			Vector3 refPos = reference.position;
			// Matching z keeps diff in the xy plane, so normalizing and scaling by radius pins the
			// distance to the axis.
			refPos.z = rigidbody.position.z;
			Vector3 diff = rigidbody.position + Time.fixedDeltaTime * 80 * transform.right * Input.GetAxis("Horizontal") - refPos;
			
			rigidbody.MovePosition(diff.normalized * radius + refPos + Time.fixedDeltaTime * Vector3.forward * (speed + boost));
			
			// Turns up toward -diff, which points at the axis.
			rigidbody.MoveRotation(Quaternion.FromToRotation(transform.up, -diff.normalized) * rigidbody.rotation);
		} else
		{
			lui.enabled = true;
		}
	}
}
