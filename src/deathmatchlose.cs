/*
 * Watches the main camera's target and shows the lose UI when that vehicle falls below y -50 or
 * stays stuck. Being stuck means counting more than 20 frames of low speed. After either case, the
 * script disables itself so the loss fires only once.
 */
using UnityEngine;

public class deathmatchlose : MonoBehaviour {

    public loseui loserz;
    /// <summary>
    /// idle counts low-speed frames. tempKill raises the speed threshold for a vehicle that keeps
    /// crawling.
    /// </summary>
    int idle;
    float tempKill;
     

    // Use this for initialization
    void Start()
    {
          
    }
	
	// Update is called once per frame
	void Update () {
        Transform player = Camera.main.GetComponent<cam>().target;

        if(player!=null)
        {

            //if player is just idling for some time
            if (player.rigidbody.velocity.magnitude < 0.3f+tempKill)
            {
                // The vehicle counts as idle below 0.3 plus tempKill. Between that and speed 1,
                // tempKill grows by a fifth of the frame time up to about 0.7, so a slow crawl
                // becomes idle within a few seconds. Any faster movement resets both.
                idle++;
            }
            else if (player.rigidbody.velocity.magnitude < 1f && tempKill < .7f)
            {
                tempKill += Time.deltaTime / 5;
            }
            else
            {
                idle = 0;
                tempKill = 0;
            }

            //if bus falls off
            if(player.transform.position.y<-50)
            {
                loserz.enabled = true;
                enabled = false;
            }
            else if (idle > 20)
            {
                loserz.enabled = true;
                loserz.tm.text = "YOU'RE STUCK";
                loserz.forceText = true;
                enabled = false;

                // Cuts the motor so the stuck vehicle stops driving after the loss.
                player.GetComponent<drive>().Motor = 0;
            }
        }
	}
}
