using UnityEngine;

/// <summary>
/// Floats height units above its target.
/// </summary>
public class PlayerTag : MonoBehaviour {
	
	public Transform target;
	public float height = 4f;
	
	void Update () {
		if (target != null)
			transform.position = target.position + Vector3.up * height;
	}
}
