/*
 * Drives the multimenu2 lobby. Lobby registers twelve bus models, each with three hat children and
 * a confetti effect. It builds four multisubmenu slots, each with a hidden multiselector, then
 * waits 0.32 s. Tests join players by tapping keys or pad buttons, step through buses and hats,
 * confirm, and check that MapSelect loads with the chosen configs and buses. Dispose resets the
 * static unlock, hat and mode state after each test. OldLobbyTests covers the older multimenu.
 */
using System;
using System.Linq;
using FakeXInput;
using InControl;
using UnityEngine;
using Xunit;

public class LobbyTests : SceneTest, IDisposable
{
	multimenu2 menu;
	multisubmenu[] slots = new multisubmenu[4];

	public void Dispose()
	{
		// Hat indices 1 to 49 and bus indices 1 to 11 are relocked. Index 0 is left as it is.
		for (int i = 1; i < 50; i++)
			HatSettings.hats[i] = false;
		for (int i = 1; i < 12; i++)
			ContentLocking.BussesUnlocked[i] = false;
		HatSettings.MultiHats = new int[6];
		multimenu2.SingleBus = false;
		multiselector.globalChange = 0;
	}

	void Lobby()
	{
		Build.Sounds("horn1", "horn2");
		for (int b = 0; b < 12; b++)
		{
			GameObject model = new GameObject("model" + b);
			model.AddComponent<Hatter>();
			for (int h = 1; h <= 3; h++)
				new GameObject("hat" + h).transform.parent = model.transform;
			// Models are loaded by their index under Multiselect, and the shown clone is named
			// like "model2(Clone)".
			Host.Register("Multiselect/" + b, model);
			GameObject confetti = new GameObject("p" + (b + 1));
			confetti.AddComponent<ParticleSystem>();
			// Confetti paths are 1-based, so confirming bus 2 spawns p3.
			Host.Register("Sprites/Confetti/p" + (b + 1), confetti);
		}
		menu = new GameObject("menu").AddComponent<multimenu2>();
		for (int i = 0; i < 4; i++)
		{
			slots[i] = new GameObject("slot" + i).AddComponent<multisubmenu>();
			slots[i].enabled = false;
			slots[i].tm = new GameObject("label").AddComponent<TextMesh>();
			new GameObject("press icon").transform.parent = slots[i].tm.transform;
			GameObject selector = new GameObject("selector");
			selector.transform.parent = slots[i].transform;
			// The selector stays hidden until a player joins the slot.
			selector.SetActive(false);
			multiselector s = slots[i].selector = selector.AddComponent<multiselector>();
			s.busname = new GameObject("busname").AddComponent<TextMesh>();
			s.tm = new GameObject("prompt").AddComponent<TextMesh>();
			s.spinSpot = new GameObject("spin");
			s.spinSpot.AddComponent<IntroBusRot>();
			s.arrows = new GameObject("arrows");
			menu.submenus[i] = slots[i];
		}
		// The first test holds UpArrow through this wait and expects no join from it.
		Host.Seconds(0.32f);
	}

	static void Tap(KeyCode key)
	{
		Host.Press(key);
		Host.Step();
		Host.Release(key);
		Host.Step();
	}

	static void Tap(InputControl button)
	{
		Host.Set(button, 1);
		Host.Step();
		Host.Set(button, 0);
		Host.Step();
	}

	/// <summary>
	/// The shown bus model is the first child of the selector's spin spot.
	/// </summary>
	Transform Model(int slot) { return slots[slot].selector.spinSpot.transform.GetChild(0); }

