using UnityEngine;

public class destroyother : MonoBehaviour {
	
	public GameObject dObj;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	
	/// <summary>
	/// When the vehicle enters, the linked object and this trigger are both removed.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		
		if(other.attachedRigidbody.gameObject.GetComponent<drive>() != null)
		{
			if(dObj != null)
			Destroy(dObj);
			Destroy(gameObject);
		}
		
	}
}
