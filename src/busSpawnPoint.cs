/*
 * Spawns one player's bus at this point and wires it into the camera, minimap, bus registry and
 * optional player tag. The static selection fields are written by the menus through
 * SetPlayerConfig or MakePlayersSame and keep their values across scene loads. At Start the player
 * number is read from the controllerSystem on the assigned camera. A number beyond the active
 * player count spawns nothing; otherwise the matching selection picks the prefab.
 */
using UnityEngine;

public class busSpawnPoint : MonoBehaviour {

    /// <summary>
    /// Bus type chosen by each player, indexed 1 to 4, and read again when a level loads.
    /// </summary>
    public static int Player1BusSelection = 0;
    public static int Player2BusSelection = 0;
    public static int Player3BusSelection = 0;
    public static int Player4BusSelection = 0;


    public Camera pCam;
    public PlayerTag playertag;

    controllerSystem cSystem;
    int n = 1;

    // Use this for initialization
    void Start () {
        // The player number comes from the camera, so the camera and this spawn point must be set
        // up for the same player.
        cSystem = pCam.gameObject.GetComponent<controllerSystem>();
       
        n = cSystem.PNumber;

        Debug.Log(n + " "+controllerSystem.NumPlayers);

        // With two players, the spawn points for players 3 and 4 return here and leave their
        // cameras without a target.
        if (n > controllerSystem.NumPlayers)
            return;

        switch (n)
        {
            case 1:
                Spawn(Player1BusSelection);
                break;
            case 2:
                Spawn(Player2BusSelection);
                break;
            case 3:
                Spawn(Player3BusSelection);
                break;
            case 4:
                Spawn(Player4BusSelection);
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void Spawn(int bType)
    {

       // The prefab path is built from the bus type and the player number. For example, bus type 2
       // for player 3 gives "Multiplayer/2/3".
       string s = "Multiplayer/" + bType + "/" + n;
       Debug.Log(s);

        GameObject main = Instantiate(Resources.Load(s), transform.position, transform.rotation) as GameObject;

        pCam.GetComponent<cam>().target = main.transform;
        main.GetComponent<mdrive1>().mCam = pCam;
        main.GetComponent<mdrive1>().WaitToPlaceHat();
        minimap.main.AddToMap(n, main.transform);

        // Bus type 2 gets a larger camera follow-back distance of 22.
        if (bType == 2)
        {
            pCam.GetComponent<cam>().fback = 22f;
        }


        busAggregate.main.AddBus(main, n);

        // The camera is enabled only after its target is assigned, so it never runs without
        // something to follow.
        pCam.GetComponent<cam>().enabled = true;

        if (playertag != null)
        {
            playertag.target = main.transform;
            playertag.gameObject.SetActive(true);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, 1.72f);
        Gizmos.DrawWireSphere(transform.forward + transform.position, .5f);

    }

    public static void SetPlayerConfig(int pNum, int value)
    {
        Debug.Log("IN BUSSPAWN"+pNum+" "+value);
        switch (pNum)
        {
            case 1:
                Player1BusSelection = value;
                break;
            case 2:
                Player2BusSelection = value;
                break;
            case 3:
                Player3BusSelection = value;
                break;
            case 4:
                Player4BusSelection = value;
                break;
        }
    }

    /// <summary>
    /// Gives every player the single shared choice held in multiselector.globalChange, for the
    /// single-bus mode.
    /// </summary>
    public static void MakePlayersSame()
    {
        Player1BusSelection = multiselector.globalChange;
        Player2BusSelection = multiselector.globalChange;
        Player3BusSelection = multiselector.globalChange;
        Player4BusSelection = multiselector.globalChange;
    }

    /// <summary>
    /// Returns -1 for any player number outside 1 to 4.
    /// </summary>
    public static int GetPlayerConfig(int pnum)
    {
        switch (pnum)
        {
            case 1:
                return Player1BusSelection;
            case 2:
                return Player2BusSelection;
            case 3:
                return Player3BusSelection;
            case 4:
                return Player4BusSelection;
        }
        return -1;
         
        
    }
}
