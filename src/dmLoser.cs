/*
 * Reports one multiplayer bus's loss state to the dmRound singleton every frame. It uses the same
 * low-speed counting as the single-player check, and the player number comes from the
 * controllerSystem on the bus's camera. A stuck bus is reported lost but is cleared with Unlose
 * when it moves fast again. A fall below y -50, or a LoseNow call, is permanent and disables the
 * driving script.
 */
using UnityEngine;

public class dmLoser : MonoBehaviour {

    int idle;
    float tempKill;
    int n;
    bool permanent;

    // Use this for initialization
    void Start()
    {
        // mdrive1.mCam must already be assigned when Start runs; the spawn point sets it right
        // after instantiating.
        n = gameObject.GetComponent<mdrive1>().mCam.GetComponent<controllerSystem>().PNumber;
    }
	
	// Update is called once per frame
	void Update () {

        // A permanent loss shuts this script and the driving script off on the next frame.
        if (permanent)
        {
            enabled = false;
            GetComponent<mdrive1>().enabled = false;
            return;
        }
        //if player is just idling for some time
        if (rigidbody.velocity.magnitude < 0.3f + tempKill)
        {
            idle++;
        }
        else if (rigidbody.velocity.magnitude < 1f && tempKill < .7f)
        {
            tempKill += Time.deltaTime / 5;
        }
        else
        {
            idle = 0;
            tempKill = 0;

            // A bus that moves fast again while still on the map undoes an earlier stuck loss.
            if (transform.position.y >= -50)
            {
                dmRound.main.Unlose(n);
            }
        }

        //if bus falls off
        if (transform.position.y < -50)
        {
            dmRound.main.Lose(n);
            permanent = true;
        }
        else if (idle > 20)
        {
            // This call repeats every frame while the bus stays idle. dmRound only awards the
            // round point once.
            dmRound.main.Lose(n);
        }
    }

    public void LoseNow()
    {
        Debug.Log("AAABBBBCCCCCCCC");
        dmRound.main.Lose(n);
        permanent = true;
    }
}
