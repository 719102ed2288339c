using UnityEngine;

/// <summary>
/// The lava bus's blast: pushes each body entering it up and away, except its own bus.
/// </summary>
public class lavapush : MonoBehaviour {
	
	public mdrive1 excludePlayer;
	public float force = 30f;
	
	void OnTriggerEnter(Collider other)
	{
		Rigidbody rb = other.attachedRigidbody;
		if (rb == null || (excludePlayer != null && rb.gameObject == excludePlayer.gameObject))
			return;
		
		Vector3 away = rb.position - transform.position;
		away.y = 0;
		rb.velocity += (away.normalized + Vector3.up) * force;
	}
}
