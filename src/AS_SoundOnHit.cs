/*
 * Plays one random clip from Sounds when the object starts, and ties the AudioSource pitch to
 * Time.timeScale so slow motion lowers the pitch, but never below 0.5.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class AS_SoundOnHit : MonoBehaviour
{
	private AudioSource audiosource;
	
	public AudioClip[] Sounds;
	
	
	
	void Start ()
	{
		if(GetComponent<AudioSource>() != null && Sounds != null && Sounds.Length > 0)
		{
			audiosource = GetComponent<AudioSource>();
			
			audiosource.pitch = Time.timeScale;
			if(audiosource.pitch < 0.5f)
			{
				audiosource.pitch = 0.5f;
			}
			audiosource.PlayOneShot (Sounds[Random.Range(0, Sounds.Length)]);
		}
	}
	
	void Update()
	{
		// Update only adjusts the pitch when Start found a source and clips, because otherwise
		// audiosource is still null.
		if(audiosource != null && Sounds != null && Sounds.Length > 0)
		{
			audiosource.pitch = Time.timeScale;
			if(audiosource.pitch < 0.5f)
			{
				audiosource.pitch = 0.5f;
			}
		}
	}
	
	
}
