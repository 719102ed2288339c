/*
 * Holds this object 100 units below d while d is airborne above height 300, moving it only upward,
 * and drops it to y = -300 once d is on the ground.
 */
using UnityEngine;

public class climbBuildingLoser : MonoBehaviour 
{
	public drive d;
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (d.transform.position.y > 300f && transform.position.y < d.transform.position.y-100f && !d.IsOnGround)
		{
			transform.position = new Vector3(transform.position.x,d.transform.position.y-100f,transform.position.z);
		}
		else if (d.IsOnGround)
				transform.position = new Vector3(transform.position.x,-300f,transform.position.z);
	}
}
