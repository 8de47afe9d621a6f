/*
 * Each call adds a new AudioSource to the singleton's object and plays the named clip on it.
 */
using UnityEngine;

public class SFXManager : SingletonBase<SFXManager>
{
	public void PlaySound(string name, float volume, bool loop)
	{
		AudioSource source = gameObject.AddComponent<AudioSource>();
		source.clip = new AudioClip(name);
		source.volume = volume;
		source.loop = loop;
		source.Play();
	}
}
