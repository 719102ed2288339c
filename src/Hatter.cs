using UnityEngine;

/// <summary>
/// The hats a bus can wear, one child each: child 0 is hat 1, as slot 0 is no hat.
/// </summary>
public class Hatter : MonoBehaviour {
	
	/// <summary>
	/// Shows hat i and hides the others; 0 hides them all.
	/// </summary>
	public void WearHat(int i)
	{
		for (int c = 0; c < transform.childCount; c++)
		{
			transform.GetChild(c).gameObject.SetActive(c == i - 1);
		}
	}
	
	public void SetUpMultiHat(int config)
	{
		WearHat(HatSettings.MultiHats[config]);
	}
}
