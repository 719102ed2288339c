using UnityEngine;

public class checkpoint : MonoBehaviour {
	
	public GameObject nextCheck;
	
	// Use this for initialization
	void Start () {
		// Each checkpoint publishes its own position as the riders' target when it starts.
		riders.target = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		// Only a collider whose rigidbody carries drive triggers the checkpoint. The next
		// checkpoint is activated, then this one is removed.
		if(other.attachedRigidbody.gameObject.GetComponent<drive>() != null)
		{
			if(nextCheck != null)
				nextCheck.SetActive(true);
			bussounds.main.PlaySound("lil honk");
			Destroy(gameObject);
		}
		
	}
	
}
