/*
 * Pushes the body along its own up axis at eight times gravity while Jump is held and hp remains,
 * spending hp per second held. Hp refills at a third of that rate, only on the ground, capped at
 * life. Grounding comes from mdrive1 if present, else from drive.
 */
using UnityEngine;

public class fakegrav : MonoBehaviour {
	
	drive d;
	mdrive1 md;
	
	public float life = 1;
	public float hp;
	bool onGround;
		
	void Start () {
		md = GetComponent<mdrive1>();
		if (md == null)	d = GetComponent<drive>();
		hp = life;
	}
	
	void FixedUpdate () {
		
		bool pressed = false;
		
		if (md == null)
		{
			pressed = Input.GetButton("Jump");
			onGround = d.IsOnGround;
		} else
		{
			pressed = md.cSystem.isSpecialPressed;
			onGround = md.IsOnGround;	
		}
		
		if (pressed)
		{
			if (hp > 0)
			{
			rigidbody.velocity += transform.up * Physics.gravity.magnitude * Time.fixedDeltaTime * 8;
			hp -= Time.fixedDeltaTime;
			}
		} else
		{
			if (onGround)
			{
				hp += Time.fixedDeltaTime/3;
				if (hp > life)
					hp = life;
			}
		}
	
	}
	
	void OnCollisionStay (Collision other) {
		
		// Any contact held while airborne also drains hp.
		if (!onGround && hp > 0)
		{
			hp -= Time.fixedDeltaTime;
		}
	}
}
