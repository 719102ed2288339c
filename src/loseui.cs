using UnityEngine;
using System.Collections;

/// <summary>
/// The lose screen. Enabled, it shows itself, writes its lose text into tm unless forceText is
/// set, and after wait seconds reloads the level.
/// </summary>
public class loseui : MonoBehaviour {
	
	public TextMesh tm;
	public bool forceText;
	public float wait = 3f;
	
	void OnEnable () {
		foreach (Renderer r in GetComponentsInChildren<Renderer>())
			r.enabled = true;
		StartCoroutine(afterLose());
	}
	
	/// <summary>
	/// Runs on its first enabled frame, after whoever enabled it had the chance to set forceText.
	/// </summary>
	void Start () {
		if (!forceText)
			tm.text = I2.Loc.LocalizationManager.GetTermTranslation("YOU LOSE");
	}
	
	IEnumerator afterLose()
	{
		yield return new WaitForSeconds(wait);
		Application.LoadLevel(Application.loadedLevelName);
	}
}
