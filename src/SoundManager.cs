using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
	static SoundManager _instance;
	public static SoundManager Instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType<SoundManager>();
			return _instance;
		}
	}

	// Each sound is an AudioSource of the scene, named after the sound.
	public AudioSource[] sounds;

	public void PlaySound(string name, bool oneShot)
	{
		Play(FindSound(name), oneShot);
	}

	public void PlaySoundAt(string name, Transform at, bool oneShot)
	{
		AudioSource sound = FindSound(name);
		if (sound != null)
			sound.transform.position = at.position;
		Play(sound, oneShot);
	}

	/// <summary>
	/// Plays one of the sounds whose names begin with name (minigun1, minigun2, ...).
	/// </summary>
	public void PlayRandomSound(string name)
	{
		List<AudioSource> found = new List<AudioSource>();
		for (int i = 0; i < sounds.Length; i++)
			if (sounds[i].name.StartsWith(name))
				found.Add(sounds[i]);
		if (found.Count > 0)
			Play(found[Random.Range(0, found.Count)], true);
	}

	AudioSource FindSound(string name)
	{
		for (int i = 0; i < sounds.Length; i++)
			if (sounds[i].name == name)
				return sounds[i];
		Debug.LogError("sound " + name + " not found");
		return null;
	}

	void Play(AudioSource sound, bool oneShot)
	{
		if (sound == null) return;
		// A one-shot sounds over a copy already playing; otherwise the sound restarts.
		if (oneShot)
			sound.PlayOneShot(sound.clip);
		else
			sound.Play();
	}
}
