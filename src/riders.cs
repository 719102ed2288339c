using UnityEngine;

/// <summary>
/// Riders head for target, which each checkpoint sets as it starts.
/// </summary>
public class riders : MonoBehaviour {
	
	public static Vector3 target;
	public float speed = 10f;
	
	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
	}
}
