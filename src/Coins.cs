/*
 * Shows the coin balance in a child Text, reading it at Start and then following Soomla currency
 * changes until destroyed.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{

	public AudioSource audioSource;

	private UnityEngine.UI.Text text;
	private Animator animator;


	void Start()
	{
		text = GetComponentInChildren<UnityEngine.UI.Text>();
		animator = GetComponent<Animator>();

		Soomla.Store.StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;

		text.text = Soomla.Store.StoreInventory.GetItemBalance("currency_coin").ToString();
	}

	private void OnDestroy()
	{
		Soomla.Store.StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
	}

	private void onCurrencyBalanceChanged(Soomla.Store.VirtualCurrency currency, int balance, int amountAdded)
	{

		if (currency.ID == "currency_coin")
		{
			text.text = balance.ToString();
		}
		// Only currency_coin updates the text, but the trigger and sound run for a change in any
		// currency.
		if (animator != null)
		{
			animator.SetTrigger("Coin Give Trigger");
		}
		if (audioSource != null)
		{
			audioSource.Play();
		}
	}
}
