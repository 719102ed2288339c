/*
 * Exercises the I2 localization helpers. The language setters, button and callback hooks, the
 * placeholder filler, the coroutine managers, the quit prompt layout and the timed language toggle
 * all act on LocalizationManager.CurrentLanguage and Localize.MainTranslation.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using Xunit;

public class LanguageTests : SceneTest
{
	static dfSetLanguage Setter(string language)
	{
		dfSetLanguage d = new GameObject(language).AddComponent<dfSetLanguage>();
		d.Language = language;
		return d;
	}

	[Fact]
	public void HelpersSetOnlyLanguagesTheTermsFileHas()
	{
		dfSetLanguage french = Setter("French");
		french.gameObject.AddComponent<SimpleButton>();
		Setter("Klingon");
		Host.Step();
		// Klingon is not in the terms file, so French remains after both setters run.
		Assert.Equal("French", LocalizationManager.CurrentLanguage);

		tk2dChangeLanguage tk = new GameObject("tk").AddComponent<tk2dChangeLanguage>();
		tk.SetLanguage_Spanish();
		tk.SetLanguage("Klingon");
		// The unknown language is ignored here too, so Spanish stays.
		Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
		french.GetComponent<SimpleButton>().OnMouseUp();
		Assert.Equal("French", LocalizationManager.CurrentLanguage);
		// Setting a language through the button's mouse-up and through a named OnClick callback
		// works the same as the direct setters.
		new EventCallback { Target = Setter("German"), MethodName = "OnClick" }.Execute();
		Assert.Equal("German", LocalizationManager.CurrentLanguage);

		Localize.MainTranslation = "{PLAYER_COLOR} team";
		new GameObject("note").AddComponent<CallbackNotification>().OnModifyLocalization();
		// The notification replaces the {PLAYER_COLOR} placeholder in the main translation.
		Assert.Equal("Rot team", Localize.MainTranslation);
	}

	[Fact]
	public void EachCoroutineManagerMakesItsHiddenObjectOnce()
	{
		int runs = 0;
		// Each run adds 1 before its yield and 1 after it.
		IEnumerator Count() { runs++; yield return null; runs++; }
		I2.CoroutineManager.Start(Count());
		I2.CoroutineManager.Start(Count());
		Assert.True(I2.Loc.CoroutineManager.pInstance == I2.Loc.CoroutineManager.pInstance);
		I2.Loc.CoroutineManager.pInstance.StartCoroutine(Count());
		Host.Step();
		// All three coroutines finish within one step, giving 3 × 2 = 6.
		Assert.Equal(6, runs);
		// Each manager creates its hidden object once, however many coroutines it starts.
		Assert.Single(Host.Scene, o => o.name == "_Coroutiner" && o.hideFlags == HideFlags.HideAndDontSave);
		Assert.Single(Host.Scene, o => o.name == "GoogleTranslation" && o.hideFlags == HideFlags.HideAndDontSave);
	}

	[Fact]
	public void TheQuitPromptLaysOutItsButtonsForTheLanguage()
	{
		GameObject go = new GameObject("quit");
		// The object stays inactive until its fields are set, and each layout is asserted straight
		// after activation without a step.
		go.SetActive(false);
		multilangQuit q = go.AddComponent<multilangQuit>();
		q.tm = new GameObject("text").AddComponent<TextMesh>();
		q.bbutt = new GameObject("b").transform;
		q.kbutt = new GameObject("k").transform;
		go.SetActive(true);
		Assert.Equal("Hold to quit", q.tm.text);
		Assert.Equal(-15f, q.kbutt.localPosition.x);

		go.SetActive(false);
		LocalizationManager.CurrentLanguage = "French";
		go.SetActive(true);
		Assert.Equal("Maintenir pour quitter", q.tm.text);
		Assert.Equal(0.26f, q.tm.transform.localScale.x);
		Assert.Equal(12.5f, q.bbutt.localPosition.x);
		// French shrinks the text to 0.26 and moves both buttons.
		Assert.Equal(7f, q.kbutt.localPosition.x);

		go.SetActive(false);
		LocalizationManager.CurrentLanguage = "English";
		go.SetActive(true);
		// Switching back to English restores a text scale of 1.
		Assert.Equal(1f, q.tm.transform.localScale.x);
	}

	[Fact]
	public void ToggleLanguageMovesToTheNextLanguageEveryThreeSeconds()
	{
		new GameObject("toggle").AddComponent<ToggleLanguage>();
		Host.Seconds(2.9f);
		Assert.Equal("English", LocalizationManager.CurrentLanguage);
		Host.Seconds(0.2f);
		// The language is still English at 2.9 s and French at 3.1 s, then Spanish three seconds
		// later.
		Assert.Equal("French", LocalizationManager.CurrentLanguage);
		Host.Seconds(3);
		Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
	}
}
