/*
 * Trigger handler on a vehicle part that wrecks what it touches. Objects whose tag contains
 * Destroyable are replaced by a brick burst tinted with their material and pay fare. Their parent
 * is then sent CheckFloor. Other rigidbodies are made dynamic, marked with PlayerObj and paid
 * once. Every non-Destroyable hit plays a sound chosen by its tag. Start looks for mdrive1 to get
 * the camera passed to positional sounds.
 */
using UnityEngine;

public class destroy : MonoBehaviour {
	
	mdrive1 md;
	drive d;
	
	Camera c;

	// Use this for initialization
	void Start () {
		md = gameObject.GetComponentInParent<mdrive1>();
		if(md == null)
		{
			transform.parent.GetComponentInParent<mdrive1>();
		}
		else
		{
			c = md.mCam;
		}
		d = collider.attachedRigidbody.gameObject.GetComponent<drive>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Contains matches Destroyable, DestroyableMute and DestroyableSpecial alike; the later
		// CompareTag checks tell them apart.
		if(other.gameObject.tag.Contains("Destroyable"))
		{
			checkName(other.gameObject.name);
			
			if(other.renderer != null)
			{
			GameObject go =
		              Instantiate(EffectCollection.BrickExplosion)
			          as GameObject;
		
			go.transform.position = other.gameObject.transform.position;
				go.transform.rotation = other.gameObject.transform.rotation;
		
			go.GetComponent<ParticleSystem>().renderer.material = other.renderer.material;
			
				if(other.gameObject.CompareTag("DestroyableMute") == false)
					bussounds.main.PlaySound("rocks" + Random.Range(1,3), other.transform.position, c);
			
				fare.AddFairMultiTest(50, collider);
		
				Destroy(go, 5);
			}
			
			if(other.gameObject.CompareTag("DestroyableSpecial"))
			{
				// BeforeDestroy is sent before the Destroy below so special objects can act while
				// still whole.
				other.SendMessage("BeforeDestroy");
			}
			
			Destroy(other.gameObject);
			// A floor checks whether it falls once one of its children is gone.
			if(other.transform.parent != null)
				other.transform.parent.gameObject.SendMessage("CheckFloor", SendMessageOptions.DontRequireReceiver);
			
			Rumble(0.1f);
			
		}
		else
		{
			// Adding PlayerObj marks the object, so each rigidbody is freed and paid 5 only on its
			// first contact; later hits skip this block.
			if(other.rigidbody != null && other.gameObject.GetComponent<PlayerObj>() == null)
			{
				// Kinematic bodies become physical unless tagged NoDestroy.
				if(other.rigidbody.isKinematic && other.gameObject.tag != "NoDestroy")
					other.rigidbody.isKinematic = false;
				other.gameObject.AddComponent<PlayerObj>();
				fare.AddFairMultiTest(5, collider);
			}
			
			if(other.attachedRigidbody != null && other.attachedRigidbody.gameObject.GetComponent<mdrive1>() != null)
				bussounds.main.PlaySound("metal " + Random.Range(1,4), transform.position);
			
			if(other.name.Contains("Mail"))
			{
				GameObject go =
		              Instantiate(EffectCollection.MailExplosion, other.transform.position, Quaternion.identity)
			          as GameObject;
				go.SetActive(true);
				Destroy(go, 5);
			}
			
			if(other.name.Contains("dumpster"))
			{
				GameObject go =
		              Instantiate(EffectCollection.DumpExplosion, other.transform.position, Quaternion.identity)
			          as GameObject;
				go.SetActive(true);
				Destroy(go, 5);
			}
			
			// Metal and wood sounds use a space and a number from 1 to 3, while crash and rocks
			// append 1 or 2 directly, because integer Random.Range excludes its upper bound.
			if(other.tag == "metal")
				bussounds.main.PlaySound(other.gameObject.tag + " " + Random.Range(1,4), other.transform.position, c);
			else if(other.tag == "wood")
				bussounds.main.PlaySound(other.gameObject.tag + " " + Random.Range(1,4), other.transform.position, c);
			else if(other.tag == "crash")
				bussounds.main.PlaySound(other.gameObject.tag + "" + Random.Range(1,3), other.transform.position, c);
			else if(other.tag == "rocks")
				bussounds.main.PlaySound(other.gameObject.tag + "" + Random.Range(1,3), other.transform.position, c);
			else
				bussounds.main.PlaySound(other.gameObject.tag, other.transform.position, c);
			
			Rumble(0.2f);
		}
	}
	
	private void checkName(string s)
	{
		if(s.Contains("ceiling"))
		{
			fare.AddFairMultiTest(100, collider);
		}
	}
	
	private void Rumble(float fl)
	{
	}
	
	
}
