/*
 * While airborne and the button is held with hp left, pushes along the body's down axis at eight
 * times gravity, drains hp per second, loops a sound and emits arrows. Releasing, landing or
 * running out of hp stops the sound and arrows. On the ground, hp refills at a third of the drain
 * rate, capped at life. Input comes from mdrive1's controller when present, else from drive and
 * Jump.
 */
using UnityEngine;

public class gravbus : MonoBehaviour {
	
	public ParticleSystem arrows;
	public float life = 1;
	public float hp;
	bool onGround;
	
	drive d; mdrive1 md;
	
	private AudioSource gaudio;
	
	void Start () {
		md = GetComponent<mdrive1>();
		if (md == null)	d = GetComponent<drive>();
		hp = life;
		
		// Adds a separate looping source using the "gravpower" clip from bussounds.main.
		gaudio = gameObject.AddComponent<AudioSource>();
		gaudio.clip = bussounds.main.GetAudioClip("gravpower");
		gaudio.loop = true;
		gaudio.volume = 0.7f;
	}
	
	void FixedUpdate () {
		
		bool pressed = false;
		bool ctrl = false;
		
		if (md == null)
		{
			pressed = InputP.GetButton("Jump");
			onGround = d.IsOnGround;
			ctrl = d.Controllable;
		} else
		{
			if (md.cSystem != null)
				pressed = md.cSystem.isSpecialPressed;
			onGround = md.IsOnGround;
			ctrl = md.Controllable;
		}
		
		if (!onGround && pressed)
		{
			if (hp > 0)
			{
				if (!gaudio.isPlaying)
					gaudio.Play();
				
				arrows.emissionRate = 15;
				
				rigidbody.velocity += -transform.up * Physics.gravity.magnitude * Time.fixedDeltaTime * 8;
				hp -= Time.fixedDeltaTime;
			} else
			{
				// When hp is spent, holding the button only keeps the effects off.
				if (gaudio.isPlaying)
					gaudio.Stop();
				
				arrows.emissionRate = 0;
			}
				
		} else
		{
			
			if (gaudio.isPlaying)
					gaudio.Stop();
			
			arrows.emissionRate = 0;
			
			if (onGround)
			{
				// For example, a life of 1 fully drained refills in 3 seconds of ground time.
				hp += Time.fixedDeltaTime/3;
				if (hp > life)
					hp = life;
			}
		}
	
	}
	
	void OnCollisionStay (Collision other) {
		
		// Scraping contact while airborne also spends hp.
		if (!onGround && hp > 0)
		{
			hp -= Time.fixedDeltaTime;
			
		}
	}
}
