/*
 * Binds one player slot to a control scheme and passes that slot's choices on to multimenu2. SetUp
 * needs controllertype set first: it labels the slot, gives the selector its axis names or gamepad
 * index, then turns the selector on. Selected records the bus with busSpawnPoint under a 1-based
 * player number, and Deregister hides the selector and frees the slot.
 */
using UnityEngine;

public class multisubmenu : MonoBehaviour {
	public int bSelected = -1;
	public int controllertype;
	public TextMesh tm;
	public multiselector selector;
	public int playerNumber;
	public bool confirmed;
	public multimenu2 m2;

	// Use this for initialization
	void Start () {
	
	}

	public void SetUp() {
		// Gamepad types leave this empty, giving plain "Vertical"/"Horizontal" axis names that the
		// selector does not read for controlN 2 and up.
		string inputName = string.Empty;
		switch (controllertype) {
		case 0:
			tm.text = "Arrow Keys";
			inputName = "K1";
			break;
		case 1:
			tm.text = "WASD";
			inputName = "K2";
			break;
		case 2:
			tm.text = "Controller 1";
			selector.pIn = FakeXInput.PlayerIndex.One;
			break;
		case 3:
			tm.text = "Controller 2";
			selector.pIn = FakeXInput.PlayerIndex.Two;
			break;
		case 4:
			tm.text = "Controller 3";
			selector.pIn = FakeXInput.PlayerIndex.Three;
			break;
		case 5:
			tm.text = "Controller 4";
			selector.pIn = FakeXInput.PlayerIndex.Four;
			break;
		}
		selector.vertInput = "Vertical" + inputName;
		selector.horizInput = "Horizontal" + inputName;
		selector.controlN = controllertype;
		selector.gameObject.SetActive (true);
		tm.transform.GetChild (0).gameObject.SetActive (false);
	}
	public void Selected(int busSelection) {
		confirmed = true;
		// busSpawnPoint numbers players from 1, so playerNumber is offset.
		busSpawnPoint.SetPlayerConfig (playerNumber+1, busSelection);
		bSelected = busSelection;
		m2.Select ();
	}
	public void Deregister() {
		confirmed = false;
		selector.gameObject.SetActive (false);
		tm.transform.GetChild (0).gameObject.SetActive (true);
		tm.text = "Press       or   !";
		m2.Deregister (playerNumber);
	}
}
