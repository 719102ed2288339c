/*
 * A trigger volume: a bus entering it loses permanently through its dmLoser, and its camera is
 * made stationary.
 */
using UnityEngine;

public class multiLoseBox : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {

        // Only colliders with an attached rigidbody carrying mdrive1 are treated as buses. That
        // rigidbody must also carry dmLoser.
        mdrive1 m1 = other.attachedRigidbody.GetComponent<mdrive1>();
       
        if(m1!=null)
        {
            other.attachedRigidbody.GetComponent<dmLoser>().LoseNow();
            m1.mCam.GetComponent<cam>().stationary = true;
        }
    }
}
