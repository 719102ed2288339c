/*
 * Lets a player step through map previews and load the chosen scene. Each frame it hides the
 * current preview, moves pick by one with wraparound on a stick push past 0.5 (latched by
 * selected) or an arrow/A/D key press, then shows the new one. sel2 starts true so a Jump held on
 * arrival is ignored until released; mapnames must line up with maps.
 */
using UnityEngine;

public class selectmap : MonoBehaviour {
	bool selected;
	public GameObject[] maps;
	public string[] mapnames;
	int pick;
	bool sel2 = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float sel = Input.GetAxis ("Horizontal");
		maps[pick].SetActive(false);
		if (sel < -.5f) {
			if(!selected){
				pick--;
				if(pick<0){
					pick+=maps.Length;
				}
				selected = true;
			}
			
		} else if (sel > .5f) {
			if(!selected){
				pick++;
				pick%=maps.Length;
				selected = true;
			}
			
		} else {
			selected = false;
		}

		if (Input.GetKeyDown ("left") || Input.GetKeyDown (KeyCode.A)) {
			pick--;
			if(pick<0){
				pick+=maps.Length;
			}
		}
		if (Input.GetKeyDown ("right") || Input.GetKeyDown (KeyCode.D)) {
			pick++;
			pick%=maps.Length;
		}
		maps[pick].SetActive(true);
		if (Input.GetButton ("Jump")) {
			if(!sel2){
				Application.LoadLevel(mapnames[pick]);
			}
		} else {
			sel2 = false;
		}
	}
}
