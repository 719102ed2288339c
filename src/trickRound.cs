/*
 * Runs the trick round: Awake publishes the instance so each bus can register its mdrive1 into
 * mtricks by index, and Start swaps in alternate scorers for more than two players and turns on
 * one per player. When the clock runs out, the highest fare amount sets the results statics and
 * enables the win screen.
 */
using UnityEngine;

public class trickRound : MonoBehaviour {
	public multitrix alttrick1;
	public multitrix alttrick2;
	public static trickRound main;
	public multitrix[] mtricks = new multitrix[4];
	public missionclock clock;
	public winui win;
	void Awake() {
		main = this;
	}
	void Start () {
		if (controllerSystem.NumPlayers > 2) {
			mtricks[0] = alttrick1;
			mtricks[1] = alttrick2;
		}
		for (int i = 0; i < controllerSystem.NumPlayers; i++) {
			mtricks[i].gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (clock.timeout) {
			int maxCash = 0;
			int winner = -1;
			bool tie = false;
			// The first strict maximum wins; a later equal amount sets tie and a later higher one
			// clears it, e.g. 100, 200, 200 is a tie.
			for (int i = 0; i < 4; i++) {
				if(mtricks[i]==null){continue;}
				if(mtricks[i].f.Amount > maxCash){ 
					winner = i;
					maxCash = mtricks[i].f.Amount;
					tie = false;
				}
				else if(mtricks[i].f.Amount == maxCash && winner != -1){
					tie = true;
				}
			}
			// A tied top score, or no score above 0, restarts the clock with ResetTime(0, 15) instead
			// of ending the round.
			if(tie || winner == -1){
				clock.ResetTime(0,15);
			}
			else{

				results.winner = winner+1;
				results.wintype = busSpawnPoint.GetPlayerConfig(winner+1);
				win.enabled=true;
				win.transform.GetChild(0).GetComponent<TextMesh>().text = "PLAYER " + (winner+1) + " WON!";
			}
		}
	}
	public void AddBusToTrick(mdrive1 b, int ind) {
		mtricks [ind].bus = b;
	}
}
