/*
 * Drives the multiplayer in-match components through Host: pause toggling, holding exit to go back
 * to the lobby, and gravity changes that stack. Players sets up what the first two tests share:
 * two attached pads with the first kept in a field, the pad layer initialised, two players and
 * per-slot configs. Each test then feeds input, advances time and checks globals such as
 * Time.timeScale, AudioListener.pause and Application.loadedLevelName.
 */
using FakeXInput;
using InControl;
using UnityEngine;
using Xunit;

public class MatchTests : SceneTest
{
	InputDevice pad;

	void Players()
	{
		// The first attached pad is the one the tests expect to count as a joined player's input.
		pad = Host.AttachPad();
		Host.AttachPad();
		GamePad.Initialize();
		controllerSystem.NumPlayers = 2;
		// Configs are set for three slots even though NumPlayers is 2.
		controllerSystem.SetPlayerConfig(1, 0);
		controllerSystem.SetPlayerConfig(2, 2);
		controllerSystem.SetPlayerConfig(3, 3);
	}

	[Fact]
	public void AKeyboardOrAJoinedPadTogglesPauseOncePerPress()
	{
		Players();
		multiPause p = new GameObject("pause").AddComponent<multiPause>();
		p.pausetext = new GameObject("text");
		p.pausetext.AddComponent<TextMesh>();
		p.pausetext.SetActive(false);
		Host.Press("PauseKeyboard");
		Host.Step(3);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.True(p.pausetext.activeSelf);
		Assert.Equal("Paused", p.pausetext.GetComponent<TextMesh>().text);

		// Command on InputManager.Devices[1] is expected to leave the game paused, while the same
		// press on pad unpauses it.
		Host.Set(InputManager.Devices[1].Command, 1);
		Host.Step();
		Assert.Equal(0f, Time.timeScale);
		Host.Set(pad.Command, 1);
		Host.Step(3);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.False(p.pausetext.activeSelf);
	}

	[Fact]
	public void HoldingExitForOneAndAHalfSecondsReturnsToTheLobby()
	{
		Players();
		multiExitInGame exit = new GameObject("exit").AddComponent<multiExitInGame>();
		exit.childEng = new GameObject("english");
		exit.childMult = new GameObject("other");
		Host.Step();
		Assert.False(exit.childEng.activeSelf || exit.childMult.activeSelf);

		// Two seconds of Action2 on the other device show no prompt, but one second on the joined
		// pad shows the English one.
		Host.Set(InputManager.Devices[1].Action2, 1);
		Host.Seconds(2);
		Assert.False(exit.childEng.activeSelf);
		Host.Set(pad.Action2, 1);
		Host.Seconds(1);
		Assert.True(exit.childEng.activeSelf);
		Host.Set(pad.Action2, 0);
		Host.Step();
		// With a non-English language, the other prompt object appears instead of the English one.
		I2.Loc.LocalizationManager.CurrentLanguage = "French";
		Host.Press(KeyCode.Escape);
		Host.Seconds(1.4f);
		Assert.True(exit.childMult.activeSelf);
		// At 1.4 seconds of holding Escape no level has loaded yet, and at 1.6 seconds it has,
		// which brackets a 1.5-second hold.
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Host.Seconds(0.2f);
		Assert.Equal("multimenu2", Application.loadedLevelName);
	}

	[Fact]
	public void GravityReturnsToNormalWhenTheLastChangeEnds()
	{
		gravController g = new GameObject("gravity").AddComponent<gravController>();
		g.ChangeGrav();
		g.ChangeGrav();
		// Two ChangeGrav calls need two UnchangeGrav calls. The first undo leaves the gravity set
		// here, Vector3.up, untouched, and only the second restores a y of -17.47.
		Physics.gravity = Vector3.up;
		g.UnchangeGrav();
		Assert.Equal(Vector3.up, Physics.gravity);
		g.UnchangeGrav();
		Assert.Equal(-17.47f, Physics.gravity.y, 3);
	}
}
