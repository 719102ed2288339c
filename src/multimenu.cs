/*
 * Runs a join screen for up to four players. Each frame it reads Up or W on the keyboard and the A
 * button on each pad as control ids 0 to 5. Each id not yet used joins the next player slot: it
 * enables that submenu and records the id in controllerSystem. Once at least two players have
 * joined, it checks readiness. With separate buses every joined submenu must be confirmed; in
 * single-bus mode one confirmation is enough. When ready, it applies the shared bus choice if
 * needed, hides the player menus, shows the map menu and stops updating. A non-zero GameType loads
 * the trick level instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FakeXInput;

public class multimenu : MonoBehaviour {

    public GameObject selectorPrefab;
    public multisubmenu[] submenus = new multisubmenu[4];
    public static bool SingleBus = true;
    public static int GameType;

    int currentPlayerRegistering = 0;
    /// <summary>
    /// Indexed by control id, so one keyboard scheme or pad can join only once.
    /// </summary>
    bool[] controlsused = new bool[6] { false, false, false, false,false,false };

    public GameObject multiplaymode;
    public GameObject mapmenu1;
    public GameObject mapmenu2;

    // Use this for initialization
    void Start()
    {

        bussounds.main.PlayMusic("some jive shit");

    }

    // Update is called once per frame
    Queue qControls = new Queue();
   /// <summary>
   /// Set once the players are ready, after which Update does nothing.
   /// </summary>
   bool doneupdating;
    void Update()
    {


        if (doneupdating) return;
        if (currentPlayerRegistering < 4)
        {
            // Held keys are queued every frame. Repeats are dropped because their id is already
            // marked as used.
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

            // Keyboard ids are queued before pad ids, so if several join in the same frame, the
            // keyboards take the lower player slots.
            while (qControls.Count > 0)
            {
               int n =  (int)qControls.Dequeue();


                    if (!controlsused[n])
                    {
                        controlsused[n] = true;
                        submenus[currentPlayerRegistering].enabled = true;
                        submenus[currentPlayerRegistering].controllertype = n;
                        submenus[currentPlayerRegistering].playerNumber = currentPlayerRegistering;

                        controllerSystem.SetPlayerConfig(currentPlayerRegistering + 1, n);

                        currentPlayerRegistering++;

                        // The active player count follows every join.
                        controllerSystem.NumPlayers = currentPlayerRegistering;

                    }
                
            }

        }

        if (currentPlayerRegistering > 1)
        {
            bool ready = true;
            // In single-bus mode readiness starts false and any one confirmed submenu turns it
            // true.
            if (SingleBus)
                ready = false;

            for (int i = 0; i < 4; i++)
            {
                // Only the first currentPlayerRegistering submenus belong to joined players.
                if (i >= currentPlayerRegistering) break;

                if (!SingleBus)
                {
                    if (!submenus[i].confirmed)
                    {
                        ready = false;
                    }
                }
                else
                {
                    if (submenus[i].confirmed)
                        ready = true;
                }
            }

            Debug.Log(ready);

            if (ready)
            {
                // In single-bus mode every player gets the one shared bus choice.
                if (SingleBus)
                    busSpawnPoint.MakePlayersSame();

                    multiplaymode.SetActive(false);
                    
                    mapmenu1.SetActive(true);
                    foreach (multisubmenu m in submenus)
                    {
                        m.gameObject.SetActive(false);
                    }

                doneupdating = true;

                if (GameType != 0)
                {
                    Application.LoadLevel("MultiTrixLvl");
                }
            }
        }
    }
    
}
