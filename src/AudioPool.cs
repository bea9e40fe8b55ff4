using UnityEngine;

/// <summary>
/// Short sounds play on the first source of the pool that is free; with none free the sound is skipped.
/// </summary>
public class AudioPool : MonoBehaviour
{
	public int size = 8;
	private AudioSource[] sources;

	void Awake ()
	{
		sources = new AudioSource[size];
		for (int i = 0; i < size; i++) {
			sources [i] = gameObject.AddComponent<AudioSource> ();
		}
	}

	public void Play (AudioClip clip, float volume, float pitch)
	{
		foreach (AudioSource source in sources) {
			if (!source.isPlaying) {
				source.clip = clip;
				source.volume = volume;
				source.pitch = pitch;
				source.Play ();
				return;
			}
		}
	}
}
