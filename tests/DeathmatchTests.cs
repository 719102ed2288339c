/*
 * Plays deathmatch rounds in the arena level. Scene loads the level, seeds the static score array
 * and player count, then adds a dmRound with its hidden UI templates and one split-screen bus per
 * player, each carrying a dmLoser. dmRound.scores, controllerSystem.NumPlayers and results.winner
 * and wintype are static, so each test sets them before building and reads them afterwards. The
 * last test runs the results screen that those statics feed. Tokens and buttons are counted as
 * copies of their hidden templates through Build.Copies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeathmatchTests : SceneTest
{
	dmRound round;
	mdrive1[] buses;

	void Scene(int players, params int[] scores)
	{
		Application.LoadLevel("arena");
		Host.Step();
		// The array has one entry per player slot, and index 0 is player 1. A win by player 1 in
		// the second test turns {0,0,0,0} into {1,0,0,0}.
		dmRound.scores = scores;
		controllerSystem.NumPlayers = players;
		round = new GameObject("round").AddComponent<dmRound>();
		round.winnerz = Build.Disabled<winui>("win");
		new GameObject("text").AddComponent<TextMesh>().transform.parent = round.winnerz.transform;
		round.goToResults = Build.Hidden("results");
		round.token = Build.Hidden("token");
		round.token.transform.parent = new GameObject("hud").transform;
		round.abutt = Build.Hidden("abutt");
		round.ebutt = Build.Hidden("ebutt");
		round.ctrlbutt = Build.Hidden("ctrlbutt");
		buses = new mdrive1[players];
		for (int i = 0; i < players; i++)
		{
			// The first argument is the 1-based player number and the second is the 0-based index.
			buses[i] = Build.SplitBus(i + 1, i);
			buses[i].gameObject.AddComponent<dmLoser>();
		}
		Host.Step();
	}

	[Fact]
	public void TokensShowTheScoresAndPowerBusesBlinkTheirButton()
	{
		// Player 1 uses config 3 and player 2 uses config 5. These choose which button icon is
		// shown in each half of the screen.
		busSpawnPoint.SetPlayerConfig(1, 3);
		busSpawnPoint.SetPlayerConfig(2, 5);
		Scene(2, 2, 1, 0, 0);
		GameObject[] tokens = Build.Copies("token");
		// With scores 2 and 1 there are three tokens. Player 1's two sit at x = -1.25 and 1.25,
		// and player 2's one sits at x = 0.
		Assert.Equal(new[] { -1.25f, 1.25f, 0f }, tokens.Select(t => t.transform.localPosition.x));
		// Player 1's tokens are at y = 18.5 and player 2's is at -18.5, one set for each half of
		// the screen.
		Assert.Equal(new[] { 18.5f, 18.5f, -18.5f }, tokens.Select(t => t.transform.localPosition.y));
		GameObject icon = Build.Copies("ctrlbutt").Single();
		// Config 3 shows ctrlbutt for player 1 at y = 16. Config 5 shows ebutt for player 2 at y =
		// -16. No config here uses abutt.
		Assert.Equal(16f, icon.transform.localPosition.y);
		Assert.Equal(-16f, Build.Copies("ebutt").Single().transform.localPosition.y);
		Assert.Empty(Build.Copies("abutt"));
		// The icon blinks: it is off at 0.4 s and on at 0.8 s. After about 4.8 s in total it stays
		// off.
		Host.Seconds(0.4f);
		Assert.False(icon.activeSelf);
		Host.Seconds(0.4f);
		Assert.True(icon.activeSelf);
		Host.Seconds(4);
		Assert.False(icon.activeSelf);
	}

	[Fact]
	public void TheLastBusLeftWinsTheRoundOnce()
	{
		Scene(3, 0, 0, 0, 0);
		Host.Ground(buses[2], false);
		// Airborne with velocity forced to zero for 22 steps, player 3's bus is marked as lost.
		for (int i = 0; i < 22; i++)
		{
			buses[2].rigidbody.velocity = Vector3.zero;
			Host.Step();
		}
		Assert.True(dmRound.PlayerLost[2]);
		// Moving again clears that flag in one step, so a loss from standing still can be undone.
		buses[2].rigidbody.velocity = Vector3.forward * 10;
		Host.Step();
		Assert.False(dmRound.PlayerLost[2]);

		// The lose box disables the bus and makes its camera stationary. With two buses still in
		// play, no winner is shown yet.
		Host.Trigger(Build.Prop("lose box", "Untagged", null).gameObject.AddComponent<multiLoseBox>(), buses[2].GetComponent<Collider>());
		Host.Step(2);
		Assert.True(buses[2].mCam.GetComponent<cam>().stationary);
		Assert.False(buses[2].enabled);
		Assert.False(round.winnerz.enabled);

		Host.Ground(buses[1], false);
		for (int i = 0; i < 30; i++)
		{
			buses[1].rigidbody.velocity = Vector3.zero;
			Host.Step();
		}
		// After bus index 1 also stalls, player 1 is the last bus left. The win screen names that
		// player and score index 0 becomes 1.
		Assert.True(round.winnerz.enabled);
		Assert.Equal("PLAYER 1 WON!", round.winnerz.GetComponentInChildren<TextMesh>().text);
		Assert.Equal(new[] { 1, 0, 0, 0 }, dmRound.scores);
		Host.Seconds(3);
		Assert.True(round == null);
		// Three seconds later the round object is gone and the scores have not changed again, so
		// the point was given once.
		Assert.Equal(new[] { 1, 0, 0, 0 }, dmRound.scores);
	}

	[Fact]
	public void AThirdPointSetsTheResultsAndLeadsToThem()
	{
		busSpawnPoint.SetPlayerConfig(2, 5);
		Scene(2, 0, 2, 0, 0);
		// Player 1 drops to y = -60 while player 2 holds 2 points. One step gives player 2 the
		// third point.
		buses[0].transform.position = new Vector3(0, -60, 0);
		Host.Step();
		Assert.Equal(2, results.winner);
		Assert.Equal(5, results.wintype);
		// The winner and player 2's config 5 are stored for the results screen, and the scores
		// reset to four zeros.
		Assert.Equal(new int[4], dmRound.scores);
		Host.Seconds(3.1f);
		Assert.True(round.goToResults.activeSelf);
	}

	[Fact]
	public void TheResultsShowTheWinnersBusSpinningThenReturnToTheLobby()
	{
		// The prefab below is registered under the path that the results screen is expected to
		// load for this winner and type.
		results.winner = 2;
		results.wintype = 2;
		controllerSystem.SetPlayerConfig(2, 3);
		dmRound.scores = new[] { 1, 3, 0, 0 };
		GameObject prefab = Build.Body("big bus");
		prefab.SetActive(false);
		prefab.AddComponent<mdrive1>();
		Build.Front(prefab.transform);
		Host.Register("Multiplayer/2/2", prefab);
		GameObject screen = new GameObject("results");
		screen.AddComponent<TextMesh>();
		screen.AddComponent<results>();
		Host.Step(2);

		Assert.Equal("PLAYER 2 WINS", screen.GetComponent<TextMesh>().text);
		// winnerControl picks up the config that was set for player 2.
		Assert.Equal(3, results.winnerControl);
		mdrive1 shown = Host.Scene.Select(o => o.GetComponent<mdrive1>()).Single(m => m != null);
		// The shown bus is for display only. It is disabled and kinematic, its destroy child is
		// off, and it sits at y = 3 under an IntroBusRot parent that turns it.
		Assert.False(shown.enabled);
		Assert.True(shown.rigidbody.isKinematic);
		Assert.False(shown.GetComponentInChildren<destroy>().enabled);
		Assert.Equal(3f, shown.transform.position.y);
		Assert.NotNull(shown.transform.parent.GetComponent<IntroBusRot>());
		Host.Seconds(0.5f);
		Assert.True(shown.transform.rotation.eulerAngles.y > 1);
		// Opening the results also clears the scores.
		Assert.Equal(new int[4], dmRound.scores);

		// Pressing W returns to multimenu2. The level has not loaded after 2.3 s but has by 2.6 s.
		Host.Press(KeyCode.W);
		Host.Seconds(2.3f);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Host.Seconds(0.3f);
		Assert.Equal("multimenu2", Application.loadedLevelName);
	}
}
