/*
 * Supplies each camera's player with per-frame input from either a keyboard scheme or a gamepad.
 * The static PlayerNConfig values set by the menus map players to control ids: 0 and 1 are the two
 * keyboard axis sets, and 2 to 5 are gamepads One to Four. The defaults put players 1 to 4 on
 * keyboard 1, keyboard 2, pad One and pad Two. Start resolves this camera's id once. Update then
 * writes HorizInput, VertInput, isSpecialPressed and isResetPressed for other scripts to read.
 */
using UnityEngine;
using InControl;
using FakeXInput;

public class controllerSystem : MonoBehaviour {

    public static int Player1Config = 0;
    public static int Player2Config = 1;
    public static int Player3Config = 2;
    public static int Player4Config = 3;
    public static int NumPlayers = 2;

    /// <summary>
    /// The 1-based player number this camera serves. It is set per camera and read by the spawn
    /// point and loser scripts.
    /// </summary>
    public int PNumber = 0;
    string keyH;
    string keyV;

    public float HorizInput = 0;
    public float VertInput = 0;

    public float rumble = 0f;
    public int configVal;

    public bool isSpecialPressed;
    bool pressed;
    public bool isResetPressed;

    /// <summary>
    /// Undefined means keyboard. GetInputConfig replaces it with a pad slot for control ids 2 to 5.
    /// </summary>
    PlayerIndex pind = PlayerIndex.Undefined;

	// Use this for initialization
	void Start () {

        // Cameras for players beyond the active count switch themselves off, so their Update never
        // polls input.
        if (PNumber > NumPlayers)
        {
            enabled = false;
            return;
        }

        // PNumber 1, and any value not matched below, uses player 1's config.
        int n = Player1Config;

        switch (PNumber)
        {
            case 2:
                n = Player2Config;
                break;
            case 3:
                n = Player3Config;
                break;
            case 4:
                n = Player4Config;
                break;
        }

        // With the default config, PNumber 3 resolves to id 2, so pind becomes PlayerIndex.One and
        // the keyboard axis names stay unset.
        GetInputConfig(n);
        configVal = n;



	}
	
	// Update is called once per frame
	void Update () {
	    if(pind == PlayerIndex.Undefined)
        {
            HorizInput = Input.GetAxis(keyH);
            VertInput = Input.GetAxis(keyV);

            // Keyboard 1 uses Right Ctrl for the special action and keyboard 2 uses E.
            if (configVal == 0)
            {
                isSpecialPressed = Input.GetKey(KeyCode.RightControl);
            }
            else if (configVal == 1)
            {
                isSpecialPressed = Input.GetKey(KeyCode.E);
            }

            // Keyboard players have no rumble, so the value is cleared every frame.
            rumble = 0;
        }
        else
        {

            HorizInput = FakeXInput.GamePad.GetState(pind).ThumbSticks.Left.X;
            VertInput = FakeXInput.GamePad.GetState(pind).ThumbSticks.Left.Y;

            isSpecialPressed = FakeXInput.GamePad.GetState(pind).Buttons.A == FakeXInput.ButtonState.Pressed;


            // Rumble is capped at 1 and then decays by one unit per second. A value of 3 becomes 1
            // and is 0.5 half a second later. Once it drops to 0 or below, the next frame sets it
            // to exactly 0.
            if (rumble > 0f)
            {
                if (rumble > 1) rumble = 1;
                rumble -= Time.deltaTime;
                   }
            else rumble = 0;

        }
        // Runs on both paths, so isResetPressed is refreshed every frame.
        ResetPressed();
	}

    /// <summary>
    /// Makes isResetPressed true only on the first frame of a press. The keyboard keys already use
    /// GetKeyDown, but pad B is a held state, so the pressed latch turns a held button into a
    /// single pulse.
    /// </summary>
    void ResetPressed()
    {
        bool result = false;

        isResetPressed = false;

        // Keyboard 1 resets with Right Shift, keyboard 2 with Left Shift, and pads with B.
        if (configVal == 0)
            result = Input.GetKeyDown(KeyCode.RightShift);
        else if (configVal == 1)
            result = Input.GetKeyDown(KeyCode.LeftShift);
        else if(pind!=PlayerIndex.Undefined)
        {
            result = FakeXInput.GamePad.GetState(pind).Buttons.B == FakeXInput.ButtonState.Pressed;
        }

        if (result)
        {
            if (!pressed)
            {
                pressed = true;
                isResetPressed = true;
            }
        }
        else
        {
            pressed = false;
        }
    }

    /// <summary>
    /// Maps a control id to either a pair of input axis names for keyboard ids 0 and 1, or a pad
    /// slot for ids 2 to 5.
    /// </summary>
    void GetInputConfig(int playern)
    {
        switch (playern)
        {
            case 0:
                keyH = "HorizontalK1";
                keyV = "VerticalK1";
                break;
            case 1:
                keyH = "HorizontalK2";
                keyV = "VerticalK2";
                break;
            case 2:
                pind = PlayerIndex.One;
                break;
            case 3:
                pind = PlayerIndex.Two;
                break;
            case 4:
                pind = PlayerIndex.Three;
                break;
            case 5:
                pind = PlayerIndex.Four;
                break;
        }
    }


    /// <summary>
    /// Player numbers outside 1 to 4 are ignored.
    /// </summary>
    public static void SetPlayerConfig(int pNum, int value)
    {
        switch (pNum)
        {
            case 1:
                Player1Config = value;
                break;
            case 2:
                Player2Config = value;
                break;
            case 3:
                Player3Config = value;
                break;
            case 4:
                Player4Config = value;
                break;
        }
    }

    public void OnDestroy()
    {
    }
}
