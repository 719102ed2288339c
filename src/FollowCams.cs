/*
 * Copies the pose of one of the cams every frame, and picks a new random cam every five seconds
 * while the first cam has a target.
 */
using UnityEngine;
using System.Collections;

public class FollowCams : MonoBehaviour {

	public cam[] cams;
	private int numCams;
	private int current;

	// Use this for initialization
	void Start () {
		numCams = cams.Length;
		StartCoroutine (switchCams ());
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = cams [current].transform.position;
        transform.rotation = cams[current].transform.rotation;
	}

	IEnumerator switchCams()
	{
		while (true) {
			if (cams [0].target != null) {
				PickRandomCam ();
			}
			yield return new WaitForSeconds (5);
		}
	}

	/// <summary>
	/// A cam without a target caps the pool below its index; for example, picking 3 limits later
	/// picks to 0–2.
	/// </summary>
	void PickRandomCam()
	{
		current = Random.Range (0, numCams);
		if (cams [current].target == null) {
			numCams = current;
			PickRandomCam ();
		}
	}
}
