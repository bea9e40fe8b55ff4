// Small working replacement for the Soomla store, in memory: the catalogue that SoomlaStore.Initialize registers,
// balances, virtual-item purchases and equipping, and the balance events. Market purchases go to billing, which is not
// on these machines: it answers unpaid and nothing is given, unless a test's own call sets Billing.Pays.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		VirtualCurrency[] GetCurrencies ();

		VirtualGood[] GetGoods ();

		VirtualCurrencyPack[] GetCurrencyPacks ();

		VirtualCategory[] GetCategories ();
	}

	public class VirtualItemNotFoundException : Exception
	{
		public VirtualItemNotFoundException (string itemId) : base ("Virtual item was not found when searching with itemId=" + itemId)
		{
		}
	}

	public abstract class PurchaseType
	{
	}

	public class PurchaseWithMarket : PurchaseType
	{
		public string ProductId;

		/// <summary>
		/// The price is dropped here; Soomla keeps it with the product id in the item's market
		/// details.
		/// </summary>
		public PurchaseWithMarket (string productId, double price)
		{
			ProductId = productId;
		}
	}

	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string TargetItemId;
		public int Amount;

		public PurchaseWithVirtualItem (string targetItemId, int amount)
		{
			TargetItemId = targetItemId;
			Amount = amount;
		}
	}

	public abstract class VirtualItem
	{
		public string ItemId { get; private set; }

		public string ID { get { return ItemId; } }

		protected VirtualItem (string name, string description, string itemId)
		{
			ItemId = itemId;
		}

		internal int Balance {
			get { return int.Parse (KeyValueStorage.GetValue ("balance." + ItemId) ?? "0"); }
		}

		/// <summary>Changes the balance by the amount, not below 0, and tells StoreEvents.</summary>
		internal virtual void Give (int amount)
		{
			int before = Balance;
			int after = Math.Max (0, before + amount);
			if (this is LifetimeVG) {
				after = Math.Min (after, 1);
			}
			KeyValueStorage.SetValue ("balance." + ItemId, after.ToString ());
			StoreEvents.Changed (this, after, after - before);
		}
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency (string name, string description, string itemId) : base (name, description, itemId)
		{
		}
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public PurchaseType PurchaseType;

		protected PurchasableVirtualItem (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId)
		{
			PurchaseType = purchaseType;
		}
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public int CurrencyAmount;
		public string CurrencyItemId;

		public VirtualCurrencyPack (string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base (name, description, itemId, purchaseType)
		{
			CurrencyAmount = currencyAmount;
			CurrencyItemId = currencyItemId;
		}

		internal override void Give (int amount)
		{
			StoreInfo.Get (CurrencyItemId).Give (amount * CurrencyAmount);
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	/// <summary>Giving the pack gives its amount of the good.</summary>
	public class SingleUsePackVG : VirtualGood
	{
		public string GoodItemId;
		public int GoodAmount;

		public SingleUsePackVG (string goodItemId, int amount, string name, string description, string itemId, PurchaseType purchaseType)
			: base (name, description, itemId, purchaseType)
		{
			GoodItemId = goodItemId;
			GoodAmount = amount;
		}

		internal override void Give (int amount)
		{
			StoreInfo.Get (GoodItemId).Give (amount * GoodAmount);
		}
	}

	/// <summary>Owned at most once.</summary>
	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG (string name, string description, string itemId, PurchaseType purchaseType) : base (name, description, itemId, purchaseType)
		{
		}
	}

	public class EquippableVG : LifetimeVG
	{
		public enum EquippingModel
		{
			CATEGORY
		}

		public EquippingModel Equipping;

		public EquippableVG (EquippingModel equippingModel, string name, string description, string itemId, PurchaseType purchaseType)
			: base (name, description, itemId, purchaseType)
		{
			Equipping = equippingModel;
		}
	}

	public class VirtualCategory
	{
		public List<string> GoodItemIds;

		public VirtualCategory (string name, List<string> goodItemIds)
		{
			GoodItemIds = goodItemIds;
		}
	}

	public static class StoreEvents
	{
		public static event Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
		public static event Action<VirtualGood, int, int> OnGoodBalanceChanged;

		internal static void Changed (VirtualItem item, int balance, int added)
		{
			if (item is VirtualCurrency && OnCurrencyBalanceChanged != null) {
				OnCurrencyBalanceChanged ((VirtualCurrency)item, balance, added);
			} else if (item is VirtualGood && OnGoodBalanceChanged != null) {
				OnGoodBalanceChanged ((VirtualGood)item, balance, added);
			}
		}
	}

	static class StoreInfo
	{
		internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem> ();
		internal static List<VirtualCategory> categories = new List<VirtualCategory> ();

		internal static VirtualItem Get (string itemId)
		{
			VirtualItem item;
			if (itemId == null || !items.TryGetValue (itemId, out item)) {
				throw new VirtualItemNotFoundException (itemId);
			}
			return item;
		}
	}

	public static class SoomlaStore
	{
		public static void Initialize (IStoreAssets storeAssets)
		{
			var all = storeAssets.GetCurrencies ().Concat<VirtualItem> (storeAssets.GetGoods ()).Concat (storeAssets.GetCurrencyPacks ());
			foreach (VirtualItem item in all) {
				StoreInfo.items [item.ItemId] = item;
			}
			StoreInfo.categories = storeAssets.GetCategories ().ToList ();
		}
	}

	/// <summary>Billing answers unpaid; only a test's own call sets Pays.</summary>
	public static class Billing
	{
		public static bool Pays;
	}

	public static class StoreInventory
	{
		public static int GetItemBalance (string itemId)
		{
			return StoreInfo.Get (itemId).Balance;
		}

		public static void GiveItem (string itemId, int amount)
		{
			StoreInfo.Get (itemId).Give (amount);
		}

		public static void TakeItem (string itemId, int amount)
		{
			StoreInfo.Get (itemId).Give (-amount);
		}

		/// <summary>A virtual-item price is taken when the balance covers it; a market price goes to billing.</summary>
		public static void BuyItem (string itemId)
		{
			var item = (PurchasableVirtualItem)StoreInfo.Get (itemId);
			var market = item.PurchaseType as PurchaseWithMarket;
			var price = item.PurchaseType as PurchaseWithVirtualItem;
			// A paid market purchase gives the item at once, inside this call; a real market
			// purchase finishes later, after the store's own purchase flow.
			if (market != null && Billing.Pays) {
				GiveItem (itemId, 1);
			} else if (market != null) {
				Debug.Log ("Billing: " + market.ProductId + " was not paid");
			} else if (GetItemBalance (price.TargetItemId) < price.Amount) {
				Debug.Log ("Not enough " + price.TargetItemId + " to buy " + itemId);
			} else {
				TakeItem (price.TargetItemId, price.Amount);
				GiveItem (itemId, 1);
			}
		}

		/// <summary>With the CATEGORY model, the other goods of the good's category are unequipped.</summary>
		public static void EquipVirtualGood (string itemId)
		{
			// The good is equipped whether or not it is owned; Soomla throws
			// NotEnoughGoodsException when its balance is 0.
			var good = (EquippableVG)StoreInfo.Get (itemId);
			if (good.Equipping == EquippableVG.EquippingModel.CATEGORY) {
				foreach (VirtualCategory category in StoreInfo.categories.Where (c => c.GoodItemIds.Contains (itemId))) {
					category.GoodItemIds.ForEach (id => KeyValueStorage.SetValue ("equipped." + id, null));
				}
			}
			KeyValueStorage.SetValue ("equipped." + itemId, "true");
		}

		public static bool IsVirtualGoodEquipped (string itemId)
		{
			return KeyValueStorage.GetValue ("equipped." + StoreInfo.Get (itemId).ItemId) != null;
		}
	}
}
