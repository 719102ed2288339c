/*
 * Runs one player's bus-and-hat picker in the multiplayer menu, reading named input axes for
 * keyboard slots (controlN 0 or 1) or a FakeXInput gamepad for controlN 2 and up. Each frame
 * Update reads the stick or keys and steps through unlocked buses, or hats once a bus is chosen,
 * on edge-triggered left/right input. It then moves through a two-stage confirm: bus first, then
 * hat, after which the bus index goes to the parent multisubmenu through Selected. ReplaceBus
 * rebuilds the preview model under spinSpot and stores the hatter that hat cycling uses.
 * releaseinit makes a confirm count only after the select input has been seen released, and
 * deselectv latches the back input so Deselect or Deregister fires once per press.
 */
using UnityEngine;

public class multiselector : MonoBehaviour {
	public TextMesh busname;
	public int controlN;
	public string horizInput;
	public string vertInput;
	public TextMesh tm;
	/// <summary>
	/// Shared by every selector: in single-bus mode SingleBusChange wraps it into 0 to NumBusses-1
	/// and each selector copies it into currentBus.
	/// </summary>
	public static int globalChange = 0;
	bool rpressed;
	bool lpressed;
	public int currentBus;
	/// <summary>
	/// Each index is also the prefab name ReplaceBus loads from "Multiselect/" and the localization
	/// term ChangeBusName looks up.
	/// </summary>
	public static string[] busNames = new string[]{"Mr. Bus","Sir Bus","Ultra Bus","Gravity Bus","Barrel Bus",
		"Cow Bus","Lava Bus","Jukebox Bus","Bank Bus", "Shark Bus","Bumper Bus","Question"}; 
	/// <summary>
	/// Right-stepping wraps with NumBusses while left-stepping wraps with busNames.Length, so the
	/// two must stay equal (12).
	/// </summary>
	public static int NumBusses = 12;
	public GameObject spinSpot;
	bool selected;
	bool choseBus;
	bool choseHat;
	bool releaseinit;
	/// <summary>
	/// Set by multisubmenu.SetUp for controller slots and used for stick and B-button reads.
	/// </summary>
	public FakeXInput.PlayerIndex pIn = FakeXInput.PlayerIndex.Undefined;
	public GameObject arrows;
	multisubmenu msub;
	// Use this for initialization
	void Start () {
		msub = transform.parent.gameObject.GetComponent<multisubmenu> ();
		ReplaceBus ();
	}
	/// <summary>
	/// Resets both confirm stages each time the panel is shown; releaseinit false keeps a select
	/// still held from the activating press from choosing a bus at once.
	/// </summary>
	void OnEnable() {
		tm.text = I2.Loc.LocalizationManager.GetTermTranslation("Select Your Bus");
		releaseinit = false;
		choseBus = false;
		choseHat = false;
		spinSpot.GetComponent<IntroBusRot> ().hatSwitch = false;
	}
	bool deselectv;
	// Update is called once per frame
	void Update () {
		float vert = 0;
		float horiz = 0;
		// Keyboard slots read axes named by multisubmenu, e.g. "VerticalK1"; gamepad slots read
		// the left stick.
		if (controlN < 2) {
			vert = Input.GetAxis (vertInput);
		} else {
			FakeXInput.GamePadState state = FakeXInput.GamePad.GetState (pIn);
			vert = state.ThumbSticks.Left.Y;
		}
		if (controlN < 2) {
			horiz = Input.GetAxis (horizInput);
		} else {
			FakeXInput.GamePadState state = FakeXInput.GamePad.GetState (pIn);
			horiz = state.ThumbSticks.Left.X;
		}

		bool sel = SelInput ();
		// Select is level-triggered for gamepads, so a confirm only counts after one frame with it
		// released.
		if (!releaseinit && !sel) {
			releaseinit = true;
		}
		if (!choseBus && sel && releaseinit) {
			tm.text = I2.Loc.LocalizationManager.GetTermTranslation("PICK-A-HAT");
			bussounds.main.PlaySound ("horn" + Random.Range(1,3));

			choseBus = true;
			// Index 11 is the "Question" entry. Confirming it swaps in a random unlocked bus from 0 to
			// 10 and rebuilds the model before the hat step.
			if (currentBus == 11) {
				// Random.Range(1, 11) gives 1 to 10 steps; each step moves to the next unlocked
				// bus modulo 11, so the "Question" entry itself is never kept. With all unlocked
				// and a = 3, starting at 11 the walk goes 0, 1, 2 and lands on bus 2.
				int a = Random.Range (1, 11);
				for (int i = a; i > 0; i--) {
					do {
						currentBus = (currentBus + 1) % 11;
					} while (!ContentLocking.BussesUnlocked [currentBus]);
				}
				ReplaceBus ();
				ChangeBusName ();
			}
			spinSpot.GetComponent<IntroBusRot> ().hatSwitch = true;
			// Requires a fresh release before the hat stage can confirm.
			releaseinit = false;
			// With no hats owned, sel and releaseinit are forced true so the hat stage below
			// confirms in this same frame.
			if (HatSettings.HatCount < 1) {
				sel = true;
				releaseinit=true;
			}

		}
		if (choseBus && !choseHat && sel && releaseinit) {
			tm.text = I2.Loc.LocalizationManager.GetTermTranslation("SELECTED");
			bussounds.main.PlaySound ("horn" + Random.Range(1,3));

			selected = true;
			choseHat = true;
			Debug.Log ("CUR" + currentBus);
			msub.Selected (currentBus);
			arrows.SetActive (false);
			if (particleback != null) {
				Destroy (particleback);
			}
			// The confetti prefab is picked by bus number plus one, e.g. bus 0 loads "p1".
			particleback = Instantiate (Resources.Load<GameObject> ("Sprites/Confetti/p" + (currentBus + 1))) as GameObject;
			particleback.transform.parent = transform;
			spinSpot.GetComponent<IntroBusRot> ().hatSwitch = false;

			particleback.transform.localPosition = new Vector3(0, -53, 142);
		}
		// Until both stages are confirmed, left/right keeps cycling; keyboard slots replace the
		// stick value with -1, 0 or 1 from their keys.
		if (!selected) {
			if (particleback != null) {
			particleback.SetActive(false);
			}
			float a = horiz;
			if (controlN == 0) {
				if (Input.GetKey ("left")) {
					a = -1;
				} else if (Input.GetKey ("right")) {
					a = 1;
				} else {
					a = 0;
				}
			}
			if (controlN == 1) {
				if (Input.GetKey(KeyCode.A)) {
					a = -1;
				}
				else if (Input.GetKey(KeyCode.D)) {
					a = 1;
				}
				else {
					a = 0;
				}
			}
			if (multimenu2.SingleBus) {
				SingleBusChange (a);
			} else {

				//CHANGING THE BUS
				if (a > .1) {
					if (!rpressed) {
						bussounds.main.PlaySound ("horn" + Random.Range(1,3));

						if (!choseBus) {
							// Skips locked buses, wrapping at NumBusses.
							do {
								currentBus = (currentBus + 1) % NumBusses;
							} while (!ContentLocking.BussesUnlocked [currentBus]);
							ReplaceBus ();
							ChangeBusName ();
						} else {
							// Hats are 50 slots in HatSettings.hats; the choice is stored per
							// controlN in MultiHats so ReplaceBus puts it back on a rebuilt bus.
							int hatInd = HatSettings.MultiHats [controlN];
							do{
								hatInd = (hatInd + 1) % 50;
							}while(!HatSettings.hats[hatInd]);
							hatter.WearHat (hatInd);
							HatSettings.MultiHats [controlN] = hatInd;
						}
						rpressed = true;

					}
				} else {
					rpressed = false;
				}
				if (a < -.1) {
					if (!lpressed) {
						bussounds.main.PlaySound ("horn" + Random.Range(1,3));

						if (!choseBus) {
							do {
								currentBus--;
								if (currentBus < 0) {
									currentBus += busNames.Length;
								}
							} while (!ContentLocking.BussesUnlocked [currentBus]);
							ReplaceBus ();
							ChangeBusName ();
						} else {
							int hatInd = HatSettings.MultiHats [controlN];
							do{
								// Adding 49 modulo 50 steps back one slot without going negative,
								// e.g. 0 becomes 49.
								hatInd = (hatInd + 49) % 50;
							}while(!HatSettings.hats[hatInd]);
							hatter.WearHat (hatInd);
							HatSettings.MultiHats [controlN] = hatInd;
						}

						lpressed = true;
					}
				} else {
					lpressed = false;
				}
			}
			// Back before any confirm leaves the game entirely through Deregister; after a confirm
			// (below) it only undoes the selection.
			if (controlN == 0 && Input.GetKey ("down")) { //back
				Deregister ();
			} else if (controlN == 1 && Input.GetKey (KeyCode.S)) {
				Deregister ();
			} else if (controlN > 1)	 {
				//P3 CLICK B
				FakeXInput.GamePadState state = FakeXInput.GamePad.GetState (pIn);
				if (state.Buttons.B == FakeXInput.ButtonState.Pressed) {
					Deregister();
				} else {
					// Releasing B clears the latch so the next press acts again.
					deselectv = false;
				}
			} else {
				deselectv = false;
			}
		} else {
			
			if (controlN == 0 && Input.GetKey ("down")) { //back
				Deselect ();
			} else if (controlN == 1 && Input.GetKey (KeyCode.S)) {
				Deselect ();
			} else if (controlN > 1) {
				//P3 CLICK B
				FakeXInput.GamePadState state = FakeXInput.GamePad.GetState (pIn);
				if (state.Buttons.B == FakeXInput.ButtonState.Pressed) {
					Deselect ();
				} else {
					deselectv = false;	
				}
			}else {
				deselectv = false;	
			}
		}
	}
	/// <summary>
	/// Changes only the shared globalChange and copies it into currentBus, so every selector in
	/// single-bus mode shows the same bus.
	/// </summary>
	void SingleBusChange(float x) {
		if (x > .1) {
			if (!rpressed) {
				bussounds.main.PlaySound ("horn" + Random.Range(1,3));
				globalChange++;
				rpressed = true;
			}
		} else {
			rpressed = false;
		}
		if (x < -.1) {
			if (!lpressed) {
				bussounds.main.PlaySound ("horn" + Random.Range(1,3));
				globalChange--;
				lpressed = true;
			}
		} else {
			lpressed = false;
		}
		// Wraps into range, e.g. -1 becomes 11, and 12 becomes 0 after the modulo.
		if (globalChange < 0) {
			globalChange += NumBusses;
		}
		globalChange %= NumBusses;

		// Rebuilds only when the shared index differs, so other selectors catch up on their own
		// next Update.
		if (currentBus != globalChange) {
			currentBus = globalChange;
			ReplaceBus ();
			ChangeBusName ();
		}

	}
	void ChangeBusName() {
		busname.text = I2.Loc.LocalizationManager.GetTermTranslation(busNames [currentBus]);
	}
	bool SelInput() {
		switch (controlN) {
		case 0:
			return Input.GetKeyDown ("up");
		case 1:
			return Input.GetKeyDown (KeyCode.W);
		default:
			// Gamepad slots cast controlN-2 to the player index instead of reading pIn; the A
			// button is read as held, not as a fresh press.
			FakeXInput.GamePadState state = FakeXInput.GamePad.GetState ((FakeXInput.PlayerIndex)(controlN-2));
			return state.Buttons.A == FakeXInput.ButtonState.Pressed;
		}
	}
	Hatter hatter;
	/// <summary>
	/// Destroys the current preview under spinSpot, loads the prefab for currentBus, resets
	/// spinSpot's rotation, puts the player's stored hat on, then parents the bus at the local
	/// origin turned 180 degrees.
	/// </summary>
	void ReplaceBus() {
		Debug.Log ("BUS" + currentBus);
		if (spinSpot.transform.childCount > 0) {
			Destroy (spinSpot.transform.GetChild(0).gameObject);
		}
		GameObject newBusInstant = Instantiate (Resources.Load<GameObject> ("Multiselect/" + currentBus)) as GameObject;
		hatter = newBusInstant.GetComponentInChildren<Hatter>();
		spinSpot.transform.rotation = Quaternion.identity;
		hatter.WearHat (HatSettings.MultiHats [controlN]);
		newBusInstant.transform.parent = spinSpot.transform; 
		newBusInstant.transform.localPosition = Vector3.zero;
		newBusInstant.transform.Rotate (0, 180, 0);
	}
	/// <summary>
	/// Runs once per back press through deselectv; it undoes both stages, clears msub.confirmed,
	/// restores the arrows and removes the confetti child.
	/// </summary>
	void Deselect() {
		if (!deselectv) {
			arrows.SetActive (true);
			msub.confirmed = false;
			tm.text = I2.Loc.LocalizationManager.GetTermTranslation("Select Your Bus");
			choseBus = false;
			choseHat = false;
			selected = false;
			deselectv = true;
			ParticleSystem p = GetComponentInChildren<ParticleSystem> ();
			if (p != null) {
				Destroy (p.gameObject);
			}
			spinSpot.GetComponent<IntroBusRot> ().hatSwitch = false;
		}
	}
	GameObject particleback;
	/// <summary>
	/// Hands the leave to msub, which deactivates this selector; releaseinit is cleared so a rejoin
	/// needs a fresh select release.
	/// </summary>
	void Deregister() {
		if (!deselectv) {
			msub.Deregister ();
			deselectv = true;
			releaseinit = false;
		}
	}
}
