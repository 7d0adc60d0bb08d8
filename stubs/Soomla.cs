// Stand-in for the Soomla Store billing plug-in. It takes the catalogue that the game gives it and
// answers unpaid: BuyItem buys nothing and raises no purchase event. Only a test's own call of
// StoreEvents.OnItemPurchased stands for a paid purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets { }

	public abstract class VirtualItem
	{
		public string ItemId { get; private set; }
		protected VirtualItem(string name, string description, string itemId) { ItemId = itemId; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
	}

	public abstract class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public PurchaseWithMarket(string productId, double price) { }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
			: base(name, description, itemId) { }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory
	{
		public VirtualCategory(string name, List<string> goodItemIds) { }
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action OnBillingSupported = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<string> OnUnexpectedErrorInStore = delegate { };

		static StoreEvents()
		{
			Host.Resetting += () =>
			{
				OnSoomlaStoreInitialized = delegate { }; OnBillingSupported = delegate { };
				OnMarketPurchase = delegate { }; OnItemPurchased = delegate { }; OnUnexpectedErrorInStore = delegate { };
			};
		}
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StoreEvents.OnSoomlaStoreInitialized();
		}
	}

	public static class StoreInventory
	{
		/// <summary>No billing here: the purchase is not paid, so nothing is bought.</summary>
		public static void BuyItem(string itemId)
		{
			Debug.Log("Store: " + itemId + " was not paid; nothing bought");
		}
	}
}
