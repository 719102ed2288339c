/*
 * Lets the player browse map options left and right with the arrow keys or stick. The new option
 * slides in from the side, and the skybox swaps midway. Jump loads the chosen map's scene, and
 * Fire1 or Fire2 returns to menuredo. Options are reached through prev/next links, skipping those
 * whose world is locked. The wait flag blocks a new slide until the running one ends, and
 * startDelay holds off slides and confirming for half a second.
 */
using UnityEngine;
using System.Collections;

public class FreePlayMapSelector : MonoBehaviour {
	/// <summary>
	/// True while a slide runs or a scene loads; Update starts no slide then.
	/// </summary>
	private bool wait;
    /// <summary>
    /// Stays true until the start delay has run out, and Confirm does nothing while it is set.
    /// </summary>
    private bool pressWait = true;

    private float startDelay = 0.5f;

	public MapOption option;

	public Skybox sky;

	/// <summary>
	/// Latches a stick tilt so one push gives one step; it clears only when the stick returns
	/// inside ±0.3.
	/// </summary>
	private bool hclick;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		float horizontal = Input.GetAxis ("JHorizontal");

		
		int dir = 0;
		

		
		if (Input.GetKeyDown (KeyCode.RightArrow))
		{
			dir = 1;
		}
		
		if (Input.GetKeyDown (KeyCode.LeftArrow))
		{
			dir = -1;
		}

		// Past 0.5 triggers a step; between 0.3 and 0.5 nothing triggers or releases, so a stick
		// wobbling near the threshold does not repeat steps.
		if (horizontal > 0.5f && !hclick) {
			dir = 1;
			hclick = true;
		} else if (horizontal < -0.5f && !hclick) {
			dir = -1;
			hclick = true;
		} else if (horizontal > -0.3f && horizontal < 0.3f && hclick) {
			hclick = false;
		}
		
		if (dir == 1) {
			hclick = true;
		}
		
		if (dir == -1) {
			hclick = true;
		}
		

		if (InputP.GetButtonDown ("Fire2") || InputP.GetButtonDown ("Fire1")) {
			Application.LoadLevel("menuredo");
		}else 
        if (InputP.GetButtonDown ("Jump")) {
			Confirm();
		}
		
		
		// The first frame after the delay runs out enables Confirm, even with no input.
		if (!wait && startDelay <= 0) {
            pressWait = false;
            switch (dir) {
			case -1: 
				StartCoroutine("leftStage");
				wait = true;
				break;
			case 1: 
				StartCoroutine("rightStage");
				wait = true;
				break;
				
			}
		} else if(startDelay > 0)
        {
            startDelay -= Time.deltaTime;
        }
	}
	
	IEnumerator leftStage()
	{
		MapOption optemp = option;
		
		MapOption oldOption = option;
		
		// Steps back at least once and skips locked worlds; if every other option is locked, this
		// lands on the current option again.
		do{
			optemp = optemp.prev;
			Debug.Log(optemp.mapName);
		}while(!ContentLocking.WorldContentUnlocked[optemp.wNumver]);



		// Landing back on the current option means there is nothing to switch to, so the slide is
		// released at once.
		if (optemp == option) {
			wait = false;
			yield break;
		}

        bussounds.main.PlaySound("horn" + Random.Range(1, 3));

        option = optemp;
		
		option.transform.position = new Vector3 (-300, 0, 0);
		option.gameObject.SetActive(true);
		
		// Both options move right at 500 units per second; the skybox swaps when the new one
		// passes x=-150, halfway in.
		while(option.transform.position.x < -150)
		{
			option.transform.Translate(500*Time.fixedDeltaTime,0,0);
			oldOption.transform.Translate(500*Time.fixedDeltaTime,0,0);
			yield return new WaitForFixedUpdate();
		}
		sky.material = option.skybox;
		
		while(option.transform.position.x < 0)
		{
			option.transform.Translate(500*Time.fixedDeltaTime,0,0);
			oldOption.transform.Translate(500*Time.fixedDeltaTime,0,0);
			yield return new WaitForFixedUpdate();
		}
		
		// The last step can overshoot, so the position is snapped to exactly zero.
		option.transform.position = Vector3.zero;
		oldOption.gameObject.SetActive(false);
		wait = false;
		
	}
	
	IEnumerator rightStage()
	{
		MapOption oldOption = option;
		
		
		MapOption optemp = option;
		
		
		
		do{
			optemp = optemp.next;
			Debug.Log(optemp.mapName);
		}while(!ContentLocking.WorldContentUnlocked[optemp.wNumver]);
		
		
		
		if (optemp == option) {
			wait = false;
			yield break;
		}

		
		bussounds.main.PlaySound("horn" + Random.Range(1, 3));

		option = optemp;
		
		// Mirrors the left slide: enters from x=300 moving left, with the skybox swapping at
		// x=150.
		option.transform.position = new Vector3 (300, 0, 0);
		option.gameObject.SetActive(true);
		
		while(option.transform.position.x > 150)
		{
			option.transform.Translate(-500*Time.fixedDeltaTime,0,0);
			oldOption.transform.Translate(-500*Time.fixedDeltaTime,0,0);
			yield return new WaitForFixedUpdate();
		}
		
		sky.material = option.skybox;
		
		while(option.transform.position.x > 0)
		{
			option.transform.Translate(-500*Time.fixedDeltaTime,0,0);
			oldOption.transform.Translate(-500*Time.fixedDeltaTime,0,0);
			yield return new WaitForFixedUpdate();
		}
		
		option.transform.position = Vector3.zero;
		oldOption.gameObject.SetActive(false);
		wait = false;
		
	}
	
	/// <summary>
	/// Ignored until the start delay has run out.
	/// </summary>
	void Confirm()
	{
        if (!pressWait)
        {
            wait = true;
            Application.LoadLevel(option.mapName);
        }
	}
	
	void Exit()
	{

		// Blocks further slides while multimenu2 loads.
		wait = true;
		Application.LoadLevel("multimenu2");
	}
}
