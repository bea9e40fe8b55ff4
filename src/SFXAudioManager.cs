/*
 * Plays effects through one required AudioSource reached through the static instance, which Awake
 * sets. A new clip replaces the one playing, since there is a single source.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SFXAudioManager : MonoBehaviour
{
	public static SFXAudioManager instance;
	private AudioSource source;

	void Awake ()
	{
		instance = this;
		source = GetComponent<AudioSource> ();
	}

	public void Play (AudioClip clip)
	{
		source.clip = clip;
		source.Play ();
	}

	public void PlayRandom (AudioClip[] clips)
	{
		// The integer Random.Range excludes its maximum, so three clips give an index from 0 to 2;
		// an empty array throws.
		Play (clips [Random.Range (0, clips.Length)]);
	}
}
