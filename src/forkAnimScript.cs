/*
 * Runs the publisher dialogue. NextAction alternates between an OmniBus honk turn and a Fork
 * Parker line from texts, which ReadText types out one character at a time while Animator flags
 * set the pose. Each turn ends by setting readyNext and showButton; ButtonPoppin blinks the prompt
 * while showButton holds, and a Jump press in Update calls NextAction again. The dialogue ends one
 * of two ways: after text 2 by lowering sureveal, or at text 6, whose typing clears the box and
 * sends the bus away through mrb.
 */
using UnityEngine;
using System.Collections;

public class forkAnimScript : MonoBehaviour 
{
	public 	int currentText 	= -1;
			string[] texts 		= {
				"Hey! You can't just drive into my office and\npitch a game! At least knock first!", 
				"Video games are art! You come in with something\nstraight out of 1994. Last time I checked, nobody\nliked the 90's!", 
				"Alright, ya bum, you can show me what you got, but\nyou better make sure this is a million dollar game!", 
				string.Empty, 
				"Okay, I guess you sold me. I'll publish your game,\nbut I keep 75% of the revenue and have complete\ncontrol of the intellectual property. Deal?",
				"Glad to do business with yo- wait...",
				"How are you just sitting there? Don't you have no"
			};

		private Animator anim;
	public 	TextMesh tm;
		private float textspeed 	= 0.03f;
	public 	TextMesh talkname;
			
	public 	string currentStr;		
			bool readyNext;		
public		moneyanim manim;


	private 	bool omnitalking;

public scrollupreveal sureveal;

	private bool done;

	private bool showButton;
	public GameObject abutt;

public mrbusanum mrb;
	void Start()
	{
		// A preset starting index means the scene resumes later in the script. omnitalking is
		// pre-set so that the first toggle in NextAction gives Fork Parker the next line. For
		// example, a start of 3 skips the empty entry and opens on text 4.
		if (currentText != -1)
			omnitalking = true;

		anim = GetComponent<Animator>();
		NextAction();

		StartCoroutine("ButtonPoppin");
	}

	IEnumerator ButtonPoppin()
	{
		float t = 0f;
		while (true)
		{
			while (!showButton)
				yield return new WaitForFixedUpdate();
			abutt.SetActive(true);

			while (showButton)
			{
				t += Time.fixedDeltaTime;
				if (t > 0.4f)
				{
					abutt.SetActive(!abutt.activeSelf );
					t = 0f;
				}
				yield return new WaitForFixedUpdate();
			}
			abutt.SetActive(false);
			t = 0f;
		}
	}

	IEnumerator ReadText()
	{
		int c = 0;

		anim.SetBool("Talking", true);
		while (c < currentStr.Length)
		{
			yield return new WaitForSeconds(textspeed);
			tm.text += currentStr[c++];
			// Plays talk5 to talk8 on every third character, because Random.Range with ints
			// excludes its max.
			if (c % 3 == 0)
				bussounds.main.PlaySound("talk" + Random.Range(5,9));
		}
		anim.SetBool("Talking", false);
		anim.SetBool("ArmOut", false);
		anim.SetBool("shrugs", false);
		anim.SetBool("slam", false);
		readyNext = true;
		showButton = true;
		yield return null;
	}

	IEnumerator OmniTalking()
	{

		bussounds.main.PlaySound("big_honk", 0.65f);
		yield return new WaitForSeconds(0.4f);
		showButton = true;
		readyNext = true;
	}

	void Update()
	{
		if (!done)
		{
		if (InputP.GetButtonDown("Jump"))
		{
			
			if (readyNext)
				NextAction();
			else 
				textspeed = 0.01f;
		}

		if (InputP.GetButtonUp("Jump"))
		{
				textspeed = 0.03f;
		}
		}
	}

	void NextAction()
	{
		showButton = false;
		readyNext = false;
		// Once text 2 has been shown and confirmed, the run that starts from -1 ends here. Setting
		// done makes Update ignore all further input.
		if (currentText == 2)
		{
			talkname.text = string.Empty;
			tm.text = string.Empty;
		sureveal.End();
			done = true;
			return;
		}
		omnitalking = !omnitalking;
		// Past index 4, OmniBus no longer takes turns, so texts 5 and 6 follow one another
		// directly.
		if (omnitalking && currentText <= 4)
		{
			talkname.text = "OmniBus";
			tm.text = string.Empty;
			StartCoroutine("OmniTalking");
		}
		else
		{
			talkname.text = "Fork Parker";
			currentText++;
			currentStr = texts[currentText];
			tm.text = string.Empty;
			if (currentText == 2 || currentText == 5)
				anim.SetBool("ArmOut", true);
			if (currentText == 4)
				anim.SetBool("shrugs", true);
			if (currentText == 1)
				anim.SetBool("slam", true);
			if (currentText == 6)
				StartCoroutine("SuddenReadText");
			else
				StartCoroutine("ReadText");
		}
	}

	public void Slam()
	{
		manim.Jangle();
	}

	IEnumerator SuddenReadText()
	{
		int c = 0;

		anim.SetBool("Talking", true);
		while (c < currentStr.Length)
		{
			yield return new WaitForSeconds(textspeed);
			tm.text += currentStr[c++];
			if (c % 3 == 0)
				bussounds.main.PlaySound("talk" + Random.Range(5,9));
		}
		anim.SetBool("Talking", false);
		anim.SetBool("ArmOut", false);
		anim.SetBool("shrugs", false);
		anim.SetBool("slam", false);
		anim.SetBool("uhoh", true);
		tm.text = string.Empty;
		talkname.text = string.Empty;
        mrb.AAAAH();
		yield return null;
	}
}