	[Fact]
	public void ControlsJoinOnceIntoTheLowestFreeSlotAndCanLeave()
	{
		InputDevice pad1 = Host.AttachPad(), pad2 = Host.AttachPad();
		GamePad.Initialize();
		new GameObject("choice").AddComponent<BusSelection>();
		dmRound.scores = new[] { 1, 0, 0, 0 };
		Host.Press(KeyCode.UpArrow);
		Host.Step();
		Lobby();
		Assert.True(BusSelection.main == null);
		// Opening the lobby clears BusSelection.main, resets the scores and sets gravity to
		// -17.47.
		Assert.Equal(new int[4], dmRound.scores);
		Assert.Equal(-17.47f, Physics.gravity.y, 3);
		Assert.False(slots[0].enabled);
		Host.Release(KeyCode.UpArrow);
		Host.Step();

		Tap(KeyCode.UpArrow);
		Tap(KeyCode.W);
		Tap(pad1.Action1);
		Tap(KeyCode.UpArrow);
		// Slots fill in the order the players join. The second UpArrow does not add another slot.
		Assert.Equal(new[] { "Arrow Keys", "WASD", "Controller 1" }, slots.Take(3).Select(s => s.tm.text));
		Assert.False(slots[3].enabled);
		// The pad player in the third slot gets config 2.
		Assert.Equal(2, controllerSystem.Player3Config);
		Assert.True(Build.Playing("horn1") || Build.Playing("horn2"));
		Assert.Equal("model0(Clone)", Model(1).name);

		Assert.False(menu.isBHeld());
		Host.Set(pad2.Action2, 1);
		// isBHeld reads the second pad's B button straight away, without a step.
		Assert.True(menu.isBHeld());
		Host.Set(pad2.Action2, 0);

		Tap(KeyCode.S);
		Assert.False(slots[1].enabled);
		Assert.False(slots[1].selector.gameObject.activeSelf);
		// S makes the WASD player leave slot 1, which hides its selector and shows the join prompt
		// again.
		Assert.Equal("Press       or   !", slots[1].tm.text);
		Tap(pad2.Action1);
		Assert.Equal("Controller 2", slots[1].tm.text);
		Tap(KeyCode.W);
		// The second pad takes the lowest free slot, 1, so WASD rejoins in slot 3.
		Assert.Equal("WASD", slots[3].tm.text);
	}

	[Fact]
	public void PlayersStepThroughUnlockedBusesAndHatsThenConfirmAndTheMapSelectLoads()
	{
		ContentLocking.BussesUnlocked[2] = true;
		HatSettings.hats[3] = true;
		InputDevice pad = Host.AttachPad();
		GamePad.Initialize();
		Lobby();
		Tap(KeyCode.UpArrow);
		Tap(KeyCode.W);
		Tap(pad.Action1);

		Tap(KeyCode.RightArrow);
		// With only bus 2 unlocked besides the default, RightArrow skips the locked bus 1.
		Assert.Equal("Ultra Bus", slots[0].selector.busname.text);
		Assert.Equal("model2(Clone)", Model(0).name);
		Tap(KeyCode.RightArrow);
		// Pressing right again moves on to the Mr. Bus entry, and left returns to model2.
		Assert.Equal("Mr. Bus", slots[0].selector.busname.text);
		Tap(KeyCode.LeftArrow);
		Assert.Equal("model2(Clone)", Model(0).name);

		Tap(KeyCode.UpArrow);
		Assert.Equal("PICK-A-HAT", slots[0].selector.tm.text);
		// UpArrow switches the selector from buses to hats.
		Assert.True(slots[0].selector.spinSpot.GetComponent<IntroBusRot>().hatSwitch);
		Tap(KeyCode.RightArrow);
		Assert.Equal(3, HatSettings.MultiHats[0]);
		// Hat 3 is the only unlocked hat, so it is chosen and only the third hat child is active.
		Assert.Equal(new[] { false, false, true }, Model(0).Cast<Transform>().Select(h => h.gameObject.activeSelf));
		Tap(KeyCode.UpArrow);
		Assert.Equal("SELECTED", slots[0].selector.tm.text);
		Assert.True(slots[0].confirmed);
		Assert.Equal(2, busSpawnPoint.Player1BusSelection);
		Assert.Equal("p3(Clone)", slots[0].selector.transform.GetChild(0).name);
		// The next UpArrow confirms: bus 2 is stored for player 1, its confetti spawns and the
		// arrows hide.
		Assert.False(slots[0].selector.arrows.activeSelf);

		Tap(KeyCode.DownArrow);
		Assert.False(slots[0].confirmed);
		Assert.Equal("Select Your Bus", slots[0].selector.tm.text);
		// DownArrow cancels the confirmation and brings the arrows back.
		Assert.True(slots[0].selector.arrows.activeSelf);
		Tap(KeyCode.UpArrow);
		// Two UpArrow taps go through hat selection and confirm again.
		Tap(KeyCode.UpArrow);

		Tap(KeyCode.S);
		Tap(pad.Action1);
		// After WASD leaves, the pad player's first tap does not start the map select yet.
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Tap(pad.Action1);
		Assert.Equal("MapSelect", Application.loadedLevelName);
		Assert.Equal(2, controllerSystem.NumPlayers);
		Assert.Equal(0, controllerSystem.Player1Config);
		Assert.Equal(2, controllerSystem.Player2Config);
		// The remaining players are renumbered: the pad player becomes player 2 with config 2 and
		// the default bus 0.
		Assert.Equal(0, busSpawnPoint.Player2BusSelection);
	}

