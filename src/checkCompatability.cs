/*
 * Sets up the gamepad table once and then moves straight to the multiplayer join menu. While this
 * scene is still running, Fire1 or Fire2 loads the other menu scene instead. The showStuff
 * coroutine shows the error object and then toggles the button every half second until it is
 * stopped.
 */
using UnityEngine;
using System.Collections;
using FakeXInput;

public class checkCompatability : MonoBehaviour {


    string s;

    public GameObject error;
    public GameObject button;

	// Use this for initialization
	void Start () {
        // The gamepad table is static, so it stays filled for later scenes that call
        // GamePad.GetState.
        GamePad.Initialize();


        Application.LoadLevel("multimenu2");

    }
	
	// Update is called once per frame
	void Update () {
	    if(InputP.GetButton("Fire1")||InputP.GetButton("Fire2"))
        {
            Application.LoadLevel("menuredo");
        }
	}

    IEnumerator showStuff()
    {
        error.SetActive(true);

        while (true)
        {
            button.SetActive(true);
            yield return new WaitForSeconds(.5f);
            button.SetActive(false);
            yield return new WaitForSeconds(.5f);
        }
    }
}
