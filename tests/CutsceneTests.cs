using UnityEngine;
using Xunit;

public class CutsceneTests : SceneTest
{
	scrollupreveal panel;
	mrbusanum bus;
	forkAnimScript fork;
	bussounds sounds;

	void Scene()
	{
		// Registers every clip that later assertions look up by name through Build.Playing and
		// isSongPlaying.
		sounds = Build.Sounds("rocks1", "big_honk", "talk5", "talk6", "talk7", "talk8", "trailer2");
		// The bus starts disabled so the first test can check that it turns on only once the panel
		// has finished its reveal.
		bus = Build.Disabled<mrbusanum>("mr bus");
		bus.gameObject.AddComponent<AudioSource>();
		bus.tires = new GameObject("tires").transform;
		bus.explosion = new GameObject("explosion");
		// The explosion starts inactive. The first test expects it to be active about a second
		// after the bus is enabled and inactive again about 1.2 s later.
		bus.explosion.SetActive(false);
		bus.bottom = new GameObject("bottom");
		// Starting at x = -20, the first test expects the bus to be between -13 and -11 one second
		// after it is enabled, and at -8 by the time the bus speaker first talks.
		bus.transform.position = new Vector3(-20, 0, 0);
		fork = Build.Disabled<forkAnimScript>("fork");
		fork.gameObject.AddComponent<Animator>();
		fork.tm = new GameObject("text").AddComponent<TextMesh>();
		fork.talkname = new GameObject("name").AddComponent<TextMesh>();
		fork.manim = new GameObject("money").AddComponent<moneyanim>();
		fork.abutt = new GameObject("button");
		// Both references are set before either component is enabled, so whichever runs first can
		// already reach the other.
		fork.mrb = bus;
		bus.fanim = fork;
	}

	/// <summary>
	/// True while any of the four typing blips is playing. It is used to confirm that typed
	/// characters make a sound.
	/// </summary>
	static bool Blip() { return Build.Playing("talk5") || Build.Playing("talk6") || Build.Playing("talk7") || Build.Playing("talk8"); }

	/// <summary>Presses Jump to advance, then holds it through the typing of the next line.</summary>
	static void Advance()
	{
		Host.Press("Jump");
		// The step with Jump released separates the press that advances the line from the hold
		// that follows.
		Host.Step();
		Host.Release("Jump");
		Host.Step();
		Host.Press("Jump");
		// Four seconds of holding is enough for a line to finish typing. In the first test, about
		// 3.6 s of holding completes a line.
		Host.Seconds(4);
		Host.Release("Jump");
		Host.Step();
	}

