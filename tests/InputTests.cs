/*
 * checkCompatability loads the multimenu2 lobby and exposes attached InControl pads in attach
 * order through the FakeXInput GamePad API. controllerSystem maps each player's config to keyboard
 * axes, keys or a pad. The Player helper sets a player's static config first and then creates that
 * player's controllerSystem, so the component is created with the config already in place.
 */
using FakeXInput;
using InControl;
using UnityEngine;
using Xunit;

public class InputTests : SceneTest
{
	[Fact]
	public void CheckCompatabilityStartsThePadsInOrderAndLoadsTheLobby()
	{
		InputDevice[] pads = { Host.AttachPad(), Host.AttachPad() };
		new GameObject("check").AddComponent<checkCompatability>();
		Host.Step();
		Assert.Equal("multimenu2", Application.loadedLevelName);

		Host.Set(pads[1].LeftStickX, -0.5f);
		Host.Set(pads[1].Action1, 1);
		Host.Set(pads[0].Command, 1);
		// The second attached pad is read as PlayerIndex.Two. Action1 maps to A and Command maps
		// to Start.
		GamePadState two = GamePad.GetState(PlayerIndex.Two);
		Assert.Equal(-0.5f, two.ThumbSticks.Left.X);
		Assert.Equal(ButtonState.Pressed, two.Buttons.A);
		Assert.Equal(ButtonState.Released, two.Buttons.B);
		Assert.Equal(ButtonState.Pressed, GamePad.GetState(PlayerIndex.One).Buttons.Start);
		Host.Set(pads[1].Action1, 0);
		// The same state value reads A as released after the change, without fetching it again.
		Assert.Equal(ButtonState.Released, two.Buttons.A);

		GamePadState three = GamePad.GetState(PlayerIndex.Three);
		// A slot with no pad attached reads as neutral.
		Assert.Equal(0f, three.ThumbSticks.Left.Y);
		Assert.Equal(ButtonState.Released, three.Buttons.Start);
	}

	controllerSystem Player(int player, int config)
	{
		controllerSystem.SetPlayerConfig(player, config);
		controllerSystem c = new GameObject("camera" + player).AddComponent<controllerSystem>();
		c.PNumber = player;
		return c;
	}

	[Fact]
	public void EachConfigReadsItsOwnKeysOrPad()
	{
		InputDevice pad = Host.AttachPad();
		Host.AttachPad();
		GamePad.Initialize();
		controllerSystem.NumPlayers = 4;
		// Configs 0 and 1 read the K1 and K2 keyboard axes, with E counting as special for config
		// 1. Configs 2 and 3 read the first and second pads.
		controllerSystem arrows = Player(1, 0), wasd = Player(2, 1), first = Player(3, 2), second = Player(4, 3);
		Host.SetAxis("HorizontalK1", 0.5f);
		Host.SetAxis("VerticalK2", -1);
		Host.Press(KeyCode.E);
		Host.Set(pad.LeftStickX, 1);
		Host.Set(pad.Action1, 1);
		Host.Step();

		Assert.Equal(0.5f, arrows.HorizInput);
		Assert.False(arrows.isSpecialPressed);
		Assert.Equal(-1f, wasd.VertInput);
		Assert.True(wasd.isSpecialPressed);
		Assert.Equal(1f, first.HorizInput);
		Assert.True(first.isSpecialPressed);
		// The second pad has no input, so that player reads zero.
		Assert.Equal(0f, second.HorizInput);
		Assert.False(second.isSpecialPressed);
	}

	[Fact]
	public void PadRumbleIsCappedAndDecaysAndResetLastsOneFramePerPress()
	{
		InputDevice pad = Host.AttachPad();
		GamePad.Initialize();
		controllerSystem.NumPlayers = 3;
		controllerSystem arrows = Player(1, 0), wasd = Player(2, 1), padPlayer = Player(3, 2), absent = Player(4, 3);
		Host.Step();
		// With three players, the fourth player's component disables itself.
		Assert.False(absent.enabled);

		padPlayer.rumble = 3;
		Host.Step();
		// Rumble set to 3 reads 0.98 after one step and reaches 0 or below within a second.
		Assert.Equal(0.98f, padPlayer.rumble, 3);
		Host.Seconds(1);
		Assert.True(padPlayer.rumble <= 0);
		arrows.rumble = 1;
		Host.Step();
		// A keyboard player's rumble goes straight to 0.
		Assert.Equal(0f, arrows.rumble);

		Host.Press(KeyCode.RightShift);
		Host.Step();
		// RightShift resets the arrow-key player and LeftShift resets the WASD player. Each holds
		// for one step while the key stays pressed.
		Assert.True(arrows.isResetPressed);
		Assert.False(wasd.isResetPressed);
		Host.Step();
		Assert.False(arrows.isResetPressed);
		Host.Press(KeyCode.LeftShift);
		Host.Step();
		Assert.True(wasd.isResetPressed);
		Assert.False(arrows.isResetPressed);

		Host.Set(pad.Action2, 1);
		Host.Step();
		Assert.True(padPlayer.isResetPressed);
		Host.Step();
		// The pad's Action2 also resets for one step only.
		Assert.False(padPlayer.isResetPressed);
		Host.Set(pad.Action2, 0);
		Host.Step();
		Host.Set(pad.Action2, 1);
		Host.Step();
		// The pad has to be released and pressed again to reset once more.
		Assert.True(padPlayer.isResetPressed);
	}
}
