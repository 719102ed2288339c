using UnityEngine;

/// <summary>
/// Which of the 50 hat slots are available, and the hat each control config wears.
/// </summary>
public static class HatSettings {
	
	/// <summary>
	/// Slot 0 is no hat and is always available.
	/// </summary>
	public static bool[] hats = new bool[50];
	
	static HatSettings()
	{
		hats[0] = true;
	}
	
	/// <summary>
	/// The hat chosen for each control config 0 to 5.
	/// </summary>
	public static int[] MultiHats = new int[6];
	
	/// <summary>
	/// How many hats besides slot 0 are available.
	/// </summary>
	public static int HatCount {
		get {
			int count = 0;
			for (int i = 1; i < hats.Length; i++)
			{
				if (hats[i])
					count++;
			}
			return count;
		}
	}
}
