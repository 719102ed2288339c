/*
 * On start, rotates the object from its starting rotation toward rotOpen degrees about world Y,
 * once per physics step, until timeUntil seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class doorSwinger : MonoBehaviour {

	public float rotOpen;
	public float timeUntil;
	// Use this for initialization
	void Start () {
		StartCoroutine(swingOpen());
	}
	
	IEnumerator swingOpen()
	{
		Quaternion beg = transform.rotation;
		Quaternion end = Quaternion.Euler(0, rotOpen, 0);
		
		float t = 0;
		while(t < timeUntil)
		{
			transform.rotation = Quaternion.Slerp(beg, end, t);
			yield return new WaitForFixedUpdate();
			t += Time.fixedDeltaTime;
		}
	}
	
}
