using UnityEngine;

/// <summary>
/// Spins its object about y. While hatSwitch is set it holds the bus facing front so the hat shows.
/// </summary>
public class IntroBusRot : MonoBehaviour {
	
	public float speed = 60f;
	public bool hatSwitch;
	
	void Update () {
		if (hatSwitch)
		{
			transform.rotation = Quaternion.identity;
		}
		else
		{
			transform.Rotate(0, speed * Time.deltaTime, 0);
		}
	}
}
