/*
 * Toggles pause on each InputP "Pause" press by setting timeScale to 0 or 1 and pausing all audio,
 * with the localized "Paused" text shown while paused.
 */
using UnityEngine;

public class pause : MonoBehaviour {
	bool paused = false;
	public GameObject pausetext;

	void Start () {
		pausetext.GetComponent<TextMesh> ().text = I2.Loc.LocalizationManager.GetTermTranslation ("Paused");
	}

	void Update () {
		if (InputP.GetButtonDown ("Pause")) {
			if (!paused) {
				Time.timeScale = 0;
				AudioListener.pause = true;
				pausetext.SetActive (true);
			} else {
				Time.timeScale = 1;
				AudioListener.pause = false;
				pausetext.SetActive (false);
			}
			paused = !paused;
		}
	}
}
