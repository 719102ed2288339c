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
		Assert.Equal(55f, d.SLimit, 1);
		Assert.InRange(d.MySpeed, 53f, 57f);
		Assert.True(d.transform.position.z > 250);

		d.rigidbody.velocity = Vector3.forward * 100;
		Host.Step();
		Assert.InRange(d.rigidbody.velocity.magnitude, 50f, 55.1f);

		d.boostMotor = 10;
		Host.Seconds(1);
		Assert.Equal(56f + 7.5f, d.SLimit, 1);
		Assert.True(d.MySpeed > 61);
	}
}
