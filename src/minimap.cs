using UnityEngine;

/// <summary>
/// Player n's marker is child n-1; it sits at its bus's x and z times scale.
/// </summary>
public class minimap : MonoBehaviour {
	
	public static minimap main;
	public float scale = 0.1f;
	Transform[] buses = new Transform[4];
	
	void Awake () {
		main = this;
	}
	
	public void AddToMap(int n, Transform bus)
	{
		buses[n - 1] = bus;
	}
	
	void Update () {
		for (int i = 0; i < buses.Length; i++)
		{
			if (buses[i] != null && i < transform.childCount)
			{
				Transform marker = transform.GetChild(i);
				marker.localPosition = new Vector3(buses[i].position.x * scale, buses[i].position.z * scale, marker.localPosition.z);
			}
		}
	}
}
