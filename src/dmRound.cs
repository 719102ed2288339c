/*
 * Holds one deathmatch round. Static per-player loss flags and match scores survive scene loads;
 * the join menu resets the scores. Start draws each player's score tokens and, for some bus types,
 * a blinking control hint in that player's part of the screen. Lose marks a player. When exactly
 * one active player is left unmarked, Lose shows the winner, awards one point once, and on a third
 * point records the winner for the results screen and clears the scores. Unlose clears a mark.
 */
using UnityEngine;
using System.Collections;

public class dmRound : MonoBehaviour {

    public static dmRound main;
    public static bool[] PlayerLost = new bool[4];
    public static int[] scores = new int[4];

    public loseui loserz;
    public winui winnerz;
    public GameObject goToResults;
    public GameObject token;

    public GameObject abutt;
    public GameObject ebutt;
    public GameObject ctrlbutt;

    bool pointawarded = false;

	// Use this for initialization
	void Awake () {
        // Assigned in Awake so the bus scripts can call dmRound.main from their own Start or
        // Update.
        main = this;
	}

    void Start()
    {
        // Two players share a top and bottom split. Otherwise the screen is split into quadrants.
        if(controllerSystem.NumPlayers==2)
        {
            SpawnTokens(scores[0], new Vector2(0,18.5f));
            SpawnPressIcon(busSpawnPoint.Player1BusSelection,controllerSystem.Player1Config, new Vector2(0,16f));

            SpawnTokens(scores[1], new Vector2(0, -18.5f));
            SpawnPressIcon(busSpawnPoint.Player2BusSelection, controllerSystem.Player2Config, new Vector2(0, -16f));
        }
        else
        {
            // The float cast avoids integer division. At 16:9 the aspect is about 1.778, so the
            // quadrant centres fall near x = ±16.4.
            float aspect = Screen.width / (float)Screen.height;

            SpawnTokens(scores[0], new Vector2(aspect*-9.25f, 18.5f));
            SpawnPressIcon(busSpawnPoint.Player1BusSelection, controllerSystem.Player1Config,
                new Vector2(aspect * -9.25f, 16f));

            SpawnTokens(scores[1], new Vector2(aspect * 9.25f, 18.5f));
            SpawnPressIcon(busSpawnPoint.Player2BusSelection, controllerSystem.Player2Config,
                new Vector2(aspect * 9.25f, 16f));

            SpawnTokens(scores[2], new Vector2(aspect * -9.25f, -18.5f));
            SpawnPressIcon(busSpawnPoint.Player3BusSelection, controllerSystem.Player3Config,
                new Vector2(aspect * -9.25f, -16f));

            SpawnTokens(scores[3], new Vector2(aspect * 9.25f, -18.5f));
            SpawnPressIcon(busSpawnPoint.Player4BusSelection, controllerSystem.Player4Config,
                new Vector2(aspect * 9.25f, -16f));
        }
    }

    /// <summary>
    /// Lays n token copies centred on pos.x, 2.5 units apart. With n = 3 the width is 5, so the
    /// tokens sit at pos.x -2.5, 0 and +2.5. A score of 0 draws nothing.
    /// </summary>
    void SpawnTokens(int n, Vector2 pos)
    {
        if (n == 0)
            return;

        float width = (n - 1) * 2.5f;

        for(int i = 0; i<n; i++)
        {
            GameObject go = Instantiate(token) as GameObject;

            // Copies go under the template's parent and keep its z, so they appear on the same UI
            // layer as the template.
            go.transform.parent = token.transform.parent;
            go.transform.localPosition = new Vector3(pos.x - width/2f + 2.5f*i, pos.y, token.transform.localPosition.z);

            go.SetActive(true);

        }
    }

    void SpawnPressIcon(int busSelection, int controlType, Vector2 pos)
    { 
        // Only bus selections 3 and 5 to 9 get a control hint.
        if(busSelection == 3 || (busSelection>=5 && busSelection<10))
        {

            GameObject icon = ctrlbutt;
            // Control id 0 shows the Ctrl icon, 1 shows the E icon, and pads (2 and up) show the A
            // icon. This matches the special-action keys in controllerSystem.
            if (controlType == 1)
                icon = ebutt;
            else if (controlType > 1)
                icon = abutt;

            GameObject go = Instantiate(icon) as GameObject;

            go.transform.parent = token.transform.parent;
            go.transform.localPosition = new Vector3(pos.x, pos.y, token.transform.localPosition.z);

            StartCoroutine(blinkIcon(go));
        }
    }

    /// <summary>
    /// Blinks the icon five times, 0.4 s on and 0.4 s off, about 4 s in total, and leaves it
    /// hidden.
    /// </summary>
    IEnumerator blinkIcon(GameObject icon)
    {
        for(int i = 0; i<5; i++)
        {
            icon.SetActive(true);
            yield return new WaitForSeconds(.4f);
            icon.SetActive(false);
            yield return new WaitForSeconds(.4f);
        }   
    }


	// Update is called once per frame
	void Update () {
	
	}

    public void Lose(int n)
    {
        // n is the 1-based player number.
        PlayerLost[n-1] = true;

        //check if round has been won...
        int numblank = 0;
        int winnum = 0;
        // Only the first NumPlayers flags count, and winnum ends as the last unmarked player.
        // Example: with 3 players, after players 2 and 1 lose, numblank is 2 and winnum is 3.
        for (int j = 0; j < controllerSystem.NumPlayers; j++)
        {
            if (PlayerLost[j])
            {
                numblank++;
            }
            else
                winnum = j+1;
        }

        // The round ends when exactly one player is unmarked. If every player is marked, the count
        // equals NumPlayers and no winner is shown.
        if (numblank == controllerSystem.NumPlayers - 1)
        {


            winnerz.enabled = true;

            winnerz.transform.GetChild(0).GetComponent<TextMesh>().text = I2.Loc.LocalizationManager.GetTermTranslation("PLAYER " + winnum + " WON");

            // dmLoser calls Lose every frame while a bus is stuck, so this flag keeps the round
            // point from being given more than once.
            if (!pointawarded)
            {
                scores[winnum - 1]++;
                pointawarded = true;

                //go to results if someone's won
                if(scores[winnum-1]>=3)
                {
                    results.winner = winnum;
                    switch (winnum)
                    {
                        case 1:
                            results.wintype = busSpawnPoint.Player1BusSelection;
                            break;
                        case 2:
                            results.wintype = busSpawnPoint.Player2BusSelection;
                            break;
                        case 3:
                            results.wintype = busSpawnPoint.Player3BusSelection;
                            break;
                        case 4:
                            results.wintype = busSpawnPoint.Player4BusSelection;
                            break;
                    }

                    winnerz.activateAfterWin = goToResults;
                    // A fresh array resets every player's score to 0 for the next match.
                    scores = new int[4];
                }
            }
            enabled = false;
        }
    }

    public void Unlose(int n)
    {
        PlayerLost[n-1] = false;
    }
}
