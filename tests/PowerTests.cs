/*
 * Runs each bus power under both control set-ups and checks velocity, hp, sounds, particles and
 * materials over time. Scene records split so that Hold can pick the input. It builds either a
 * split-screen bus for player 1, kept in md, or a single-player bus with a main camera, and in
 * both cases adds the gravpower and jukeloop sounds. Source returns the bus's one AudioSource with
 * a given clip name. Host.Ground moves the bus between ground and air so each power's branches are
 * reached.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each power runs on a single-player bus (Jump) and on a split-screen bus (its player's special key).</summary>
public class PowerTests : SceneTest
{
	/// <summary>
	/// Scene sets this field and Hold reads it. Inside each theory the parameter of the same name
	/// hides it.
	/// </summary>
	bool split;
	GameObject bus;
	mdrive1 md;

	void Scene(bool split)
	{
		this.split = split;
		Build.Sounds("gravpower", "jukeloop");
		if (split)
		{
			controllerSystem.NumPlayers = 2;
			md = Build.SplitBus(1, 0);
			bus = md.gameObject;
		}
		else
		{
			drive d = Build.Bus();
			Build.MainCamera(d.transform);
			bus = d.gameObject;
		}
	}

	void Hold(bool on)
	{
		// In split-screen, player 1 uses RightControl; the single-player bus uses the Jump button.
		if (split && on) Host.Press(KeyCode.RightControl);
		if (split && !on) Host.Release(KeyCode.RightControl);
		if (!split && on) Host.Press("Jump");
		if (!split && !on) Host.Release("Jump");
	}

	AudioSource Source(string clip)
	{
		// Single throws if no source, or more than one, carries the clip.
		return bus.GetComponentsInChildren<AudioSource>().Single(a => a.clip != null && a.clip.name == clip);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void GravityBusPushesDownInTheAirOnHpThatRefillsOnTheGround(bool split)
	{
		Scene(split);
		gravbus g = bus.AddComponent<gravbus>();
		g.arrows = new GameObject("arrows").AddComponent<ParticleSystem>();
		SpriteRenderer shown = new GameObject("bars").AddComponent<SpriteRenderer>();
		Sprite full = shown.sprite = new Sprite();
		powerbars bars = shown.gameObject.AddComponent<powerbars>();
		bars.gbus = g;
		bars.Pow1 = new Sprite();
		bars.Pow2 = new Sprite();
		Host.Step();

		// On the ground, holding neither pushes the bus down nor spends hp, which stays at 1.
		Host.Ground(bus.transform, true);
		Hold(true);
		Host.Step(2);
		Assert.Equal(0f, bus.rigidbody.velocity.y);
		Assert.Equal(1f, g.hp);

		// In the air, the same hold drives vertical speed below -1.5, emits arrows at 15 and plays
		// gravpower, while the bar still shows the full sprite.
		Host.Ground(bus.transform, false);
		Host.Step(2);
		Assert.True(bus.rigidbody.velocity.y < -1.5f);
		Assert.Equal(15f, g.arrows.emissionRate);
		Assert.True(Source("gravpower").isPlaying);
		Assert.Same(full, shown.sprite);

		// The bar shows Pow2 at 0.5 seconds. By 1.1 seconds hp is 0 or less, arrows and sound
		// stop, and the bar shows no sprite.
		Host.Seconds(0.5f);
		Assert.Same(bars.Pow2, shown.sprite);
		Host.Seconds(0.6f);
		Assert.True(g.hp <= 0);
		Assert.Equal(0f, g.arrows.emissionRate);
		Assert.False(Source("gravpower").isPlaying);
		Assert.Null(shown.sprite);

		// Releasing in the air refills nothing. Back on the ground, hp reaches about 0.25 in 0.75
		// seconds, a third per second, and the bar shows Pow1.
		Hold(false);
		Host.Seconds(1);
		Assert.True(g.hp <= 0);
		Host.Ground(bus.transform, true);
		Host.Seconds(0.75f);
		Assert.Equal(0.25f, g.hp, 1);
		Assert.Same(bars.Pow1, shown.sprite);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void FakeGravityPushesUpWhileHeldEvenOnTheGround(bool split)
	{
		// Unlike gravbus, this power pushes up even on the ground. After about 1.1 seconds hp is
		// spent and upward speed stops growing. After release, hp refills to about 0.5 in 1.5
		// seconds.
		Scene(split);
		fakegrav g = bus.AddComponent<fakegrav>();
		Host.Ground(bus.transform, true);
		Host.Step();
		Hold(true);
		Host.Step(2);
		Assert.True(bus.rigidbody.velocity.y > 1.5f);
		Host.Seconds(1.1f);
		Assert.True(g.hp <= 0);
		float y = bus.rigidbody.velocity.y;
		Host.Step();
		Assert.True(bus.rigidbody.velocity.y <= y + 0.01f);

		Hold(false);
		Host.Seconds(1.5f);
		Assert.Equal(0.5f, g.hp, 1);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void JukeboxFloatsForOneAndAHalfSecondsAJumpWithItsSongRising(bool split)
	{
		Scene(split);
		jukebox j = bus.AddComponent<jukebox>();
		j.notesReady = new GameObject("ready").AddComponent<ParticleSystem>();
		j.notesPower = new GameObject("power").AddComponent<ParticleSystem>();
		// The ready notes emit while the bus is grounded.
		Host.Ground(bus.transform, true);
		Host.Step();
		Assert.True(j.notesReady.enableEmission);

		// Holding in the air with upward speed 10 flattens vertical speed to 0 and plays jukeloop
		// at a pitch between 0.71 and 0.8. The pitch rises to between 1 and 1.03 by the end of the
		// 1.5-second float.
		Host.Ground(bus.transform, false);
		bus.rigidbody.velocity = new Vector3(0, 10, 30);
		Hold(true);
		Host.Step(3);
		Assert.Equal(0f, bus.rigidbody.velocity.y);
		Assert.True(Source("jukeloop").isPlaying);
		Assert.InRange(Source("jukeloop").pitch, 0.71f, 0.8f);
		Assert.True(j.notesPower.enableEmission);

		Host.Seconds(1.5f);
		Assert.False(Source("jukeloop").isPlaying);
		Assert.InRange(Source("jukeloop").pitch, 1f, 1.03f);
		// After the float, upward speed is left alone. Touching the ground once lets the
		// still-held button float the bus again.
		bus.rigidbody.velocity = new Vector3(0, 10, 30);
		Host.Step();
		Assert.Equal(10f, bus.rigidbody.velocity.y);

		Host.Ground(bus.transform, true);
		Host.Step();
		Host.Ground(bus.transform, false);
		Host.Step(2);
		Assert.Equal(0f, bus.rigidbody.velocity.y);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void LavaBusLaunchesAndBlastsThenCoolsDownThroughItsMaterials(bool split)
	{
		Scene(split);
		lavabus l = bus.AddComponent<lavabus>();
		l.mr = bus.AddComponent<MeshRenderer>();
		Material hot = l.mr.material = new Material();
		l.warm = new Material();
		l.cold = new Material();
		l.explosion = Build.Prop("blast", "Untagged", null).gameObject;
		l.explosion.AddComponent<lavapush>();
		l.explosion.SetActive(false);
		bus.transform.position = new Vector3(0, 0, 20);
		Host.Step();

		// One press sets vertical speed to 20 and spawns exactly one blast copy. The copy excludes
		// md in split-screen and nobody otherwise, and the material turns cold.
		Hold(true);
		Host.Step(2);
		Assert.Equal(20f, bus.rigidbody.velocity.y, 3);
		lavapush blast = Build.Copies("blast").Single().GetComponent<lavapush>();
		// Where the bus, moving 1 a frame, was when it fired.
		Assert.Equal(22f, blast.transform.position.z, 3);
		Assert.Same(split ? md : null, blast.excludePlayer);
		Assert.Same(l.cold, l.mr.material);

		// A second press soon after spawns no new blast. The material is warm at about 4 seconds
		// and back to the original by about 4.35.
		Hold(false);
		Host.Step();
		Hold(true);
		Host.Step(2);
		Assert.Single(Build.Copies("blast"));
		Hold(false);
		Host.Seconds(3.95f);
		Assert.Same(l.warm, l.mr.material);
		Host.Seconds(0.4f);
		Assert.Same(hot, l.mr.material);

		// The blast pushes the collider at positive x outward and upward. The bus is pushed only
		// when it is not excluded, so its speed stays under 3 exactly in split-screen.
		Collider other = Build.Prop("other", "Untagged", false);
		other.transform.position = new Vector3(5, 0, 20);
		Host.Trigger(blast, other);
		Host.Trigger(blast, bus.GetComponent<Collider>());
		bus.rigidbody.velocity = Vector3.zero;
		Host.Step();
		Assert.True(other.rigidbody.velocity.x > 0 && other.rigidbody.velocity.y > 0);
		Assert.Equal(split, bus.rigidbody.velocity.magnitude < 3);
	}

	[Fact]
	public void StickyBusTakesWhatItHitsAsAChildWithoutPhysics()
	{
		Scene(false);
		Build.Fare();
		// The prop with false as last argument becomes a child of the bus and loses its Rigidbody
		// and Collider. The prop with null stays unparented.
		stickybus s = bus.AddComponent<stickybus>();
		Collider crate = Build.Prop("crate", "Untagged", false);
		Collider wall = Build.Prop("wall", "Untagged", null);
		Host.Collide(s, crate);
		Host.Collide(s, wall);
		Host.Step();
		Assert.Same(bus.transform, crate.transform.parent);
		Assert.Null(crate.gameObject.GetComponent<Rigidbody>());
		Assert.Null(crate.gameObject.GetComponent<Collider>());
		Assert.Null(wall.transform.parent);
	}
}
