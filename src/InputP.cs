using UnityEngine;

/// <summary>
/// The game's button input: reads the engine's button of the same name.
/// </summary>
public static class InputP {
	
	public static bool GetButton(string name)
	{
		return Input.GetButton(name);
	}
	
	public static bool GetButtonDown(string name)
	{
		return Input.GetButtonDown(name);
	}
	
	public static bool GetButtonUp(string name)
	{
		return Input.GetButtonUp(name);
	}
}
