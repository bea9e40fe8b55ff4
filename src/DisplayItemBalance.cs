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
		// At zero or less, both the text and this object are hidden, but the subscription below
		// still happens.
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
		itemBalanceText.text = Soomla.Store.StoreInventory.GetItemBalance(itemID).ToString();
	}
}
