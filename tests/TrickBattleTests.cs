/*
 * Tests a split-screen trick round. Scene builds a trickRound with four fare displays, two
 * alternates, a clock and a win UI, then spawns one grounded bus per player with its index. Each
 * test moves buses through ground contact, spin and time with Host, then checks display text,
 * money labels and fare totals.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrickBattleTests : SceneTest
{
	trickRound round;
	mdrive1[] buses;

	/// <summary>
	/// Builds an inactive display with its own TextMesh, combotime and monie labels, and an
	/// inactive fare counter reachable through f.
	/// </summary>
	static multitrix Display(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<TextMesh>();
		multitrix t = go.AddComponent<multitrix>();
		t.combotime = new GameObject("combotime").AddComponent<TextMesh>();
		t.monie = new GameObject("monie").AddComponent<TextMesh>();
		GameObject counter = new GameObject("fare");
		counter.SetActive(false);
		counter.AddComponent<TextMesh>();
		t.f = counter.AddComponent<fare>();
		return t;
	}

	void Scene(int players, int seconds = 120)
	{
		controllerSystem.NumPlayers = players;
		// NumPlayers is set before the round component is added.
		round = new GameObject("round").AddComponent<trickRound>();
		// All four slots are filled whatever the player count.
		for (int i = 0; i < 4; i++)
			round.mtricks[i] = Display("display" + i);
		round.alttrick1 = Display("alt1");
		round.alttrick2 = Display("alt2");
		round.clock = new GameObject("clock").AddComponent<missionclock>();
		round.clock.gameObject.AddComponent<TextMesh>();
		round.clock.minutes = 0;
		round.clock.seconds = seconds;
		round.win = Build.Disabled<winui>("win");
		new GameObject("text").AddComponent<TextMesh>().transform.parent = round.win.transform;
		buses = new mdrive1[players];
		for (int i = 0; i < players; i++)
		{
			buses[i] = Build.SplitBus(i + 1, i);
			buses[i].gameObject.AddComponent<trickBusLocal>().index = i;
			Host.Ground(buses[i], true);
		}
		Host.Step();
	}

	[Fact]
	public void EachBusBanksItsTricksIntoItsOwnFareListingFiveLines()
	{
		Scene(2);
		multitrix display = round.mtricks[0];
		Transform t = buses[0].transform;
		for (int i = 0; i < 7; i++)
		{
			Host.Ground(buses[0], false);
			// Six barrel rolls, then a half roll with a half spin: a sham.
			buses[0].rigidbody.angularVelocity = i < 6 ? t.forward * 2 * Mathf.PI : (t.forward + t.up) * Mathf.PI;
			Host.Seconds(1);
			buses[0].rigidbody.angularVelocity = Vector3.zero;
			Host.Ground(buses[0], true);
			Host.Step();
			// After six rolls the list shows five BARREL ROLL lines, yet monie and the fare both
			// count all six at 600 each.
			if (i == 5)
			{
				Assert.Equal(5, display.GetComponent<TextMesh>().text.Split('\n').Count(l => l.EndsWith("BARREL ROLL")));
				Assert.Equal("$3,600", display.monie.text);
				Host.Seconds(1.6f);
				Assert.Equal(6 * 600, display.f.Amount);
			}
		}
		// The sham replaces the list and banks 750, as in the single-bus test: 150 times speed
		// bonus 5.
		Assert.Equal("HALF SHAM\n", display.GetComponent<TextMesh>().text);
		Host.Seconds(1.6f);
		Assert.Equal(6 * 600 + 750, display.f.Amount);
		// Bus 0's tricks never reach display 1.
		Assert.Equal(0, round.mtricks[1].f.Amount);
		Assert.Equal(string.Empty, display.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void AFallenOrIdleBusIsResetAndFined()
	{
		Scene(2);
		fare f = round.mtricks[1].f;
		f.AddFair(2500);
		// One step below the drop resets the bus to height 0 and takes 1000: 2500 becomes 1500.
		buses[1].transform.position = new Vector3(0, -60, 0);
		Host.Step();
		Assert.Equal(0f, buses[1].transform.position.y, 1);
		Assert.Equal(1500, f.Amount);

		Host.Ground(buses[1], false);
		// Twenty-one airborne steps at zero velocity take another 1000 and leave the bus moving at
		// 50.
		for (int i = 0; i < 21; i++)
		{
			buses[1].rigidbody.velocity = Vector3.zero;
			Host.Step();
		}
		Assert.Equal(500, f.Amount);
		Assert.Equal(50f, buses[1].rigidbody.velocity.magnitude, 1);
	}

	[Fact]
	public void AtTimeoutTheTopFareWinsAndATieRestartsTheClock()
	{
		busSpawnPoint.SetPlayerConfig(2, 7);
		Scene(3, 3);
		// With three players, slot 0 becomes alttrick1 and both alternates stay active.
		Assert.Same(round.alttrick1, round.mtricks[0]);
		Assert.True(round.alttrick2.gameObject.activeSelf && round.mtricks[2].gameObject.activeSelf);
		Assert.Equal("0:03", round.clock.GetComponent<TextMesh>().text);
		Host.Seconds(3.1f);
		// At timeout the clock restarts at 0:15.
		Assert.Equal("0:15", round.clock.GetComponent<TextMesh>().text);
		// A 700–700 tie restarts it again with no winner.
		round.mtricks[0].f.AddFair(700);
		round.mtricks[1].f.AddFair(700);
		Host.Seconds(15.1f);
		Assert.Equal("0:15", round.clock.GetComponent<TextMesh>().text);
		Assert.False(round.win.enabled);

		round.mtricks[1].f.AddFair(1);
		Host.Seconds(15.1f);
		Assert.True(round.win.enabled);
		Assert.Equal("PLAYER 2 WON!", round.win.GetComponentInChildren<TextMesh>().text);
		Assert.Equal(2, results.winner);
		Assert.Equal(7, results.wintype);
	}
}
