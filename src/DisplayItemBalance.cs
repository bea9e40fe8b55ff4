using UnityEngine;
using Soomla.Store;
using UnityEngine.UI;

public class DisplayItemBalance : MonoBehaviour
{
	public Text itemBalanceText;
	public string itemID;

	private void Awake()
	{
		int balance = Soomla.Store.StoreInventory.GetItemBalance(itemID);
		// At zero or less, both the text and this object are hidden; the subscription below shows
		// them again once the balance rises.
		if (balance <= 0)
		{
			itemBalanceText.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}
		itemBalanceText.text = balance.ToString();
		StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
	}

	private void OnDestroy()
	{
		StoreEvents.OnGoodBalanceChanged -= onGoodBalanceChanged;
	}

	private void onGoodBalanceChanged(Soomla.Store.VirtualGood virtualGood, int amount, int added)
	{
		int balance = Soomla.Store.StoreInventory.GetItemBalance(itemID);
		itemBalanceText.text = balance.ToString();
		if (balance > 0)
		{
			itemBalanceText.gameObject.SetActive(true);
			gameObject.SetActive(true);
		}
	}
}
