/*
 * Drops a floor piece once enough of its wall pieces are gone. CheckFloor counts children whose
 * names start with w and finds one starting with f. It sends that child BeginFalling and destroys
 * the c and w children for 30 fare each. BeginFalling points the Update delegate at FloorFalling.
 */
using UnityEngine;
using System.Collections;

public class floor : MonoBehaviour {

	private delegate void func();
	
	bool CanFall = false;
	private func updater;
	
	float acc = 0.0f;
	
	public float FallAt = 1;
	
	int doubleCheck = 0;

	// Use this for initialization
	void Start () {
		updater = None;
	}
	
	// Update is called once per frame
	void Update () {
	
		updater();
	}
	
	void None()
	{
	}
	
	void FloorFalling()
	{
		if(CanFall || doubleCheck == 1)
		{
			
			// Each frame the object moves down by acc, which grows by 0.009. The final step moves
			// exactly the remaining height, so local y lands on zero.
			if(transform.localPosition.y <= acc)
			{
				CanFall = false;
				transform.Translate(0, -transform.localPosition.y,0);
			}
			else
			{
				transform.Translate(0, -acc,0);
			}
		
			acc+=0.009f;
		}
		else if(doubleCheck > 0)
		{
			doubleCheck--;
		}
		else
		{
			updater = None;
		}
	}
	
	void CheckFloor()
	{
		if(!enabled)
			return;
		
		StartCoroutine(waitToFall());
		
	}
	
	IEnumerator waitToFall()
	{
		// Waiting one frame lets the Destroy that led to CheckFloor finish, so the removed child
		// is no longer counted.
		yield return null;
		
		if(!enabled)
			yield break;
		int count = 0;
		
		GameObject floor = null;
		
		foreach(Transform t in transform)
		{
			
			if(t.gameObject.name[0] == 'w')
			count++;
			
			if(t.gameObject.name[0] == 'f')
			{
				floor = t.gameObject;
			}
		}
		
		// With FallAt of 1, exactly one w child must remain; for other values, any count up to
		// FallAt triggers the fall.
		if((FallAt == 1?count == 1:count <= FallAt) && floor != null)
		{
			floor.SendMessage("BeginFalling");
			
			foreach(Transform t in transform)
			{
			
				if(t.gameObject.name[0] == 'c' || t.gameObject.name[0] == 'w')
				{
					Destroy(t.gameObject);
					fare.main.AddFair(30);
				}
			
			}
			
		}
		else if(count <= FallAt && floor == null)
		{
			foreach(Transform t in transform)
			{
			
				if(t.gameObject.name[0] == 'c' || t.gameObject.name[0] == 'w')
				{
					Destroy(t.gameObject);
					fare.main.AddFair(30);
				}
			
			}
						
		}
		
	}
	
	void BeginFalling()
	{
		CanFall = true;
		updater = FloorFalling;
	}
	
}
