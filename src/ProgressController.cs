using UnityEngine;

/// <summary>
/// The player's progress through the worlds.
/// </summary>
public static class ProgressController {
	
	/// <summary>
	/// The world last played.
	/// </summary>
	public static int LastWorld = 0;
	public static bool ShowedTextLast = false;
	
	/// <summary>
	/// Scene name of world n: "world" followed by its number, e.g. world 2 is "world2".
	/// </summary>
	public static string WorldName(int n)
	{
		return "world" + n;
	}
}
