/*
 * Checks small prop and effect scripts by building each one on a bare GameObject, running time
 * forward, and reading back transforms, sprites, colours and material offsets. The bank test
 * follows one timed cycle of its animation. The second test runs all the other props together for
 * 1.1 seconds and then checks each one's end state.
 */
using UnityEngine;
using Xunit;

public class PropTests : SceneTest
{
	[Fact]
	public void TheBankBlinksItsArrowThenSlidesOutShootingAndSnapsBack()
	{
		BankAnim bank = new GameObject("bank").AddComponent<BankAnim>();
		// This is the sprite the bank must show again after shooting.
		Sprite normal = bank.gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite();
		bank.shootin = new Sprite();
		bank.arrow = Build.Hidden("arrow");
		bank.button = Build.Hidden("button");
		bank.cashFlow = Build.Hidden("cash");
		// Starting at local x 1 lets the test see the slide out, between 2 and 8 at about 1.75
		// seconds, and the snap back to exactly 1 by about 2.35 seconds.
		bank.transform.localPosition = new Vector3(1, 0, 0);
		Host.Step();
		Assert.True(bank.arrow.activeSelf && bank.button.activeSelf);
		Host.Seconds(0.3f);
		Assert.False(bank.arrow.activeSelf);
		Host.Seconds(1.45f);
		Assert.Same(bank.shootin, bank.GetComponent<SpriteRenderer>().sprite);
		Assert.True(bank.cashFlow.activeSelf);
		Assert.False(bank.button.activeSelf);
		Assert.InRange(bank.transform.localPosition.x, 2f, 8f);
		Host.Seconds(0.6f);
		Assert.Equal(1f, bank.transform.localPosition.x);
		Assert.Same(normal, bank.GetComponent<SpriteRenderer>().sprite);
		Assert.False(bank.cashFlow.activeSelf);
		Assert.True(bank.button.activeSelf);
	}

	[Fact]
	public void PropsMoveAndShowAsTheirScriptsSay()
	{
		doorSwinger door = new GameObject("door").AddComponent<doorSwinger>();
		door.rotOpen = 90;
		door.timeUntil = 2;
		dipper sinking = new GameObject("dipper").AddComponent<dipper>();
		sinking.gameObject.AddComponent<Rigidbody>();
		centerofmass weight = new GameObject("weight").AddComponent<centerofmass>();
		weight.gameObject.AddComponent<Rigidbody>();
		weight.com = new Vector3(0, -2, 0);
		GameObject boat = new GameObject("boat");
		// The boat is tilted, so the pole's world rotation of zero shows that it cancels its
		// parent's rotation.
		boat.transform.rotation = Quaternion.Euler(30, 40, 50);
		FishingPole pole = new GameObject("pole").AddComponent<FishingPole>();
		pole.transform.parent = boat.transform;
		Camera viewer = new GameObject("camera").AddComponent<Camera>();
		viewer.tag = "MainCamera";
		// The rider is expected to face this camera at x 10, which makes its forward +x.
		viewer.transform.position = new Vector3(10, 0, 0);
		deadrider rider = new GameObject("rider").AddComponent<deadrider>();
		ParticleSystem smoke = new GameObject("smoke").AddComponent<ParticleSystem>();
		GameObject puff = new GameObject("puff");
		puff.AddComponent<ParticleSystem>();
		puff.AddComponent<childParticles>();
		puff.transform.parent = smoke.transform;
		SpriteRenderer source = new GameObject("source").AddComponent<SpriteRenderer>();
		source.color = new Color(0.1f, 0.2f, 0.3f, 0.4f);
		oppositecolor opposite = new GameObject("opposite").AddComponent<oppositecolor>();
		opposite.gameObject.AddComponent<SpriteRenderer>();
		opposite.other = source;
		multiback back = new GameObject("back").AddComponent<multiback>();
		back.mat = new Material();
		// Emission is turned off on the parent smoke only; puff is expected to follow it through
		// childParticles.
		smoke.enableEmission = false;
		Host.Seconds(1.1f);

		Assert.Equal(90f, door.transform.rotation.eulerAngles.y, 1);
		// The dipper sinks at 1 unit per second, so it is at -1.1 after 1.1 seconds.
		Assert.Equal(-1.1f, sinking.transform.position.y, 2);
		Assert.Equal(-2f, weight.rigidbody.centerOfMass.y);
		Assert.Equal(0f, pole.transform.rotation.eulerAngles.magnitude, 2);
		Assert.Equal(1f, rider.transform.forward.x, 3);
		Assert.False(puff.GetComponent<ParticleSystem>().enableEmission);
		Color c = opposite.GetComponent<SpriteRenderer>().color;
		// Channels are rotated: source r 0.1, g 0.2, b 0.3 become r 0.2, g 0.3, b 0.1, and alpha
		// is kept.
		Assert.Equal(new[] { 0.2f, 0.3f, 0.1f, 0.4f }, new[] { c.r, c.g, c.b, c.a });
		// Expected offsets are 56 × 0.02 / 70 = 0.016 for x and 57 × 0.02 / 70 ≈ 0.01629 for y,
		// checked to 4 places.
		Assert.Equal(56 * 0.02f / 70, back.mat.mainTextureOffset.x, 4);
		Assert.Equal(57 * 0.02f / 70, back.mat.mainTextureOffset.y, 4);
	}
}
