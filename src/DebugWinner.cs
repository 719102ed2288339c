using UnityEngine;

public class DebugWinner : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Survives scene loads so the shortcut works in every level.
        DontDestroyOnLoad(gameObject);
	
	}
	
	// Update is called once per frame
	void Update () {

        // All three keys must be held; this fires on every frame they stay down.
        if(Input.GetKey(KeyCode.W) && Input.GetKey(KeyCode.I) && Input.GetKey(KeyCode.N) )
        {
            winui w = FindObjectOfType<winui>();
            if(w != null)
            {
                w.enabled = true;
            }
        }
	
	}
}
