// Stand-in for the Soomla store (a billing service). BuyItem finds the item in the game's store
// assets and raises OnMarketPurchaseStarted; it answers unpaid and nothing is bought, unless a
// test's own call has set paid, when it raises OnMarketPurchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class PurchasableVirtualItem
	{
		public string ItemId;

		public PurchasableVirtualItem (string itemId)
		{
			ItemId = itemId;
		}
	}

	public interface IStoreAssets
	{
		PurchasableVirtualItem[] GetGoods ();
	}

	public static class SoomlaStore
	{
		internal static IStoreAssets assets;

		public static void Initialize (IStoreAssets storeAssets)
		{
			assets = storeAssets;
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
		public static Action<PurchasableVirtualItem> OnMarketRefund;
	}

	public static class StoreInventory
	{
		// Only a test's own call sets this.
		public static bool paid;

		public static void BuyItem (string itemId)
		{
			PurchasableVirtualItem item = Array.Find (SoomlaStore.assets.GetGoods (), good => good.ItemId == itemId);
			StoreEvents.OnMarketPurchaseStarted?.Invoke (item);
			if (paid) {
				StoreEvents.OnMarketPurchase?.Invoke (item, "", new Dictionary<string, string> ());
			} else {
				Debug.Log ("Store: " + itemId + " not paid");
			}
		}
	}
}
