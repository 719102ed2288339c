/*
 * Runs the join screen that leads to map selection. Players can join any free slot and leave
 * again. Input is ignored for the first 0.3 s. After that, Up, W or a pad's A button joins with
 * control id 0 to 5. Each id takes the first disabled submenu, which gets a back-reference so it
 * can call Select or Deregister. Select checks that at least two players have joined and all of
 * them have confirmed. If so, it renumbers the joined slots into consecutive players, writes their
 * control and bus choices, sets the player count and loads MapSelect.
 */
using UnityEngine;
using System.Collections;
using FakeXInput;

public class multimenu2 : MonoBehaviour {

    public GameObject selectorPrefab;
    public multisubmenu[] submenus = new multisubmenu[4];
    public static bool SingleBus = false;
    public static int GameType;

    int currentPlayerRegistering = 0;
    bool[] controlsused = new bool[6] { false, false, false, false, false, false };

    public GameObject multiplaymode;

	// Use this for initialization
	void Start () {
        // A BusSelection left over from an earlier scene is removed before joining starts.
        if (BusSelection.main != null)
        {
            BusSelection.main.enabled = false;

            Destroy(BusSelection.main);
        }

        // Joining starts a new match, so the deathmatch scores are cleared.
        dmRound.scores = new int[4];

        // Restores default gravity, the same value gravController restores.
        Physics.gravity = Vector3.down * 17.47f;

    }

    /// <summary>
    /// Input is ignored for 0.3 s so a button still held from the previous scene does not join a
    /// player.
    /// </summary>
    float wait = .3f;

    // Update is called once per frame
    Queue qControls = new Queue();
    void Update()
    {
        if(wait>0f)
        {
            wait -= Time.deltaTime;
            return;
        }

        if (currentPlayerRegistering < 4)
        {
            if (Input.GetKey(KeyCode.UpArrow)) qControls.Enqueue(0);
            if (Input.GetKey(KeyCode.W)) qControls.Enqueue(1);
            GamePadState gs1 = FakeXInput.GamePad.GetState(PlayerIndex.One);
            GamePadState gs2 = FakeXInput.GamePad.GetState(PlayerIndex.Two);
            GamePadState gs3 = FakeXInput.GamePad.GetState(PlayerIndex.Three);
            GamePadState gs4 = FakeXInput.GamePad.GetState(PlayerIndex.Four);

            if (gs1.Buttons.A == FakeXInput.ButtonState.Pressed) qControls.Enqueue(2);
            if (gs2.Buttons.A == FakeXInput.ButtonState.Pressed) qControls.Enqueue(3);
            if (gs3.Buttons.A == FakeXInput.ButtonState.Pressed) qControls.Enqueue(4);
            if (gs4.Buttons.A == FakeXInput.ButtonState.Pressed) qControls.Enqueue(5);

            while (qControls.Count > 0)
            {
                int n =  (int)qControls.Dequeue();
                Debug.Log(n+" DDD ");
               
                int playerinsert = 0;
                // Finds the first free slot. If slots 0 and 2 are taken, the new player goes into
                // slot 1.
                for (; playerinsert < 4; playerinsert++)
                {
                    if (submenus[playerinsert].enabled == false)
                        break;
                }

                // With all four slots taken, the queued id is dropped and not marked as used.
                if (playerinsert >= 4)
                    continue;

                    if (!controlsused[n])
                    {
                        controlsused[n] = true;
                        submenus[playerinsert].enabled = true;
                        submenus[playerinsert].m2 = this;
                        submenus[playerinsert].controllertype = n;
                        submenus[playerinsert].playerNumber = playerinsert;
                        submenus[playerinsert].SetUp();

                        controllerSystem.SetPlayerConfig(playerinsert + 1, n);

                        currentPlayerRegistering++;

                        // When slots fill in order, this equals the count before the join. Select
                        // sets the final count before loading.
                        controllerSystem.NumPlayers = playerinsert;

                        bussounds.main.PlaySound("horn" + Random.Range(1, 3));
                    }
                
            }

        }
    }

    /// <summary>
    /// Frees the leaving player's control id so that device can join again. Then it checks
    /// readiness again, since the remaining players may all be confirmed.
    /// </summary>
    public void Deregister(int submenuN)
    {
        multisubmenu m = submenus[submenuN];

        m.selector.gameObject.SetActive(false);

        controlsused[m.controllertype] = false;

        Debug.Log(controlsused);

        m.enabled = false;

        currentPlayerRegistering--;

        Select();
    }

    public void Select()
    {
        bool ready = true;
        if (SingleBus)
        {
            ready = false;
        }


        // Counts only confirmed submenus whose player is still joined.
        int numconfirmed = 0;
        for (int i = 0; i < 4; i++)
        {
            if (submenus[i].enabled)
            {
                if (submenus[i].confirmed)
                    numconfirmed++;
            }
        }Debug.Log("TEST: " + numconfirmed +" "+ currentPlayerRegistering);

        
        // A lone confirmed player is never enough; at least two must join and all must confirm.
        if (numconfirmed == currentPlayerRegistering && numconfirmed > 1)
        {
            ready = true;
            // Closes gaps left by players who deregistered. For example, joined slots 0, 2 and 3
            // become players 1, 2 and 3. With all four joined, this renumbering is skipped.
            if (numconfirmed < 4)
            {
                numconfirmed = 0;
                //retag p# config for cam system
                for (int i = 0; i < 4; i++)
                {
                    if (submenus[i].enabled)
                    {

                        controllerSystem.SetPlayerConfig(numconfirmed+1, submenus[i].controllertype); 
                        busSpawnPoint.SetPlayerConfig(numconfirmed +1, submenus[i].bSelected);

                        numconfirmed++;
                    }
                }
            }
        }
        else
        {
            ready = false;
        }

        Debug.Log(ready);
        if (ready)
        {
            if (SingleBus)
                busSpawnPoint.MakePlayersSame();

            controllerSystem.NumPlayers = currentPlayerRegistering;
            foreach (multisubmenu m in submenus)
            {
                m.gameObject.SetActive(false);
            }
            Application.LoadLevel("MapSelect");


            
        }


    }

    /// <summary>
    /// Reports whether any pad that has not joined is holding B. Pads that have joined are skipped.
    /// </summary>
    public bool isBHeld()
    {
        if (!controlsused[2])
        {
            GamePadState gs1 = FakeXInput.GamePad.GetState(PlayerIndex.One);
            if (gs1.Buttons.B == FakeXInput.ButtonState.Pressed) return true;
        }

        if (!controlsused[3])
        {
            GamePadState gs2 = FakeXInput.GamePad.GetState(PlayerIndex.Two);
            if (gs2.Buttons.B == FakeXInput.ButtonState.Pressed) return true;
        }


        if (!controlsused[4])
        {
            GamePadState gs3 = FakeXInput.GamePad.GetState(PlayerIndex.Three);
            if (gs3.Buttons.B == FakeXInput.ButtonState.Pressed) return true;
        }

        if (!controlsused[5])
        {
            GamePadState gs4 = FakeXInput.GamePad.GetState(PlayerIndex.Four);
            if (gs4.Buttons.B == FakeXInput.ButtonState.Pressed) return true;
        }

        return false;
    }
}
