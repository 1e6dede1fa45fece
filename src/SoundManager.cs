/*
 * Holds two sources: music, played or stopped whole, and effects. PlayingSound sets effects to the
 * first clip with that name, at the given volume, and plays it; an unknown name plays nothing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager insta;
	public bool finalBuild;
	public bool DebugEnabled;
	public AudioSource music;
	public AudioSource effects;
	public AudioClip[] clips;

	void Awake()
	{
		insta = this;
	}

	public void TurnOnMusic()
	{
		music.Play();
	}

	public void TurnOffMusic()
	{
		music.Stop();
	}

	public void PlayingSound(string name, float volume)
	{
		foreach (AudioClip clip in clips)
		{
			if (clip.name == name)
			{
				effects.clip = clip;
				effects.volume = volume;
				effects.Play();
				break;
			}
		}
	}
}
