using UnityEngine;
using System.Collections;

/// <summary>
/// The win screen, disabled until a win. Enabled, it shows its first child, then after wait
/// seconds activates activateAfterWin, or without one reloads the level for the next round.
/// </summary>
public class winui : MonoBehaviour {
	
	public GameObject activateAfterWin;
	public float wait = 3f;
	
	void OnEnable () {
		transform.GetChild(0).gameObject.SetActive(true);
		StartCoroutine(afterWin());
	}
	
	IEnumerator afterWin()
	{
		yield return new WaitForSeconds(wait);
		if (activateAfterWin != null)
			activateAfterWin.SetActive(true);
		else
			Application.LoadLevel(Application.loadedLevelName);
	}
}
