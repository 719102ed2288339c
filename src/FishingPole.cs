using UnityEngine;

public class FishingPole : MonoBehaviour {


    public FishingPole()
    {


    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Resets world rotation each frame so it stays upright whatever its parent does.
        transform.rotation = Quaternion.identity;
	}
}
