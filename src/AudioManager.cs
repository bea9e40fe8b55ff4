/*
 * Keeps the most recently awakened manager in the static instance, and PlayGameLoop plays the
 * gameLoop clip on repeat through the AudioSource the class requires.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;
	public AudioClip gameLoop;
	private AudioSource source;

	void Awake ()
	{
		instance = this;
		source = GetComponent<AudioSource> ();
	}

	public void PlayGameLoop ()
	{
		source.clip = gameLoop;
		source.loop = true;
		source.Play ();
	}
}
