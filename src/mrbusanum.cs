/*
 * Animates the bus. Unless revisit is set, it drives in from the left behind an explosion, then
 * bounces in place and enables the fork dialogue. AAAAH stops the bounce and drives the bus off to
 * the right, after which it switches sceneo to its next scene and starts the trailer music.
 */
using UnityEngine;
using System.Collections;

public class mrbusanum : MonoBehaviour 
{
	public forkAnimScript fanim;
	public Transform tires;
	public GameObject explosion, bottom;
	public bool revisit;
	public GameObject sceneo;

	void Start()
	{
		if (!revisit)
			StartCoroutine("driveIn");
		else
			StartCoroutine("busBouncer");
	}

	IEnumerator driveIn()
	{
		bussounds.main.PlaySound("rocks1");
		explosion.SetActive(true);
		while (transform.position.x < -8f)
		{
			transform.Translate(8f*Time.fixedDeltaTime,0f,0f);
			yield return new WaitForFixedUpdate();
			// Volume follows x: 0.7 at x = -10 and 0.9 at x = -8.
			audio.volume = 0.7f+(transform.position.x+10f)/10f;
		}
		StartCoroutine("busBouncer");
		while (audio.volume > 0f)
		{
			audio.volume -= Time.fixedDeltaTime*2f;
			yield return new WaitForFixedUpdate();
		}
		explosion.SetActive(false);
		bottom.SetActive(false);
		
		fanim.enabled = true;
	}

	IEnumerator busBouncer()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.4f);
			transform.Translate(0f,-0.05f,0f);
			tires.Translate(0f,0.05f,0f);
			yield return new WaitForSeconds(0.4f);
			transform.Translate(0f,0.05f,0f);
			tires.Translate(0f,-0.05f,0f);
		}
	}

	public void AAAAH()
	{
		// Stopping by name works only because busBouncer was started with the string form of
		// StartCoroutine.
		StopCoroutine("busBouncer");
		StartCoroutine("driveOut");
	}

	IEnumerator driveOut()
	{
		bussounds.main.StopSong();
		while (transform.position.x < 15f)
		{
			transform.Translate(25f*Time.fixedDeltaTime,0f,0f);
			yield return new WaitForFixedUpdate();
			// Volume falls as the bus moves right: x = 5 gives 1.7 and x = 15 gives 0.7.
			audio.volume = 0.7f+(15f-transform.position.x)/10f;
		}
		bussounds.main.PlaySound("rocks1");
		sceneo.SendMessage("NextScene");
		bussounds.main.PlayMusic("trailer2");
		while (audio.volume > 0f)
		{
			audio.volume -= Time.fixedDeltaTime*0.5f;
			yield return new WaitForFixedUpdate();
		}
	}
}
