/*
 * Toggles a global pause when any active player presses their pause input. Pausing sets the time
 * scale to 0, pauses all audio and shows the translated "Paused" text; the next press reverses all
 * three. Update still runs at time scale 0, which is what lets a second press unpause.
 */
using UnityEngine;
using FakeXInput;

public class multiPause : MonoBehaviour {

    bool paused = false;
    public GameObject pausetext;
    /// <summary>
    /// One latch per gamepad slot, so a held Start button toggles pause only once.
    /// </summary>
    bool[] holdPreventer = new bool[4];
	// Use this for initialization
	void Start () {
        pausetext.GetComponent<TextMesh>().text = I2.Loc.LocalizationManager.GetTermTranslation("Paused");
	}
	
	// Update is called once per frame
	void Update () {

        bool justPressed = false;

            // Because of the short-circuit, once a player has pressed, later players are not
            // checked that frame and their pad latches are not updated. The log lines after this
            // one print for every later player too, because justPressed stays true.
            justPressed = justPressed ||CheckIfPaused(0, controllerSystem.Player1Config);
        if (justPressed) Debug.Log("P1");


            justPressed = justPressed ||CheckIfPaused(1, controllerSystem.Player2Config);
        if (justPressed) Debug.Log("P2");


            justPressed = justPressed ||CheckIfPaused(2, controllerSystem.Player3Config);
        if (justPressed) Debug.Log("P3");


            justPressed = justPressed || CheckIfPaused(3, controllerSystem.Player4Config);
        if (justPressed) Debug.Log("P4");


        if (justPressed)
        {
            if (!paused)
            {
                Time.timeScale = 0;
                AudioListener.pause = true;
                pausetext.SetActive(true);
            }
            else
            {
                Time.timeScale = 1;
                AudioListener.pause = false;
                pausetext.SetActive(false);
            }
            paused = !paused;
        }

    }

    bool CheckIfPaused(int index, int ControlType)
    {
       

        // Slots beyond the active player count never pause.
        if (index >= controllerSystem.NumPlayers) return false;

        // Both keyboard control ids read the same PauseKeyboard button, and GetButtonDown already
        // fires only on the press frame.
        if (ControlType < 2)
        {
            //keyboard is same for both
            return Input.GetButtonDown("PauseKeyboard");
            
        }
        else
        {
           

            // Control ids 2 to 5 become pad slots 0 to 3. This matches the slot order in
            // GamePad.GetState.
            int n = ControlType - 2;
             
            FakeXInput.GamePadState gs = FakeXInput.GamePad.GetState((PlayerIndex)n);

           
            if (gs.Buttons.Start == FakeXInput.ButtonState.Pressed)
            {
                
                if (!holdPreventer[n])
                {
                    holdPreventer[n] = true;
                    
                    return true;
                    
                    
                }
            }
            else
            {
                holdPreventer[n] = false;
            }
        }

        return false;
    }
}
