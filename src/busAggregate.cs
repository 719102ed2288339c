/*
 * Each frame moves its object to the mean position of the registered buses; with none registered
 * it stays where it is.
 */
using UnityEngine;

/// <summary>
/// Sits at the centre of the players' buses.
/// </summary>
public class busAggregate : MonoBehaviour {
	
	public static busAggregate main;
	GameObject[] buses = new GameObject[4];
	
	void Awake () {
		main = this;
	}
	
	public void AddBus(GameObject bus, int n)
	{
		// Player numbers run 1 to 4; any other number throws IndexOutOfRangeException.
		buses[n - 1] = bus;
	}
	
	void Update () {
		Vector3 sum = Vector3.zero;
		int count = 0;
		foreach (GameObject bus in buses)
		{
			if (bus != null)
			{
				sum += bus.transform.position;
				count++;
			}
		}
		if (count > 0)
			transform.position = sum / count;
	}
}
