using UnityEngine;

/// <summary>
/// Plays the scene's clips by name: sounds once, songs looping one at a time. A name it lacks
/// plays nothing.
/// </summary>
public class bussounds : MonoBehaviour {
	
	public static bussounds main;
	public AudioClip[] clips;
	
	AudioSource music;
	
	void Awake () {
		main = this;
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
	}
	
	public AudioClip GetAudioClip(string name)
	{
		if (clips != null)
		{
			foreach (AudioClip clip in clips)
			{
				if (clip != null && clip.name == name)
					return clip;
			}
		}
		return null;
	}
	
	public void PlaySound(string name)
	{
		PlaySound(name, 1f);
	}
	
	public void PlaySound(string name, float volume)
	{
		AudioClip clip = GetAudioClip(name);
		if (clip != null)
			AudioSource.PlayClipAtPoint(clip, transform.position, volume);
	}
	
	public void PlaySound(string name, Vector3 position)
	{
		AudioClip clip = GetAudioClip(name);
		if (clip != null)
			AudioSource.PlayClipAtPoint(clip, position, 1f);
	}
	
	/// <summary>
	/// With a camera the sound sits where it is heard from that player's camera.
	/// </summary>
	public void PlaySound(string name, Vector3 position, Camera c)
	{
		if (c != null)
			position = transform.position + (position - c.transform.position);
		PlaySound(name, position);
	}
	
	/// <summary>
	/// Loops the song in place of the current one.
	/// </summary>
	public void PlayMusic(string name)
	{
		AudioClip clip = GetAudioClip(name);
		if (clip == null)
			return;
		music.clip = clip;
		music.Play();
	}
	
	public bool isSongPlaying(string name)
	{
		return music.isPlaying && music.clip != null && music.clip.name == name;
	}
	
	public void StopSong()
	{
		music.Stop();
	}
}
