/*
 * Checks what happens when the bus's front destroy trigger touches props with different tags.
 * Scene builds a bus with its camera, the front trigger, a fare counter, the effect templates and
 * the sound clips. Each test triggers the front against a prop, steps, and then reads fare.Amount,
 * the copies of effect templates, the clips playing and whether the prop still exists. The floor
 * tests put walls and a floor under a room that has floor components, to check when the floor
 * drops.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DestructionTests : SceneTest
{
	destroy front;
	fare f;
	bussounds sounds;

	void Scene()
	{
		drive d = Build.Bus();
		Build.MainCamera(d.transform);
		front = Build.Front(d);
		f = Build.Fare();
		Build.Effects();
		sounds = Build.Sounds("rocks1", "rocks2", "metal", "metal 1", "metal 2", "metal 3", "CoinSound", "lavazone");
		Host.Step();
	}

	/// <summary>
	/// True if either rock clip is playing.
	/// </summary>
	static bool Rocks() { return Build.Playing("rocks1") || Build.Playing("rocks2"); }

	[Fact]
	public void ADestroyableBecomesDebrisOfItsMaterialAndPays()
	{
		Scene();
		Collider ceiling = Build.Prop("ceiling", "Destroyable", true);
		ceiling.transform.position = new Vector3(3, 4, 5);
		Host.Trigger(front, ceiling);
		Host.Step();

		Assert.True(ceiling == null);
		// A plain Destroyable prop is removed and pays 150.
		Assert.Equal(150, f.Amount);
		GameObject debris = Build.Copies("BrickExplosion").Single();
		Assert.Equal("ceiling", debris.renderer.material.name);
		// The debris takes the prop's material name and its height of y = 4, and it is gone within
		// 5 s.
		Assert.Equal(4f, debris.transform.position.y);
		Assert.True(Rocks());
		Host.Seconds(5);
		Assert.Empty(Build.Copies("BrickExplosion"));

		Host.Trigger(front, Build.Prop("wall", "DestroyableMute", true));
		Host.Step();
		// DestroyableMute pays 50, taking the amount from 150 to 200, and plays no rock clip.
		Assert.Equal(200, f.Amount);
		Assert.False(Rocks());
	}

	[Fact]
	public void ASpecialDestroyableGetsBeforeDestroy()
	{
		Scene();
		Collider wall = Build.Prop("bigwall", "DestroyableSpecial", true);
		// A DestroyableSpecial prop carrying BigWall is removed. It leaves one GlassShatter and
		// starts the lavazone song.
		wall.gameObject.AddComponent<BigWall>();
		Host.Trigger(front, wall);
		Host.Step();

		Assert.True(wall == null);
		Assert.Single(Build.Copies("GlassShatter"));
		Assert.True(sounds.isSongPlaying("lavazone"));
	}

	[Fact]
	public void OtherBodiesAreKnockedLooseAndPayOnceWithTheirEffectsAndSounds()
	{
		Scene();
		Collider mailbox = Build.Prop("Mailbox", "metal", true);
		Host.Trigger(front, mailbox);
		Host.Step();
		// A metal-tagged prop is knocked loose instead of removed. It gets one MailExplosion and
		// one of the numbered metal clips, never the plain "metal" clip.
		Assert.False(mailbox.rigidbody.isKinematic);
		Assert.Single(Build.Copies("MailExplosion"));
		Assert.True(Build.Playing("metal 1") || Build.Playing("metal 2") || Build.Playing("metal 3"));
		Assert.False(Build.Playing("metal"));
		Host.Trigger(front, mailbox);
		Host.Step();
		// The second hit on the same mailbox adds nothing, so the total stays at 5.
		Assert.Equal(5, f.Amount);

		Collider dumpster = Build.Prop("dumpster", "NoDestroy", true);
		Host.Trigger(front, dumpster);
		Host.Step();
		// NoDestroy keeps the dumpster kinematic, yet it still spawns its effect and pays 5,
		// bringing the total to 10.
		Assert.True(dumpster.rigidbody.isKinematic);
		Assert.Single(Build.Copies("DumpExplosion"));
		Assert.Equal(10, f.Amount);
	}

	[Fact]
	public void BreakingAWallDownToFallAtDropsTheFloorAndClearsTheRoom()
	{
		Scene();
		GameObject room = new GameObject("room");
		room.AddComponent<floor>();
		Collider wall1 = Build.Prop("wall1", "Destroyable", true);
		Collider wall2 = Build.Prop("wall2", "Destroyable", true);
		GameObject crate = new GameObject("crate");
		GameObject ground = new GameObject("floor");
		ground.AddComponent<floor>();
		ground.transform.position = new Vector3(0, 2, 0);
		foreach (Component c in new Component[] { wall1, wall2, crate.transform, ground.transform })
			c.transform.parent = room.transform;
		// Steps once after parenting and before the hit.
		Host.Step();

		Host.Trigger(front, wall1);
		Host.Step(2);
		Assert.True(wall2 == null && crate == null);
		// Hitting one wall also clears the other wall and the crate in the room. The test counts
		// 50 for the struck wall and 30 for each of the two others.
		Assert.Equal(50 + 30 + 30, f.Amount);
		Host.Seconds(1);
		// Within one second the floor drops from a local y of 2 to 0.
		Assert.Equal(0f, ground.transform.localPosition.y);
	}

	[Fact]
	public void AFloorWithWallsLeftAboveFallAtStands()
	{
		Scene();
		GameObject room = new GameObject("room");
		room.AddComponent<floor>();
		Collider[] walls = { Build.Prop("w1", "Destroyable", true), Build.Prop("w2", "Destroyable", true), Build.Prop("w3", "Destroyable", true) };
		GameObject ground = new GameObject("floor");
		ground.AddComponent<floor>();
		ground.transform.position = new Vector3(0, 2, 0);
		ground.transform.parent = room.transform;
		foreach (Collider w in walls)
			w.transform.parent = room.transform;
		Host.Step();

		Host.Trigger(front, walls[0]);
		Host.Seconds(1);
		// With two walls left standing after one hit, the floor stays at y = 2.
		Assert.True(walls[1] != null);
		Assert.Equal(2f, ground.transform.localPosition.y);
	}

	[Fact]
	public void ACoinPaysOneOnceEvenWithoutDestructionFare()
	{
		Scene();
		// With DestructionFare off, the coin still has to pay.
		f.DestructionFare = false;
		GameObject pickup = new GameObject("pickup");
		Collider coinCollider = Build.Prop("coin", "Untagged", null);
		coinCollider.transform.parent = pickup.transform;
		coin c = coinCollider.gameObject.AddComponent<coin>();
		Host.Step();

		Collider bus = front.transform.parent.GetComponent<Collider>();
		Host.Trigger(c, bus);
		// Triggering the coin twice still pays only 1.
		Host.Trigger(c, bus);
		Host.Step();

		Assert.Equal(1, f.Amount);
		// Collecting the coin removes its parent pickup. The debris takes the coin's material
		// name.
		Assert.True(pickup == null);
		Assert.True(Build.Playing("CoinSound"));
		Assert.Equal("coin", Build.Copies("BrickExplosion").Single().renderer.material.name);
	}
}
