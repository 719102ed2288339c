/*
 * Tests split-screen spawning and per-player bus control. Point builds one player's spawn point
 * with its own camera, which carries a controllerSystem for that player number, a disabled cam and
 * a hidden player tag. The spawn test registers a prefab under a resource path. It checks that
 * point one spawns it and wires camera, tag, minimap marker, aggregate centre and hat, while point
 * two stays empty. The other tests cover steering, air control, resets, rumble and engine audio
 * for buses built per player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SplitScreenTests : SceneTest
{
	static busSpawnPoint Point(int player)
	{
		GameObject camera = new GameObject("camera" + player);
		camera.AddComponent<Camera>();
		camera.AddComponent<controllerSystem>().PNumber = player;
		camera.AddComponent<cam>().enabled = false;
		busSpawnPoint p = new GameObject("point" + player).AddComponent<busSpawnPoint>();
		p.pCam = camera.GetComponent<Camera>();
		p.playertag = new GameObject("tag" + player).AddComponent<PlayerTag>();
		p.playertag.gameObject.SetActive(false);
		return p;
	}

	[Fact]
	public void AJoinedPlayersPointSpawnsTheirBusWearingTheirHat()
	{
		// One player with hat 2 chosen. MultiHats is static, so the entry is cleared at the end.
		controllerSystem.NumPlayers = 1;
		controllerSystem.SetPlayerConfig(1, 1);
		busSpawnPoint.SetPlayerConfig(1, 2);
		HatSettings.MultiHats[1] = 2;
		GameObject prefab = Build.Body("big bus");
		prefab.SetActive(false);
		mdrive1 m = prefab.AddComponent<mdrive1>();
		m.AheadCollider = prefab.transform.GetChild(4).gameObject;
		m.hatter = new GameObject("hats").AddComponent<Hatter>();
		m.hatter.transform.parent = prefab.transform;
		new GameObject("hat1").transform.parent = m.hatter.transform;
		new GameObject("hat2").transform.parent = m.hatter.transform;
		Host.Register("Multiplayer/2/1", prefab);
		minimap map = new GameObject("map").AddComponent<minimap>();
		new GameObject("marker1").transform.parent = map.transform;
		busAggregate.main = new GameObject("centre").AddComponent<busAggregate>();
		busSpawnPoint one = Point(1), two = Point(2);
		one.transform.position = new Vector3(10, 0, 20);
		Host.Step(2);

		cam c = one.pCam.GetComponent<cam>();
		Transform bus = c.target;
		// The spawned bus sits at the point's x and its camera is enabled with fback 22.
		Assert.Equal(10f, bus.position.x, 3);
		Assert.True(c.enabled);
		Assert.Equal(22f, c.fback);
		Assert.Same(bus, one.playertag.target);
		Assert.True(one.playertag.gameObject.activeSelf);
		Host.Step();
		// The tag sits its height above the bus and the aggregate centre follows the bus. The
		// first minimap marker's y equals the bus's z times map.scale.
		Assert.Equal(bus.position.y + one.playertag.height, one.playertag.transform.position.y, 3);
		Assert.Equal(bus.position.x, busAggregate.main.transform.position.x, 3);
		Assert.Equal(bus.position.z * map.scale, map.transform.GetChild(0).localPosition.y, 3);
		// Hat 2 turns on the second hat child and turns off the first.
		Assert.Equal(new[] { false, true }, bus.GetComponent<mdrive1>().hatter.transform.Cast<Transform>().Select(h => h.gameObject.activeSelf));
		Assert.Null(two.pCam.GetComponent<cam>().target);
		Assert.False(two.playertag.gameObject.activeSelf);
		HatSettings.MultiHats[1] = 0;
	}

	[Fact]
	public void EachBusSteersAndTurnsInTheAirFromItsOwnController()
	{
		controllerSystem.NumPlayers = 2;
		mdrive1 a = Build.SplitBus(1, 0), b = Build.SplitBus(2, 1);
		a.speed = b.speed = 100;
		Host.Ground(a, true);
		Host.Ground(b, true);
		// Only player 1's bus steers: its two front wheels turn 20 degrees and it gains more speed
		// than b, whose wheels stay at 0.
		Host.SetAxis("HorizontalK1", 1);
		Host.SetAxis("Horizontal", 1);
		Host.Step(2);
		Assert.Equal(new[] { 20f, 20f, 0f, 0f }, a.GetComponentsInChildren<WheelCollider>().Select(w => w.steerAngle));
		Assert.All(b.GetComponentsInChildren<WheelCollider>(), w => Assert.Equal(0f, w.steerAngle));
		Assert.True(a.rigidbody.velocity.magnitude > b.rigidbody.velocity.magnitude + 1);

		Host.SetAxis("HorizontalK1", 0);
		// In the air, VerticalK2 spins b about x, while a, with no input left, has no angular
		// velocity.
		Host.SetAxis("VerticalK2", 1);
		Host.Step();
		Host.Ground(a, false);
		Host.Ground(b, false);
		Host.Step();
		Assert.Equal(0f, a.rigidbody.angularVelocity.magnitude);
		Assert.True(b.rigidbody.angularVelocity.x > 0);
	}

	[Fact]
	public void ResetPosRumbleAndTheEngineLoopBelongToEachPlayer()
	{
		controllerSystem.NumPlayers = 3;
		mdrive1 m = Build.SplitBus(3, 2);
		m.attachment = new GameObject("trailer").transform;
		m.transform.position = new Vector3(5, 0, 0);
		m.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Step();
		// For player 3, the engine loop starts at audio time 1.
		Assert.Equal(1f, m.audio.time);

		m.transform.position = new Vector3(100, -60, 0);
		m.rigidbody.angularVelocity = Vector3.one;
		// Spawn was x 5 facing +x. ResetPos returns the bus there with velocity 50 along +x and no
		// spin, and puts the attachment at x -10, 15 units behind.
		m.ResetPos();
		Assert.Equal(5f, m.transform.position.x);
		Assert.Equal(50f, m.rigidbody.velocity.x, 3);
		Assert.Equal(Vector3.zero, m.rigidbody.angularVelocity);
		Assert.Equal(-10f, m.attachment.position.x, 3);

		// Two 0.7 calls add up to 1.4, and one step brings the rumble to 0.98.
		m.Rumble(0.7f);
		m.Rumble(0.7f);
		Assert.Equal(1.4f, m.cSystem.rumble, 3);
		Host.Step();
		Assert.Equal(0.98f, m.cSystem.rumble, 3);
	}
}
