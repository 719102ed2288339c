using UnityEngine;

/// <summary>
/// The single-player bus choice. It survives level loads until multimenu2 removes it.
/// </summary>
public class BusSelection : MonoBehaviour {
	
	public static BusSelection main;
	
	void Awake () {
		main = this;
		DontDestroyOnLoad(gameObject);
	}
}
