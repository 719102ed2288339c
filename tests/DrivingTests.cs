/*
 * Covers the drive component. Every test builds a bus with a main camera that follows it.
 * DrivingTests grounds the bus and checks that its speed limit rises over time and with boost.
 * DrivingRulesTests checks the Fire1 and Fire2 level loads, fare and knock-loose rules for
 * collisions, the push that frees a stuck bus, and the camera's follow offset.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : SceneTest
{
	[Fact]
	public void OnTheGroundTheBusIsPushedUpToALimitThatRisesWithTimeAndBoost()
	{
		drive d = Build.Bus();
		d.SpeedRate = 1;
		Build.MainCamera(d.transform);
		Host.Ground(d, true);

		Host.Seconds(5);
		// With SpeedRate at 1, the limit is 55 after five grounded seconds and the speed is within
		// 2 of it. A z beyond 250 shows the bus moved forward.
		Assert.Equal(55f, d.SLimit, 1);
		Assert.InRange(d.MySpeed, 53f, 57f);
		Assert.True(d.transform.position.z > 250);

		d.rigidbody.velocity = Vector3.forward * 100;
		Host.Step();
		// A velocity of 100 is cut in a single step to between 50 and 55.1.
		Assert.InRange(d.rigidbody.velocity.magnitude, 50f, 55.1f);

		d.boostMotor = 10;
		Host.Seconds(1);
		// One more second raises the time-based limit from 55 to 56, and boostMotor 10 adds 7.5,
		// giving 63.5.
		Assert.Equal(56f + 7.5f, d.SLimit, 1);
		Assert.True(d.MySpeed > 61);
	}
}

public class DrivingRulesTests : SceneTest
{
	[Fact]
	public void Fire2ReloadsAndFire1LoadsTheLastWorldOnlyWhileControllable()
	{
		Application.LoadLevel("world1");
		Host.Step();
		ProgressController.LastWorld = 3;
		drive d = Build.Bus();
		Build.MainCamera(d.transform);
		d.Controllable = false;
		Host.Press("Fire1");
		Host.Step();
		// While not controllable, Fire1 does nothing and world1 stays loaded.
		Assert.Equal("world1", Application.loadedLevelName);

		d.Controllable = true;
		Host.Step();
		// Once controllable, Fire1 loads "world" plus LastWorld, which is world3 here, and the bus
		// is destroyed by the load.
		Assert.Equal("world3", Application.loadedLevelName);
		Assert.True(d == null);

		Host.Release("Fire1");
		d = Build.Bus();
		Build.MainCamera(d.transform);
		Host.Press("Fire2");
		Host.Step();
		// Fire2 reloads the current level, which is still world3.
		Assert.Equal("world3", Application.loadedLevelName);
		Assert.True(d == null);
		// LastWorld is static, so it is reset for later tests.
		ProgressController.LastWorld = 0;
	}

	[Fact]
	public void ALooseBodyPaysOnceAndAKinematicPropIsKnockedLooseUnlessNoDestroy()
	{
		drive d = Build.Bus();
		Build.MainCamera(d.transform);
		fare f = Build.Fare();
		Host.Step();

		Collider box = Build.Prop("box", "Untagged", false);
		Host.Collide(d, box);
		Host.Collide(d, box);
		Host.Step();
		// A non-kinematic box pays 5 only once across both collisions and gains a PlayerObj
		// component.
		Assert.Equal(5, f.Amount);
		Assert.NotNull(box.GetComponent<PlayerObj>());

		Collider wall = Build.Prop("wall", "Destroyable", true);
		Host.Collide(d, wall);
		Host.Step();
		// A kinematic Destroyable wall is knocked loose by the collision.
		Assert.False(wall.rigidbody.isKinematic);

		Collider post = Build.Prop("post", "NoDestroy", true);
		Host.Collide(d, post);
		Host.Step();
		Host.Collide(d, post);
		Host.Collide(d, Build.Prop("ground", "Untagged", null));
		Host.Step();
		Assert.True(post.rigidbody.isKinematic);
		// The NoDestroy post stays kinematic through both hits. After the box, wall, post and
		// ground collisions, the total is 10.
		Assert.Equal(10, f.Amount);
	}

	[Fact]
	public void ABusStuckOnTheGroundIsPushedFreeAfterTenSteps()
	{
		drive d = Build.Bus();
		Build.MainCamera(d.transform);
		Host.Step();
		Host.Ground(d, true);
		// Ten grounded steps with zero velocity leave vertical velocity at 0.
		for (int i = 0; i < 10; i++)
		{
			d.rigidbody.velocity = Vector3.zero;
			Host.Step();
			Assert.Equal(0f, d.rigidbody.velocity.y, 3);
		}
		d.rigidbody.velocity = Vector3.zero;
		Host.Step();
		// On the eleventh still step the bus is pushed up at 5.
		Assert.Equal(5f, d.rigidbody.velocity.y, 3);
	}

	[Fact]
	public void TheCameraFollowsBehindAndAboveItsTargetUntilStationary()
	{
		drive d = Build.Bus();
		cam c = Build.MainCamera(d.transform);
		d.transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Step();
		// The expected spot is fback behind the target along its forward axis and fup above it.
		// Turning the bus 90° checks that the offset follows the bus's facing.
		Vector3 behind = d.transform.position - d.transform.forward * c.fback + Vector3.up * c.fup;
		Assert.Equal(0f, (c.transform.position - behind).magnitude, 3);
		// The camera must be looking almost straight at the bus.
		Assert.True(Vector3.Dot(c.transform.forward, (d.transform.position - c.transform.position).normalized) > 0.999f);
		Assert.True(c.fback < 22);

		c.stationary = true;
		Vector3 still = c.transform.position;
		Host.Seconds(1);
		// Once stationary, the camera does not move in x, even over a second.
		Assert.Equal(still.x, c.transform.position.x);
	}
}
