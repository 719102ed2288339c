/*
 * Covers transition and end screens plus debug and camera tools. Fade builds a fadein on a black
 * sprite with a given start alpha and direction, and an inactive object for it to activate when
 * done. End scenes are loaded before their scripts are added, so the checks on the scene name show
 * when a new load happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
	static fadein Fade(bool dark, float alpha)
	{
		GameObject go = new GameObject("fade");
		go.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, alpha);
		fadein f = go.AddComponent<fadein>();
		f.makeDark = dark;
		f.activateOnDestroy = new GameObject("next");
		f.activateOnDestroy.SetActive(false);
		return f;
	}

	[Fact]
	public void FadesRunTheirAlphaThenActivateWhatFollows()
	{
		// After 30 steps the opaque fade is half gone. The Speed 2 fade has already activated its
		// follower and disabled itself, while the other is destroyed within 11 more steps and
		// activates its own follower.
		fadein fadeOut = Fade(false, 1), fadeIn = Fade(true, 0);
		fadeIn.Speed = 2;
		SpriteRenderer outSprite = fadeOut.GetComponent<SpriteRenderer>();
		Host.Step(30);
		Assert.Equal(0.5f, outSprite.color.a, 2);
		Assert.True(fadeIn.activateOnDestroy.activeSelf);
		Assert.False(fadeIn.enabled);
		Host.Step(11);
		Assert.True(fadeOut == null);
		Assert.True(fadeOut.activateOnDestroy.activeSelf);

		// With ShowedTextLast set, a new fade activates its follower on the first step. The flag
		// is static, so it is reset afterwards.
		ProgressController.ShowedTextLast = true;
		fadein skipped = Fade(false, 1);
		Host.Step();
		Assert.True(skipped.activateOnDestroy.activeSelf);
		ProgressController.ShowedTextLast = false;
	}

	[Fact]
	public void EndScreensLeadBackToTheMenu()
	{
		creditsEnd credits = new GameObject("credits").AddComponent<creditsEnd>();
		credits.gameObject.AddComponent<SpriteRenderer>();
		// Credits alpha is about 0.5 at 4 seconds, and the menu loads by 8.1 seconds.
		Host.Seconds(4);
		Assert.Equal(0.5f, credits.GetComponent<SpriteRenderer>().color.a, 1);
		Host.Seconds(4.1f);
		Assert.Equal("menuredo", Application.loadedLevelName);

		Application.LoadLevel("demo end");
		Host.Step();
		bussounds sounds = Build.Sounds("song");
		sounds.PlayMusic("song");
		showDemoEnd demo = new GameObject("demo").AddComponent<showDemoEnd>();
		GameObject[] texts = { demo.text1 = new GameObject("1"), demo.text2 = new GameObject("2"), demo.text3 = new GameObject("3") };
		foreach (GameObject t in texts)
			t.SetActive(false);
		// Two texts show by 2.1 seconds and holding Jump shows the third. The scene is left only
		// on the next press after release, which also stops the song.
		Host.Seconds(2.1f);
		Assert.Equal(new[] { true, true, false }, texts.Select(t => t.activeSelf));
		Host.Press("Jump");
		Host.Seconds(1);
		Assert.True(texts[2].activeSelf);
		Host.Release("Jump");
		Host.Seconds(0.5f);
		Assert.Equal("demo end", Application.loadedLevelName);
		Host.Press("Jump");
		Host.Step();
		Assert.Equal("menuredo", Application.loadedLevelName);
		Assert.False(sounds.isSongPlaying("song"));

		Application.LoadLevel("thanks");
		Host.Step();
		new GameObject("thanks").AddComponent<ThanksScript>();
		// Fire2 on the thanks screen loads the menu between 1.9 and 2.1 seconds later.
		Host.Press("Fire2");
		Host.Seconds(1.9f);
		Assert.Equal("thanks", Application.loadedLevelName);
		Host.Seconds(0.2f);
		Assert.Equal("menuredo", Application.loadedLevelName);
	}

	[Fact]
	public void PlayToolsHideTheHudDeclareAWinFollowCamerasAndMoveTheView()
	{
		new GameObject("hud toggle").AddComponent<hideHUD>();
		Camera hud = new GameObject("hud").AddComponent<Camera>(), world = new GameObject("world").AddComponent<Camera>();
		hud.isOrthoGraphic = true;
		Canvas canvas = new GameObject("canvas").AddComponent<Canvas>();
		new GameObject("debug").AddComponent<DebugWinner>();
		winui win = Build.Disabled<winui>("win");
		new GameObject("text").transform.parent = win.transform;
		win.activateAfterWin = new GameObject("after");
		Host.Press(KeyCode.H);
		Host.Press(KeyCode.W);
		Host.Press(KeyCode.I);
		Host.Step();
		Assert.False(hud.enabled || canvas.enabled);
		Assert.True(world.enabled);
		Assert.False(win.enabled);
		Host.Press(KeyCode.N);
		Host.Step();
		Assert.True(win.enabled);

		cam[] cams = { new GameObject("c0").AddComponent<cam>(), new GameObject("c1").AddComponent<cam>() };
		cams[1].transform.position = new Vector3(0, 50, 0);
		FollowCams follow = new GameObject("follow").AddComponent<FollowCams>();
		follow.cams = cams;
		// Without targets the follower stays at c0's height for 6 seconds. Once both cams have a
		// target and are stationary, it reaches c1's height of 50 within 30 seconds.
		Host.Seconds(6);
		Assert.Equal(0f, follow.transform.position.y);
		cams[0].target = cams[1].target = new GameObject("bus").transform;
		cams[0].stationary = cams[1].stationary = true;
		Host.Seconds(30);
		Assert.Equal(50f, follow.transform.position.y);
		cams = Enumerable.Range(0, 4).Select(i => new GameObject("c" + i).AddComponent<cam>()).ToArray();
		for (int i = 0; i < 4; i++) {
			cams[i].transform.position = new Vector3(0, i, 0);
			cams[i].stationary = true;
			cams[i].target = cams[0].transform;
		}
		follow = new GameObject("follow").AddComponent<FollowCams>();
		follow.cams = cams;
		// Each pass clears the highest remaining target and samples 24 positions 5 seconds apart.
		// It expects only the heights of cams with targets: 0, 1, 2 when empty is 3, then 0, 1.
		for (int empty = 3; empty >= 2; empty--) {
			cams[empty].target = null;
			Host.Seconds(60);
			float[] shown = Enumerable.Range(0, 24).Select(i => { Host.Seconds(5); return follow.transform.position.y; }).ToArray();
			Assert.Equal(Enumerable.Range(0, empty).Select(i => (float)i), shown.Distinct().OrderBy(y => y));
		}

		// Horizontal at 1 moves the view -1 on x in one step. Holding RightShift turns it 90
		// degrees over 90 steps without moving it. After release the same input moves it +1 on z,
		// because it follows the view's rotation.
		fperson view = new GameObject("view").AddComponent<fperson>();
		Host.SetAxis("Horizontal", 1);
		Host.Step();
		Assert.Equal(-1f, view.transform.position.x, 3);
		Host.Press(KeyCode.RightShift);
		Host.Step(90);
		Assert.Equal(90f, view.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(-1f, view.transform.position.x, 3);
		Host.Release(KeyCode.RightShift);
		Host.Step();
		Assert.Equal(1f, view.transform.position.z, 3);
	}
}
