/*
 * Bumps the object up 0.05 units, then back down 0.1 seconds later, on each Jangle.
 */
using UnityEngine;
using System.Collections;

public class moneyanim : MonoBehaviour 
{
	public void Jangle()
	{
		StartCoroutine("jangle");
	}

	IEnumerator jangle()
	{
		transform.Translate(0f,0.05f,0f);
		yield return new WaitForSeconds(0.1f);
		transform.Translate(0f,-0.05f,0f);
	}
}
