/*
 * A pickup that keeps itself only with probability spawnRate. When a SnakeHead enters its trigger,
 * it grants one currency_coin, disables its child BoxCollider, starts the collect animation and
 * raises OnCoinCollect.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(Rigidbody))]
public class Coin : MonoBehaviour
{
	// SOUNDS:
	public AudioClip[] coinClips;
	public AudioClip coinSpawnClip;

	[Range(0f, 1f)]
	public float spawnRate = 0.25f;

	private BoxCollider bx;
	private AudioPool audioPool;

	[HideInInspector]
	public Animator anim;

	public delegate void CoinCollectAction();
	public static event CoinCollectAction OnCoinCollect;

	private void Awake()
	{
		// With spawnRate 0.25, a roll of 0.6 destroys the coin, but Destroy is deferred, so the
		// lookups below still run.
		if (Random.Range(0f, 1f) > spawnRate)
		{
			Destroy(gameObject);

		}
		bx = GetComponentInChildren<BoxCollider>();
		anim = GetComponent<Animator>();
		audioPool = FindObjectOfType<AudioPool>();
	}

	private void OnTriggerEnter(Collider other)
	{
		print("coin entered");
		SnakeHead headController = other.GetComponentInParent<SnakeHead>();

		if (headController)
		{
			CoinCollect();
		}
	}

	public void CoinCollect()
	{
		Soomla.Store.StoreInventory.GiveItem("currency_coin", 1);
		bx.enabled = false;
		anim.SetTrigger("Collect Trigger");
		if (OnCoinCollect != null)
		{
			OnCoinCollect();
		}
	}

	public void CoinDestroy()
	{
		Destroy(gameObject);
	}

	public void PlayCoinCollectSound()
	{
		audioPool.Play(coinClips[0], 0.4f, 0.9f);
	}
}
