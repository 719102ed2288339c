/*
 * Exercises the menu components: the free-play map ring, the list map selector, the single-player
 * pause and the unlock view. Tap holds a key for exactly one step and then releases it, so a
 * component that reacts to a fresh press sees a single edge. Ring builds three MapOptions linked
 * in a circle through next and prev, with only the first active, and points a new
 * FreePlayMapSelector at the first. It fills the caller's array, so the test can check identities
 * with Assert.Same.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	static void Tap(KeyCode key)
	{
		Host.Press(key);
		Host.Step();
		Host.Release(key);
	}

	static FreePlayMapSelector Ring(MapOption[] maps)
	{
		Build.Sounds("horn1", "horn2");
		for (int i = 0; i < 3; i++)
		{
			maps[i] = new GameObject("map" + i).AddComponent<MapOption>();
			maps[i].mapName = "world" + i;
			maps[i].wNumver = i;
			maps[i].skybox = new Material();
			maps[i].gameObject.SetActive(i == 0);
		}
		for (int i = 0; i < 3; i++)
		{
			// (i + 1) % 3 and (i + 2) % 3 close the circle. For i = 2, next is maps[0] and prev is
			// maps[1]; for i = 0, prev is maps[2].
			maps[i].next = maps[(i + 1) % 3];
			maps[i].prev = maps[(i + 2) % 3];
		}
		FreePlayMapSelector s = new GameObject("selector").AddComponent<FreePlayMapSelector>();
		s.option = maps[0];
		s.sky = new GameObject("sky").AddComponent<Skybox>();
		return s;
	}

	[Fact]
	public void TheMapRingSlidesToTheNextUnlockedMapAndLoadsIt()
	{
		// A right step from maps[0] is expected to skip maps[1] and land on maps[2], the world
		// unlocked here.
		ContentLocking.WorldContentUnlocked[2] = true;
		MapOption[] maps = new MapOption[3];
		FreePlayMapSelector s = Ring(maps);
		// A right tap on the first step, followed by Jump held for half a second, changes neither
		// the option nor the level.
		Tap(KeyCode.RightArrow);
		Host.Press("Jump");
		Host.Seconds(0.5f);
		Assert.Same(maps[0], s.option);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Host.Release("Jump");

		Tap(KeyCode.RightArrow);
		Assert.Same(maps[2], s.option);
		Assert.True(maps[2].gameObject.activeSelf);
		Assert.True(Build.Playing("horn1") || Build.Playing("horn2"));
		Host.Seconds(0.3f);
		// 0.3 seconds into the slide the new map is between x 140 and 150. By 0.7 seconds it rests
		// at 0 and the old map is hidden.
		Assert.InRange(maps[2].transform.position.x, 140f, 150f);
		Assert.Same(maps[2].skybox, s.sky.material);
		Host.Seconds(0.4f);
		Assert.Equal(0f, maps[2].transform.position.x);
		Assert.False(maps[0].gameObject.activeSelf);

		// Holding the stick at -0.8 on JHorizontal steps back to maps[0]. The axis is zeroed and
		// stepped before the next tap.
		Host.SetAxis("JHorizontal", -0.8f);
		Host.Seconds(1);
		Assert.Same(maps[0], s.option);
		Assert.False(maps[2].gameObject.activeSelf);
		Host.SetAxis("JHorizontal", 0);
		Host.Step();

		// Once world 2 is locked again, a left tap leaves maps[0] selected and maps[2] hidden.
		ContentLocking.WorldContentUnlocked[2] = false;
		Tap(KeyCode.LeftArrow);
		Host.Seconds(1);
		Assert.Same(maps[0], s.option);
		Assert.False(maps[2].gameObject.activeSelf);

		// Jump, pressed while not already held, loads the selected option's mapName.
		Host.Press("Jump");
		Host.Step();
		Assert.Equal("world0", Application.loadedLevelName);

		// Fire2 on a freshly built ring loads menuredo.
		Ring(maps);
		Host.Press("Fire2");
		Host.Step();
		Assert.Equal("menuredo", Application.loadedLevelName);
	}

	[Fact]
	public void TheMapListStepsWithWrapAroundAndLoadsOnAFreshJump()
	{
		selectmap list = new GameObject("list").AddComponent<selectmap>();
		list.maps = new[] { "a", "b", "c" }.Select(n => new GameObject(n)).ToArray();
		foreach (GameObject m in list.maps)
			m.SetActive(false);
		list.mapnames = new[] { "first", "second", "third" };
		// Jump is held from the first step. It shows the first map but does not load it.
		Host.Press("Jump");
		Host.Step();
		Assert.True(list.maps[0].activeSelf);

		// Holding Horizontal at 0.8 for three steps is expected to advance one map only, from
		// index 0 to 1.
		Host.SetAxis("Horizontal", 0.8f);
		Host.Step(3);
		Host.SetAxis("Horizontal", 0);
		Assert.Equal(new[] { false, true, false }, list.maps.Select(m => m.activeSelf));
		// From index 1, the A tap and the left-arrow tap together reach index 2, which means going
		// back past index 0 and wrapping.
		Tap(KeyCode.A);
		Tap(KeyCode.LeftArrow);
		Host.Step();
		Assert.Equal(new[] { false, false, true }, list.maps.Select(m => m.activeSelf));
		Assert.Equal(string.Empty, Application.loadedLevelName);

		// Jump has been held the whole time, so nothing loads until it is released and pressed
		// again. That loads the mapnames entry of the shown map, "third".
		Host.Release("Jump");
		Host.Step();
		Host.Press("Jump");
		Host.Step();
		Assert.Equal("third", Application.loadedLevelName);
	}

	[Fact]
	public void PauseTogglesTimeAudioAndTheText()
	{
		// Uses the Pause button. The release and the step between the two presses let the second
		// press be seen as new.
		pause p = new GameObject("pause").AddComponent<pause>();
		p.pausetext = new GameObject("text");
		p.pausetext.AddComponent<TextMesh>();
		p.pausetext.SetActive(false);
		Host.Press("Pause");
		Host.Step(3);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal("Paused", p.pausetext.GetComponent<TextMesh>().text);
		Host.Release("Pause");
		Host.Step();
		Host.Press("Pause");
		Host.Step();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause || p.pausetext.activeSelf);
	}

	[Fact]
	public void TheUnlockViewWipesInWhatWasUnlockedThenShowsTheBusSelection()
	{
		// SetBus(3) is expected to instantiate the object registered here under carParent, named
		// model3(Clone).
		Host.Register("MultiSelect/3", new GameObject("model3"));
		bussounds sounds = Build.Sounds("job", "menu song");
		ViewUnlocked v = new GameObject("view").AddComponent<ViewUnlocked>();
		v.gameObject.AddComponent<Camera>();
		v.maps = new[] { new GameObject("m0"), new GameObject("m1") };
		v.bussel = new GameObject("bussel");
		v.worldSubtext = new GameObject("subtext");
		foreach (GameObject o in v.maps.Concat(new[] { v.bussel, v.worldSubtext }))
			o.SetActive(false);
		v.carParent = new GameObject("car").transform;
		v.busMesh = new GameObject("name").AddComponent<TextMesh>();
		v.playAfter = "menu song";
		Host.Step();
		// The view hides itself after its first step, yet ViewUnlocked.main can still be used for
		// SetMap and SetBus.
		Assert.False(v.gameObject.activeSelf);

		ViewUnlocked.main.SetMap(1);
		ViewUnlocked.main.SetBus(3);
		Assert.True(v.maps[1].activeSelf && v.worldSubtext.activeSelf);
		Assert.Equal("model3(Clone)", v.carParent.GetChild(0).name);
		Assert.Equal("Gravity Bus", v.busMesh.text);
		// Bus 3 is expected to be labelled Gravity Bus and to have a carParent scale of 18.
		Assert.Equal(18f, v.carParent.localScale.x);

		// ShowUnlock plays the job sound and puts the car at x 140 and the subtext at x -140.
		v.ShowUnlock();
		Assert.True(Build.Playing("job"));
		Assert.Equal(140f, v.carParent.position.x);
		Assert.Equal(-140f, v.worldSubtext.transform.position.x);
		// The camera rect widens to about 0.52 within 25 steps and has slid to x 0.5 by about 3.5
		// seconds. It closes to width 0 about 0.6 seconds later, when the bus selection appears
		// and the playAfter song plays.
		Host.Step(25);
		Assert.Equal(0.52f, v.camera.rect.width, 2);
		Host.Seconds(3.5f);
		Assert.Equal(0.5f, v.camera.rect.x, 1);
		Assert.False(v.bussel.activeSelf);
		Host.Seconds(0.6f);
		Assert.Equal(0f, v.camera.rect.width);
		Assert.True(v.bussel.activeSelf);
		Assert.True(sounds.isSongPlaying("menu song"));
	}
}
