/*
 * Fades the sprite to opaque black over eight seconds, since t rises by deltaTime/8, then loads
 * LevelToLoad.
 */
using UnityEngine;

public class creditsEnd : MonoBehaviour 
{
	public static string LevelToLoad = "menuredo";
	private SpriteRenderer sr;
	private float t;

	void Start () 
	{
		sr = GetComponent<SpriteRenderer>();
	}
	
	void Update () 
	{
		if (t < 1f)
		{
			sr.color = new Color(0f,0f,0f,t);
			t += Time.deltaTime/8f;
		}
		else
			Application.LoadLevel(LevelToLoad);
	}
}
