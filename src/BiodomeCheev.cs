using UnityEngine;

/// <summary>
/// The dome achievement; BiodomeCheevBumper sets getCheev.
/// </summary>
public class BiodomeCheev : MonoBehaviour {
	
	public static BiodomeCheev main;
	public bool getCheev;
	
	void Awake () {
		main = this;
	}
}
