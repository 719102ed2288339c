using UnityEngine;

/// <summary>
/// Follow camera: sits fback units behind its target and fup above it, looking at it. A
/// stationary camera stays where it is.
/// </summary>
public class cam : MonoBehaviour {
	
	public Transform target;
	public float fback = 15f;
	public float fup = 5f;
	public bool stationary;
	
	void Update () {
		if (target == null || stationary)
			return;
		
		transform.position = target.position - target.forward * fback + Vector3.up * fup;
		transform.LookAt(target.position);
	}
}
