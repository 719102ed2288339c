/*
 * Shows a hold-to-exit prompt, using the English child or the other-language child, while Escape,
 * Backspace or any active gamepad's B button is held. It loads multimenu2 after 1.5 seconds of
 * continuous holding. Releasing resets the timer and hides both prompts.
 */
using UnityEngine;
using FakeXInput;
using I2.Loc;

public class multiExitInGame : MonoBehaviour 
{
	public GameObject childEng;
	public GameObject childMult;
	private float heldTime;
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Backspace) || isBHeld(controllerSystem.Player1Config, 0) || isBHeld(controllerSystem.Player2Config, 1) || isBHeld(controllerSystem.Player3Config, 2) || isBHeld(controllerSystem.Player4Config, 3))
		{
			heldTime += Time.deltaTime;
			if (LocalizationManager.CurrentLanguage == "English")
				childEng.SetActive(true);
			else
				childMult.SetActive(true);
			if (heldTime>1.5f)
			{
				heldTime = 0;
				Application.LoadLevel("multimenu2");
			}
		}
		else
		{
			heldTime= 0;
			childEng.SetActive(false);
			childMult.SetActive(false);
		}
		
	}
	
	public bool isBHeld(int controlType, int index)
	{
		// Config values below 2 are not read as gamepads. From 2 onward the pad index is config
		// minus 2, so a config of 3 reads PlayerIndex.Two.
		if (controlType < 2 || index >= controllerSystem.NumPlayers)
			return false;
		
		int jind = controlType-2;
		GamePadState state = GamePad.GetState((PlayerIndex)jind);
		if (state.Buttons.B == ButtonState.Pressed)
			return true;
		return false;
	}
	
	
}
