/*
 * Reveals the three texts at 1.5, 2 and 2.5 seconds. From 3.5 seconds it waits for a Jump press,
 * then stops the song and returns to menuredo.
 */
using UnityEngine;
using System.Collections;

public class showDemoEnd : MonoBehaviour 
{
	public GameObject text1, text2, text3;
	// Use this for initialization
	void Start () 
	{
		StartCoroutine("poofText");
	}

	IEnumerator poofText()
	{
		yield return new WaitForSeconds(1.5f);
		text1.SetActive(true);
		yield return new WaitForSeconds(.5f);
		text2.SetActive(true);
		yield return new WaitForSeconds(.5f);
		text3.SetActive(true);
		yield return new WaitForSeconds(1f);
		while (!InputP.GetButtonDown("Jump"))
			yield return null;

		bussounds.main.StopSong();
		Application.LoadLevel("menuredo");
	}
}
