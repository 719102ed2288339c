using UnityEngine;

/// <summary>
/// What the player has unlocked. A new game has bus 0 and world 0.
/// </summary>
public static class ContentLocking {
	
	/// <summary>
	/// One per bus of multiselector.busNames.
	/// </summary>
	public static bool[] BussesUnlocked = new bool[12] {true, false, false, false, false, false, false, false, false, false, false, false};
	
	/// <summary>
	/// One per world, indexed by MapOption.wNumver.
	/// </summary>
	public static bool[] WorldContentUnlocked = new bool[8] {true, false, false, false, false, false, false, false};
}
