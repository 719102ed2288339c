using UnityEngine;

public class trickBusLocal : MonoBehaviour {

	public int index;
	/// <summary>
	/// index picks the mtricks slot. trickRound.main must already be set by its Awake.
	/// </summary>
	void Start () {
		trickRound.main.AddBusToTrick (GetComponent<mdrive1>(), index);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
