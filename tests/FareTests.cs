/*
 * Checks fare's amount rules and its counting display.
 */
using UnityEngine;
using Xunit;

public class FareTests : SceneTest
{
	[Fact]
	public void AddFairFollowsDestructionFareAndTheAmountStaysInBounds()
	{
		fare f = Build.Fare();
		Host.Step();

		f.DestructionFare = false;
		f.AddFair(50);
		// AddFair is ignored while DestructionFare is off, but ForceAddFare always applies.
		Assert.Equal(0, f.Amount);
		f.ForceAddFare(50);
		Assert.Equal(50, f.Amount);

		f.DestructionFare = true;
		f.AddFair(2000000000);
		Assert.Equal(2000000000, f.Amount);
		f.ForceAddFare(-2100000000);
		// Subtracting 2,100,000,000 from 2,000,000,000 stops at 0 instead of going negative.
		Assert.Equal(0, f.Amount);
	}

	[Fact]
	public void TheShownFareCountsUpToTheAmount()
	{
		fare f = Build.Fare();
		f.outOf = 5000;
		TextMesh tm = f.GetComponent<TextMesh>();
		Host.Step();
		f.AddFair(1000);

		Host.Seconds(1);
		// Halfway through, the shown value has counted up to $625 of the 1,000 added, and by 2 s
		// it shows the full amount. Both values use thousands separators, on two lines.
		Assert.Equal("$625\n/5,000", tm.text);
		Host.Seconds(1);
		Assert.Equal("$1,000\n/5,000", tm.text);
	}
}
