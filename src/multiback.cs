/*
 * Scrolls the material's texture offset a little on every physics step for as long as the object
 * exists. The scroll runs as a coroutine started in Start.
 */
using UnityEngine;
using System.Collections;

public class multiback : MonoBehaviour {
    public Material mat;

	// Use this for initialization
	void Start () {
        StartCoroutine(back());
	}

    IEnumerator back()
    {
        while (true)
        {
            Vector2 v = mat.mainTextureOffset;
            // x advances by fixedDeltaTime / 70 each step and wraps at 1, so one full cycle takes
            // 70 seconds. With a 0.02 s step, that is 3500 steps.
            v.x = (v.x + Time.fixedDeltaTime / 70f)%1;
            // y is computed from the already advanced x, so it stays one step ahead of x and the
            // scroll runs diagonally.
            v.y = (v.x + Time.fixedDeltaTime / 70f)%1;
            mat.mainTextureOffset = v;

            yield return new WaitForFixedUpdate();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
