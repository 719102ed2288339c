/*
 * Grants one hover per landing: when airborne and the button is pressed, vertical velocity is
 * zeroed every step for up to 1.5 seconds while a looping song plays. Landing refills the hover
 * time, ends any hover, pauses the song and shows the ready notes. Grounding and input come from
 * mdrive1 if present, else from drive and Jump.
 */
using UnityEngine;

public class jukebox : MonoBehaviour {
	
	drive dr;
	mdrive1 md;
	/// <summary>
	/// fFloat holds the seconds of hover left; floating stays true until fFloat runs out, even if
	/// the button is released.
	/// </summary>
	float fFloat;
	bool floating;
	AudioSource songPlay;
	
	public ParticleSystem notesReady;
	public ParticleSystem notesPower;
	
	// Use this for initialization
	void Start () {
		notesReady.enableEmission = false;
		notesPower.enableEmission = false;
		
		md = GetComponent<mdrive1>();
		if (md == null)	dr = GetComponent<drive>();
		
		songPlay = gameObject.AddComponent<AudioSource>();
		songPlay.clip = bussounds.main.GetAudioClip("jukeloop");
		songPlay.loop = true;
	}
	
	void FixedUpdate()
	{
		bool onGround = false;
		if (md != null)
			onGround = md.IsOnGround;
		else 
			onGround = dr.IsOnGround;
		
		if (onGround)
		{
			fFloat = 1.5f;
			floating = false;
			notesReady.enableEmission = true;
			notesPower.enableEmission = false;
			
			songPlay.Pause();
			
		} else
		{
			bool pressed = false;
			
			if (md != null)
			{
				if (md.cSystem != null)
					pressed = md.cSystem.isSpecialPressed;
			} else
				pressed = InputP.GetButton("Jump");
			
			// Because fFloat refills only on landing, a hover starts at most once per airborne
			// spell; pausing blocks the start.
			if (!floating && pressed && Time.timeScale != 0 && fFloat > 0)
			{
				floating = true;
				
				songPlay.pitch = 0.7f;
				songPlay.Play();
			}
			
			
			if (floating && fFloat > 0)
			{
				
				// Pitch starts at 0.7 and rises 1 per second, reaching 1 after about 0.3 s.
				if (songPlay.pitch < 1)
					songPlay.pitch += Time.fixedDeltaTime;
				
				Vector3 newvel = rigidbody.velocity;
				// Only y is cleared, so horizontal speed is kept.
				newvel.y = 0;
				
				rigidbody.velocity = newvel;
				
				
				fFloat -= Time.fixedDeltaTime;
				
				notesReady.enableEmission = false;
				notesPower.enableEmission = true;
				
				if (fFloat <= 0)
				{
					floating = false;
					
					songPlay.Pause();
					
					notesPower.enableEmission = false;
					
				}
			}
		}
		
		
	}
}
