/*
 * Changes a sprite's alpha by 0.05 times Speed on each physics step. With makeDark set, it fades
 * in and then enables activateOnDestroy. Otherwise it waits 20 steps, fades out, then destroys
 * itself and enables activateOnDestroy.
 */
using UnityEngine;

public class fadein : MonoBehaviour {
	private SpriteRenderer sr;
	public bool makeDark = false;
	public GameObject activateOnDestroy;
	public float Speed = 1;
	
	public bool skippableActive = true;
	
	private int ctr = 20;

	// Use this for initialization
	void Start ()
	{
		sr = GetComponent<SpriteRenderer>();
		
		// With ProgressController.ShowedTextLast and skippableActive both true, the follow-up
		// object is enabled at once instead of after the fade.
		if(skippableActive && ProgressController.ShowedTextLast && activateOnDestroy != null)
		{
			activateOnDestroy.SetActive(true);	
		}
	}
	
	void FixedUpdate () {
		if(makeDark)
		{
			
			Color c = sr.color;
			c.a+=0.05f * Speed;
			
			if(c.a >= 1)
			{
				if(activateOnDestroy != null)
					activateOnDestroy.SetActive(true);
				enabled = false;
				
			}
			else
			{
				sr.color = c;	
			}
			
		}
		else
		{

			if(ctr > 0)
			{
				ctr--;
				return;
			}
		
			
			Color c = sr.color;
			
			c.a -= 0.05f * Speed;
			
			
			
			if(c.a <= 0)
			{
				
				Destroy(gameObject);
				
				if(activateOnDestroy != null)
				{
					activateOnDestroy.SetActive(true);	
				}
				
			}
			else
			{
				sr.color = c;	
			}
		}
	}
}
