/*
 * Fires a jump blast: sets velocity to 20 along up, tips the body about its right axis, spawns an
 * active copy of explosion, and starts a 4.2 s cooldown. The material shows the state: cold after
 * firing, warm in the last 0.25 s, and the starting material again at zero.
 */
using UnityEngine;

public class lavabus : MonoBehaviour {
	
	public GameObject explosion;
	public MeshRenderer mr;
	float cooldown;
	Material hot;
	public Material warm;
	public Material cold;
	mdrive1 md; drive d;
	
	// Use this for initialization
	void Start () {
		// The renderer's starting material is used as the ready look.
		hot = mr.material;
		
		md = GetComponent<mdrive1>();
		if (md == null)	d = GetComponent<drive>();
	}
	
	// Update is called once per frame
	void Update () {
		
		bool pressed = false;
		
		if (d != null)
		{
			// Holding cooldown at 0.1 while not Controllable blocks firing.
			if (!d.Controllable) cooldown = 0.1f;
			// GetButtonDown fires once per press on this path; the mdrive1 path fires on any frame
			// isSpecialPressed is true once the cooldown allows.
			pressed = InputP.GetButtonDown("Jump");
		} else if (md != null)
		{
			if (!md.Controllable) cooldown = 0.1f;
			if (md.cSystem != null)
				pressed = md.cSystem.isSpecialPressed;
		} 
		
		if (cooldown <= 0 && pressed && Time.timeScale != 0)
		{
			rigidbody.velocity = transform.up*20;
			rigidbody.angularVelocity += -transform.right*0.5f;
			if (md == null)
				((GameObject)Instantiate(explosion, transform.position, Quaternion.identity)).SetActive(true);
			else  {
				GameObject tmp = (GameObject)Instantiate(explosion, transform.position, Quaternion.identity);
				// Passes the owning mdrive1 to the blast's lavapush as excludePlayer.
				tmp.GetComponent<lavapush>().excludePlayer = md;
				tmp.SetActive(true);
			}
			cooldown = 4.2f;
			mr.material = cold;
		}
		
		
		if (cooldown > 0)
		{
			if (cooldown < 0.25f)
			{
				mr.material = warm;
			}
			
			cooldown -= Time.deltaTime;
			
			if (cooldown <= 0)
				mr.material = hot;
		}
	}
}
