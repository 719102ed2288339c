using UnityEngine;

public class cowGoal : MonoBehaviour {
	
	public winui wui;
	public int NumCowsToWin = 5;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Each delivered animal counts down. At zero or below the win UI is enabled, and further calls
	/// keep it enabled.
	/// </summary>
	public void WonCow()
	{
		NumCowsToWin--;
		if(NumCowsToWin <= 0)
		{
			wui.enabled = true;
		}
	}
}
