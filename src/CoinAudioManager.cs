/*
 * Plays the attached AudioSource and then sets a random pitch between 0.6 and 0.8.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CoinAudioManager : MonoBehaviour {

	private AudioSource source;

	private void Awake()
	{
		source = GetComponent<AudioSource>();
	}

	public void PlayCoinCollect()
	{ 
		source.Play();
		source.pitch = UnityEngine.Random.Range(0.6f, 0.8f);
	}
}
