// Stand-in for the Soomla billing library and its market. The market answers unpaid: every purchase
// is refused unless a test's own call sets StoreInventory.testPays. What it sells is recorded, and a
// restore grants that again through the purchase event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla
{
	public class VirtualGood
	{
		public string ItemId;

		public VirtualGood(string itemId) { ItemId = itemId; }
	}

	public static class SoomlaCore
	{
		public static List<VirtualGood> goods = new List<VirtualGood>();
	}
}

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static event Action<string> OnItemPurchased;

		internal static void Purchased(string itemId)
		{
			Debug.Log("market: granted " + itemId);
			if (OnItemPurchased != null)
				OnItemPurchased(itemId);
		}
	}

	public static class StoreInventory
	{
		public static bool testPays;
		internal static readonly List<string> bought = new List<string>();

		public static void BuyItem(string itemId)
		{
			if (!testPays)
			{
				Debug.Log("market: purchase of " + itemId + " refused (unpaid)");
				return;
			}
			bought.Add(itemId);
			StoreEvents.Purchased(itemId);
		}
	}

	public static class SoomlaStore
	{
		public static void RestoreTransactions()
		{
			Debug.Log("market: restoring " + StoreInventory.bought.Count + " purchase(s)");
			StoreInventory.bought.ForEach(StoreEvents.Purchased);
		}
	}
}
