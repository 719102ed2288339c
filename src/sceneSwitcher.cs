/*
 * Hides its own object and activates nextScene when sent the NextScene message.
 */
using UnityEngine;

public class sceneSwitcher : MonoBehaviour 
{
	public GameObject nextScene;
	void Start () 
	{
		
	}

	void Update () 
	{
		
	}

	public void NextScene()
	{
		gameObject.SetActive(false);
		nextScene.SetActive(true);
	}
}
