/*
 * Covers the loss checks in the arena level. Scene loads the arena and builds a bus with its
 * camera and a disabled loseui with a text mesh and a hidden renderer. Each test adds the checker
 * it exercises: deathmatchlose, climbBuildingLoser, or a spacecar that replaces the bus.
 */
using UnityEngine;
using Xunit;

public class LosingTests : SceneTest
{
	drive bus;
	loseui lose;

	void Scene()
	{
		Application.LoadLevel("arena");
		Host.Step();
		bus = Build.Bus();
		Build.MainCamera(bus.transform);
		lose = Build.Disabled<loseui>("lose");
		lose.tm = lose.gameObject.AddComponent<TextMesh>();
		lose.gameObject.AddComponent<MeshRenderer>().enabled = false;
	}

	[Fact]
	public void FallingShowsTheLoseScreenWhichReloadsTheLevel()
	{
		Scene();
		deathmatchlose check = new GameObject("check").AddComponent<deathmatchlose>();
		check.loserz = lose;
		Host.Seconds(1);
		// One second with the bus in place does not trigger a loss.
		Assert.False(lose.enabled);

		bus.transform.position = new Vector3(0, -60, 0);
		Host.Step(2);
		Assert.True(lose.enabled);
		Assert.True(lose.renderer.enabled);
		Assert.Equal("YOU LOSE", lose.tm.text);
		// A fall to y = -60 shows "YOU LOSE" with the renderer on and switches the checker off.
		Assert.False(check.enabled);
		Host.Seconds(3);
		Assert.True(bus == null);
		// Three seconds later the arena reloads and the old bus is gone.
		Assert.Equal("arena", Application.loadedLevelName);
	}

	[Fact]
	public void AStuckBusIsToldSoAndItsMotorCut()
	{
		Scene();
		new GameObject("check").AddComponent<deathmatchlose>().loserz = lose;
		Host.Step();
		for (int i = 0; i < 20; i++)
		{
			bus.rigidbody.velocity = Vector3.zero;
			Host.Step();
		}
		// Twenty still steps are not yet enough to count as stuck.
		Assert.False(lose.enabled);
		Host.Step(2);
		Assert.True(lose.enabled);
		Assert.Equal("YOU'RE STUCK", lose.tm.text);
		// Two more steps show "YOU'RE STUCK" and set the bus's Motor to 0.
		Assert.Equal(0f, bus.Motor);
	}

	[Fact]
	public void TheClimbLoserPlaneTrailsAnAirborneBusAboveThreeHundred()
	{
		Scene();
		climbBuildingLoser plane = new GameObject("plane").AddComponent<climbBuildingLoser>();
		plane.d = bus;
		bus.InitForward = false;
		bus.transform.position = new Vector3(0, 450, 0);
		Host.Step(2);
		// With the bus airborne at y = 450, the plane sits 100 below it at 350.
		Assert.Equal(350f, plane.transform.position.y);
		bus.transform.position = new Vector3(0, 250, 0);
		Host.Step();
		// When the bus drops to y = 250, below 300, the plane stays at 350 and does not follow.
		Assert.Equal(350f, plane.transform.position.y);
		Host.Ground(bus, true);
		Host.Step(2);
		// Once the bus is grounded, the plane moves down to -300.
		Assert.Equal(-300f, plane.transform.position.y);
	}

	[Fact]
	public void TheSpaceCarOrbitsUntilKnockedOutThenLoses()
	{
		Scene();
		ProgressController.LastWorld = 5;
		Object.Destroy(bus.gameObject);
		GameObject car = new GameObject("car");
		car.AddComponent<Rigidbody>().isKinematic = true;
		car.transform.position = new Vector3(0, 30, 0);
		spacecar s = car.AddComponent<spacecar>();
		s.reference = new GameObject("planet").transform;
		s.lui = lose;
		Host.Seconds(1);
		Vector3 p = car.transform.position;
		// After one second the car is still 30 from the z axis in the x-y plane, has moved about
		// 101 along z, and its up points toward the axis.
		Assert.Equal(30f, new Vector3(p.x, p.y, 0).magnitude, 2);
		Assert.InRange(p.z, 100f, 102f);
		Assert.True(Vector3.Dot(car.transform.up, Vector3.down) > 0.99f);

		s.AddBoost = 100;
		Host.Seconds(1);
		// AddBoost = 100 makes it cover 110 to 200 along z in the next second, without losing.
		Assert.InRange(car.transform.position.z - p.z, 110f, 200f);
		Assert.False(lose.enabled);

		car.rigidbody.isKinematic = false;
		Host.Step();
		// Making the car non-kinematic counts as knocked out and shows the lose screen in one
		// step.
		Assert.True(lose.enabled);

		Host.Press("Fire1");
		Host.Step();
		// Fire1 then loads "world" plus LastWorld, which is world5 here.
		Assert.Equal("world5", Application.loadedLevelName);
		ProgressController.LastWorld = 0;
	}
}