	[Fact]
	public void TheQuestionBusSwapsInARandomBusOnConfirming()
	{
		ContentLocking.BussesUnlocked[11] = true;
		Lobby();
		Tap(KeyCode.UpArrow);
		Tap(KeyCode.LeftArrow);
		// Only buses 0 and 11 are unlocked, so LeftArrow from bus 0 reaches the Random Bus entry.
		Assert.Equal("Random Bus", slots[0].selector.busname.text);
		Tap(KeyCode.UpArrow);
		Assert.Equal(0, busSpawnPoint.Player1BusSelection);
		// Confirming swaps in a concrete bus, and the test expects 0, the only other unlocked bus
		// here. The shown model follows that bus.
		Assert.Equal("model" + busSpawnPoint.Player1BusSelection + "(Clone)", Model(0).name);
	}

	[Fact]
	public void InSingleBusModeAnyPlayerMovesEverySelector()
	{
		multimenu2.SingleBus = true;
		Lobby();
		Tap(KeyCode.UpArrow);
		Tap(KeyCode.W);
		Tap(KeyCode.D);
		Assert.Equal("Sir Bus", slots[0].selector.busname.text);
		// With SingleBus on, D from the WASD player moves both selectors.
		Assert.Equal("Sir Bus", slots[1].selector.busname.text);
		Tap(KeyCode.LeftArrow);
		Tap(KeyCode.LeftArrow);
		Assert.Equal("Random Bus", slots[1].selector.busname.text);
		Tap(KeyCode.UpArrow);
		Tap(KeyCode.W);
		Assert.Equal("MapSelect", Application.loadedLevelName);
		// Both players confirming loads MapSelect with the same bus for each.
		Assert.Equal(busSpawnPoint.Player1BusSelection, busSpawnPoint.Player2BusSelection);
	}
}

public class OldLobbyTests : SceneTest
{
	[Theory, InlineData(true), InlineData(false)]
	public void PlayersJoinInPressOrderAndConfirmationShowsTheMapMenu(bool singleBus)
	{
		multimenu.SingleBus = singleBus;
		multimenu.GameType = 1;
		Build.Sounds("some jive shit");
		multimenu menu = new GameObject("menu").AddComponent<multimenu>();
		for (int i = 0; i < 4; i++)
			menu.submenus[i] = new GameObject("slot" + i).AddComponent<multisubmenu>();
		menu.multiplaymode = new GameObject("lobby");
		menu.mapmenu1 = new GameObject("maps");
		menu.mapmenu1.SetActive(false);
		Host.Press(KeyCode.W);
		Host.Step();
		Assert.True(bussounds.main.isSongPlaying("some jive shit"));
		Host.Press(KeyCode.UpArrow);
		Host.Step(2);
		// W pressed before UpArrow gives player 1 config 1 and player 2 config 0.
		Assert.Equal(1, controllerSystem.Player1Config);
		Assert.Equal(0, controllerSystem.Player2Config);
		Assert.Equal(2, controllerSystem.NumPlayers);

		menu.submenus[0].confirmed = true;
		Host.Step();
		// After one confirmation, the map menu opens only in single-bus mode.
		Assert.Equal(singleBus, menu.mapmenu1.activeSelf);
		menu.submenus[1].confirmed = true;
		Host.Step();
		Assert.False(menu.multiplaymode.activeSelf);
		// Once both are confirmed, the lobby hides and MultiTrixLvl loads.
		Assert.Equal("MultiTrixLvl", Application.loadedLevelName);
		multimenu.SingleBus = true;
		multimenu.GameType = 0;
	}
}
