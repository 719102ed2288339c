/*
 * Raises the object to y = 20 at 10 units per second, then enables mrb and, if assigned, frk. End
 * lowers it to y = 4 and loads world_demo.
 */
using UnityEngine;
using System.Collections;

public class scrollupreveal : MonoBehaviour 
{
	public mrbusanum mrb;
	public forkAnimScript frk;
	void Start () 
	{
		StartCoroutine("goUp");	
	}

	IEnumerator goUp()
	{
		while (transform.position.y < 20f)
		{
			transform.Translate(0f,10f*Time.fixedDeltaTime,0f);
			yield return new WaitForFixedUpdate();
		}
		mrb.enabled = true;
		if (frk != null)
			frk.enabled = true;
	}
	public void End()
	{
		StartCoroutine("goDown");
	}

	IEnumerator goDown()
	{
		while (transform.position.y > 4f)
		{
			transform.Translate(0f,-10f*Time.fixedDeltaTime,0f);
			yield return new WaitForFixedUpdate();
		}
		Application.LoadLevel("world_demo");
	}
}
