/*
 * Shows the round winner. Awake maps the static winner number (1 to 4) to that player's controller
 * config, and Start shows the localized win line and spawns the prefab from
 * "Multiplayer/<wintype>/<winner>" as a frozen display model spun by IntroBusRot, then clears
 * dmRound scores. winner and wintype are statics filled before this scene, e.g. by trickRound.
 */
using UnityEngine;

public class results : MonoBehaviour {
	float timer = 3.0f;
	public static int winner = 2;
	public static int winnerControl;
	public static int wintype;

	public static results main;
	void Awake() {
		main = this;

		switch (winner) {
		case 1:
			winnerControl = controllerSystem.Player1Config;
			break;
		case 2:
			winnerControl = controllerSystem.Player2Config;
			break;
		case 3:
			winnerControl = controllerSystem.Player3Config;
			break;
		case 4:
			winnerControl = controllerSystem.Player4Config;
			break;
		}
	}
	// Use this for initialization
	void Start () {
		GetComponent<TextMesh>().text = I2.Loc.LocalizationManager.GetTermTranslation("PLAYER " + winner + " WINS");
		GameObject prefab = Resources.Load<GameObject> ("Multiplayer/" + wintype +"/"+winner);
		Debug.Log ("Multiplayer/" + wintype + "/" + winner);
		GameObject go = Instantiate (prefab) as GameObject;
		go.GetComponent<mdrive1>().enabled = false;
		go.rigidbody.isKinematic = true;
		destroy[] d = go.GetComponentsInChildren<destroy>();
		foreach (destroy des in d) {
			des.enabled = false;
		}
		go.transform.position = new Vector3(0,3,0);
		// Type 2 also freezes a child rigidbody and is wrapped in a new parent, so IntroBusRot
		// turns the parent.
		if (wintype == 2) {
			go.GetComponentInChildren<Rigidbody>().isKinematic = true;
			GameObject parent = new GameObject();
			go.transform.parent = parent.transform;
			go = parent;
		}

		go.AddComponent<IntroBusRot> ();
		dmRound.scores = new int[4];
	}
	
	// Update is called once per frame
	void Update () {
		// The 3 second lockout stops a button still held from the round from skipping the screen.
		if (timer > 0) {
			timer -= Time.deltaTime;
		} else if (Input.GetKey ("up") || Input.GetKey (KeyCode.W) || InputP.GetButton("Submit")) {
			Application.LoadLevel ("multimenu2");
		}
	}
}
