/*
 * Sets the biodome achievement flag when any collider whose attached rigidbody has a drive
 * component enters this trigger.
 */
using UnityEngine;

public class BiodomeCheevBumper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    private void OnTriggerEnter(Collider other)
    {
        if(other.attachedRigidbody != null)
        {
            if (other.attachedRigidbody.GetComponent<drive>() != null)
            {
               BiodomeCheev.main.getCheev = true;
            }
        }
    }
}
