using UnityEngine;
using Xunit;

public class TrickTests : SceneTest
{
	[Fact]
	public void AFullRollInTheAirIsABarrelRollPaidAfterLanding()
	{
		drive d = Build.Bus();
		Build.MainCamera(d.transform);
		fare f = Build.Fare();
		tricks t = Build.Tricks();
		Host.Ground(d, true);
		Host.Seconds(0.5f);

		Host.Ground(d, false);
		d.rigidbody.angularVelocity = d.transform.forward * 2 * Mathf.PI;
		Host.Seconds(1);
		d.rigidbody.angularVelocity = Vector3.zero;
		Host.Ground(d, true);
		Host.Step();

		Assert.Equal("BARREL ROLL", t.GetComponent<TextMesh>().text);
		Assert.Equal("$100", t.monie.text);
		Host.Seconds(1.4f);
		Assert.Equal(0, f.Amount);
		Host.Seconds(0.2f);
		// Half turns 2 on the roll axis: 2 x 2 x 5 x speed bonus 5, combo 1.
		Assert.Equal(100, f.Amount);
		Assert.Equal(string.Empty, t.GetComponent<TextMesh>().text);

		Host.Ground(d, false);
		d.rigidbody.angularVelocity = (d.transform.forward + d.transform.up) * Mathf.PI;
		Host.Seconds(1);
		d.rigidbody.angularVelocity = Vector3.zero;
		Host.Ground(d, true);
		Host.Seconds(1.6f);
		// A half roll with a half spin is a half sham: 150 x speed bonus 5, combo 1.
		Assert.Equal(100 + 750, f.Amount);
	}
}