	[Fact]
	public void ThePanelRevealsTheBusDrivingInThenTheDialogueLeadsToTheDemo()
	{
		Scene();
		panel = new GameObject("panel").AddComponent<scrollupreveal>();
		panel.mrb = bus;
		fork.sureveal = panel;
		// At 1.9 s the panel has not finished and the bus is still off. By 2.1 s the panel sits at
		// y = 20 and has enabled the bus.
		Host.Seconds(1.9f);
		Assert.False(bus.enabled);
		Host.Seconds(0.2f);
		Assert.Equal(20f, panel.transform.position.y, 1);
		Assert.True(bus.enabled);

		Host.Seconds(1);
		Assert.True(bus.explosion.activeSelf);
		Assert.InRange(bus.transform.position.x, -13f, -11f);
		// The volume follows the bus position. For example, at x = -12 the expected value is 0.7 +
		// (-12 + 10) / 10 = 0.5, compared to one decimal place.
		Assert.Equal(0.7f + (bus.transform.position.x + 10) / 10, bus.audio.volume, 1);
		Host.Seconds(1.2f);
		Assert.False(bus.explosion.activeSelf || bus.bottom.activeSelf);
		// The position is compared with zero decimal places, so it only needs to round to -8 once
		// the bus has stopped.
		Assert.Equal(-8f, bus.transform.position.x, 0);
		Assert.Equal("OmniBus", fork.talkname.text);
		Assert.True(Build.Playing("big_honk"));

		Host.Seconds(0.5f);
		Host.Press("Jump");
		Host.Step();
		Host.Release("Jump");
		Assert.Equal("Fork Parker", fork.talkname.text);
		Host.Seconds(0.6f);
		// Without Jump held, 10 to 20 characters are typed in 0.6 s.
		int slow = fork.tm.text.Length;
		Assert.InRange(slow, 10, 20);
		// The shown text must be a prefix of the full current line while it is still typing.
		Assert.StartsWith(fork.tm.text, fork.currentStr);
		Assert.True(Blip());
		Host.Press("Jump");
		Host.Seconds(0.6f);
		// Holding Jump for the next 0.6 s adds 25 to 35 more characters, so typing is faster while
		// Jump is held.
		Assert.InRange(fork.tm.text.Length - slow, 25, 35);
		Host.Seconds(3);
		Host.Release("Jump");
		Host.Step();
		// After the hold, the whole line is shown.
		Assert.Equal(fork.currentStr, fork.tm.text);

		Advance();
		Assert.Equal("OmniBus", fork.talkname.text);
		Advance();
		Advance();
		Advance();
		// The four Advance calls bring the dialogue to index 2, spoken by Fork Parker.
		Assert.Equal(2, fork.currentText);
		Assert.Equal("Fork Parker", fork.talkname.text);
		Host.Press("Jump");
		Host.Step();
		// Pressing past the last line clears the speaker name and starts the level change.
		Assert.Equal(string.Empty, fork.talkname.text);
		Host.Seconds(1.5f);
		// The demo level has not loaded 1.5 s after the last press, but it has by 1.7 s.
		Assert.Equal(string.Empty, Application.loadedLevelName);
		Host.Seconds(0.2f);
		Assert.Equal("world_demo", Application.loadedLevelName);
	}

	[Fact]
	public void FromLineThreeTheDialogueEndsWithTheBusDrivingOutToTheNextScene()
	{
		Scene();
		fork.currentText = 3;
		// revisit and a scene object whose sceneSwitcher has an inactive next scene set up the
		// drive-out ending that the end of this test checks.
		bus.revisit = true;
		bus.transform.position = new Vector3(-8, 0, 0);
		bus.sceneo = new GameObject("scene1");
		bus.sceneo.AddComponent<sceneSwitcher>().nextScene = new GameObject("scene2");
		bus.sceneo.GetComponent<sceneSwitcher>().nextScene.SetActive(false);
		bus.enabled = true;
		fork.enabled = true;
		Host.Step();
		Assert.Equal("Fork Parker", fork.talkname.text);
		Assert.Equal(4, fork.currentText);
		Assert.True(fork.GetComponent<Animator>().GetBool("shrugs"));

		// Slam lifts the money object to y = 0.05 at once, and it is back at 0 within 0.2 s.
		fork.Slam();
		Assert.Equal(0.05f, fork.manim.transform.position.y, 3);
		Host.Seconds(0.2f);
		Assert.Equal(0f, fork.manim.transform.position.y, 3);

		Host.Seconds(6);
		Advance();
		Assert.Equal("OmniBus", fork.talkname.text);
		Advance();
		Assert.Equal(5, fork.currentText);
		Host.Press("Jump");
		Host.Step();
		Assert.Equal(6, fork.currentText);
		Host.Seconds(2);
		Assert.True(fork.GetComponent<Animator>().GetBool("uhoh"));
		Assert.True(bus.transform.position.x > -8);
		Host.Seconds(1);
		// One second later the bus is at x ≥ 15, the current scene object is inactive, its next
		// scene is active and trailer2 is playing.
		Assert.True(bus.transform.position.x >= 15);
		Assert.False(bus.sceneo.activeSelf);
		Assert.True(bus.sceneo.GetComponent<sceneSwitcher>().nextScene.activeSelf);
		Assert.True(sounds.isSongPlaying("trailer2"));
	}
}
