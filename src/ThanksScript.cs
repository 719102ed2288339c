/*
 * Waits two seconds, then loads the menuredo scene while Fire1, Fire2 or Jump is held.
 */
using UnityEngine;

public class ThanksScript : MonoBehaviour 
{
    private float time;

	void Start () 
    {
	
	}
	
	void Update () 
    {
	    if (time > 2f)
        {
            if (InputP.GetButton("Fire1") || InputP.GetButton("Fire2") || InputP.GetButton("Jump"))
                Application.LoadLevel("menuredo");
        }
        else
            time += Time.deltaTime;
	}
}
