/*
 * Pays one fare, plays a sound and bursts a brick effect when a collider whose rigidbody carries
 * drive enters, then removes the parent object.
 */
using UnityEngine;

public class coin : MonoBehaviour {
	
	private bool spent = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		if(other.attachedRigidbody != null && other.attachedRigidbody.gameObject.GetComponent<drive>() != null)
		if(!spent)
		{
			
			Destroy(transform.parent.gameObject);
			bussounds.main.PlaySound("CoinSound");
			
			fare.main.ForceAddFare(1);
			
			GameObject go =
		              Instantiate(EffectCollection.BrickExplosion)
			          as GameObject;
		
			go.transform.position = transform.position;
		
			go.renderer.material = renderer.material;
			
			enabled = false;
			
			spent = true;
		}
		
	}
	
}
