using UnityEngine;

public class hideHUD : MonoBehaviour 
{

	void Start () 
	{
		// Survives scene loads so H works in later scenes.
		DontDestroyOnLoad(gameObject);
	}

	void ToggleHud()
	{
		foreach (Camera cam in Camera.allCameras)
		if (cam.isOrthoGraphic)
			cam.enabled = false;
		// FindObjectOfType returns null in a scene with no Canvas.
		Canvas canvas = FindObjectOfType<Canvas>();
		if (canvas != null)
			canvas.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.H))
		{
			ToggleHud();
		}
	}
}
