/*
 * Counts active gravity changes. The ChangeGrav calls come from elsewhere; when the last one is
 * undone, gravity is restored to 17.47 straight down. The counter is clamped at 0, so an extra
 * UnchangeGrav cannot leave it negative.
 */
using UnityEngine;

public class gravController : MonoBehaviour {

    public static gravController main;
    int numChange;

	// Use this for initialization
	void Awake () {
        main = this;
	}

    public void ChangeGrav()
    {
        numChange++;
    }

    public void UnchangeGrav()
    {
        numChange--;
        if (numChange <= 0)
        {
            Physics.gravity = Vector3.down * 17.47f;
            numChange = 0;
        }
    }
}
