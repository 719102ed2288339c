/*
 * Tests mission pieces that react to the bus: chained checkpoints and riders, cows carried by the
 * bus, the win screen, corn, a destroy trigger and the dome achievement bumper. Scene builds the
 * shared bus, a main camera on it, a fare and the lil honk sound, then steps once so they start
 * before each test adds its own objects. Triggers and collisions are injected through Host with
 * props that differ in their last Build.Prop argument. This lets each test check that only the
 * bus, or only one given collider, sets off a reaction.
 */
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
	drive bus;
	fare f;

	void Scene()
	{
		bus = Build.Bus();
		Build.MainCamera(bus.transform);
		f = Build.Fare();
		Build.Sounds("lil honk");
		Host.Step();
	}

	[Fact]
	public void TheBusAtACheckpointWakesTheNextOneWhichRidersHeadFor()
	{
		Scene();
		// The second checkpoint starts inactive, so riders head for the first one at z 10.
		checkpoint first = Build.Prop("cp1", "Untagged", null).gameObject.AddComponent<checkpoint>();
		first.transform.position = new Vector3(0, 0, 10);
		first.nextCheck = Build.Prop("cp2", "Untagged", null).gameObject;
		first.nextCheck.transform.position = new Vector3(0, 0, 50);
		first.nextCheck.SetActive(false);
		first.nextCheck.AddComponent<checkpoint>();
		riders rider = new GameObject("rider").AddComponent<riders>();
		Host.Step();
		Assert.Equal(10f, riders.target.z);

		// A collider that is not the bus must leave the next checkpoint inactive.
		Host.Trigger(first, Build.Prop("stone", "Untagged", false));
		Host.Step();
		Assert.False(first.nextCheck.activeSelf);

		// The bus destroys the first checkpoint, honks, and sends riders to z 50. After that the
		// rider moves about speed units each second.
		Host.Trigger(first, bus.collider);
		Host.Step(2);
		Assert.True(first == null);
		Assert.True(Build.Playing("lil honk"));
		Assert.Equal(50f, riders.target.z);
		float z = rider.transform.position.z;
		Host.Seconds(1);
		Assert.Equal(z + rider.speed, rider.transform.position.z, 1);
	}

	[Fact]
	public void CowsSwingWithSteeringAndDropOffAtTheGoalOrForAFine()
	{
		Scene();
		// A starting fare of 10 lets the fine show up as a drop to 8.
		f.ForceAddFare(10);
		cowGoal goal = Build.Prop("goal", "Untagged", null).gameObject.AddComponent<cowGoal>();
		goal.NumCowsToWin = 2;
		goal.wui = Build.Disabled<winui>("win");
		new GameObject("won").transform.parent = goal.wui.transform;
		goal.wui.transform.GetChild(0).gameObject.SetActive(false);
		follower[] cows = new follower[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject cow = Build.Prop("cow" + i, "Untagged", true).gameObject;
			cow.transform.parent = bus.transform;
			cows[i] = cow.AddComponent<follower>();
		}
		// Full right steering swings a carried cow to a local yaw of 290 degrees, which is -70.
		Host.SetAxis("Horizontal", 1);
		Host.Step();
		Assert.Equal(290f, cows[0].transform.localRotation.eulerAngles.y, 2);

		// A cow at the goal lowers NumCowsToWin from 2 to 1 and is unparented. It becomes
		// non-kinematic and keeps the bus's forward speed, and the win UI stays off.
		Host.Trigger(cows[0], goal.collider);
		Host.Step();
		Assert.Equal(1, goal.NumCowsToWin);
		Assert.Null(cows[0].transform.parent);
		Assert.False(cows[0].rigidbody.isKinematic);
		Assert.Equal(bus.rigidbody.velocity.z, cows[0].rigidbody.velocity.z, 1);
		Assert.False(goal.wui.enabled);

		// A fence trigger and a tree collision together take the fare from 10 to 8 and drop the
		// tree-hit cow.
		Host.Trigger(cows[1], Build.Prop("fence", "Untagged", null));
		Host.Collide(cows[2], Build.Prop("tree", "Untagged", null));
		Host.Step();
		Assert.Equal(8, f.Amount);
		Assert.Null(cows[2].transform.parent);

		// A cow that already dropped off is not counted again. cows[3] brings the count to 0,
		// which shows the won child.
		Host.Trigger(cows[0], goal.collider);
		Host.Step();
		Assert.Equal(1, goal.NumCowsToWin);
		Host.Trigger(cows[3], goal.collider);
		Host.Step();
		Assert.Equal(0, goal.NumCowsToWin);
		Assert.True(goal.wui.transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void TheWinScreenReloadsTheLevelOrActivatesWhatFollows()
	{
		// Loading cowlevel first gives the win screen a level to reload.
		Application.LoadLevel("cowlevel");
		Host.Step();
		Scene();
		winui win = Build.Disabled<winui>("win");
		new GameObject("text").transform.parent = win.transform;
		win.enabled = true;
		// Without activateAfterWin, the level reloads between 2.9 and 3.1 seconds after enabling,
		// which destroys the bus. With it set, the object is activated instead and the bus
		// survives.
		Host.Seconds(2.9f);
		Assert.True(bus != null);
		Host.Seconds(0.2f);
		Assert.True(bus == null);
		Assert.Equal("cowlevel", Application.loadedLevelName);

		Scene();
		win = Build.Disabled<winui>("win");
		new GameObject("text").transform.parent = win.transform;
		win.activateAfterWin = new GameObject("next");
		win.activateAfterWin.SetActive(false);
		win.enabled = true;
		Host.Seconds(3.1f);
		Assert.True(win.activateAfterWin.activeSelf);
		Assert.True(bus != null);
	}

	[Fact]
	public void CornGrowsOnceTheBusPassesAndDestroyOtherRemovesItsLink()
	{
		Scene();
		// The stalk starts hidden, with its collider off, 2 units below the field.
		corn field = Build.Prop("corn", "Untagged", null).gameObject.AddComponent<corn>();
		Collider stalk = Build.Prop("stalk", "Untagged", null);
		stalk.enabled = false;
		stalk.transform.parent = field.transform;
		stalk.transform.localPosition = new Vector3(0, -2, 0);
		stalk.gameObject.SetActive(false);
		destroyother gate = Build.Prop("gate", "Untagged", null).gameObject.AddComponent<destroyother>();
		gate.dObj = new GameObject("barrier");
		Host.Step();

		// When the bus passes, the field turns its collider off and shows the stalk. destroyother
		// removes both itself and its dObj.
		Host.Trigger(field, bus.collider);
		Host.Trigger(gate, bus.collider);
		Host.Step();
		Assert.False(field.collider.enabled);
		Assert.True(stalk.gameObject.activeSelf);
		Assert.True(gate == null && gate.dObj == null);

		// The stalk rises about 5 units a second: y is -1 at 0.2 seconds and about 0 by 0.5
		// seconds. At that point its collider turns on and the corn component disables itself.
		Host.Seconds(0.2f);
		Assert.Equal(-1f, stalk.transform.localPosition.y, 1);
		Assert.False(stalk.enabled);
		Host.Seconds(0.3f);
		Assert.True(stalk.transform.localPosition.y >= -0.01f);
		Assert.True(stalk.enabled);
		Assert.False(field.enabled);
	}

	[Fact]
	public void TheDomeBumperGivesTheAchievementToABusOnly()
	{
		Scene();
		new GameObject("cheev").AddComponent<BiodomeCheev>();
		BiodomeCheevBumper bumper = Build.Prop("bumper", "Untagged", null).gameObject.AddComponent<BiodomeCheevBumper>();
		// A prop with false and a prop with null as last argument both leave getCheev unset. Only
		// the bus collider sets it.
		Host.Trigger(bumper, Build.Prop("ball", "Untagged", false));
		Host.Trigger(bumper, Build.Prop("rock", "Untagged", null));
		Host.Step();
		Assert.False(BiodomeCheev.main.getCheev);
		Host.Trigger(bumper, bus.collider);
		Host.Step();
		Assert.True(BiodomeCheev.main.getCheev);
	}
}
