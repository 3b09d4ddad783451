// Stand-in for the Soomla store (billing). No market is reachable: the store starts, lists only the
// prices put into StoreInfo.m_prices, and every purchase ends cancelled and delivers nothing. Only a
// test's own call of StoreEvents.OnMarketPurchase makes a purchase succeed.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized;
		public static Action<string> OnMarketPurchase;
		public static Action<string> OnMarketPurchaseCancelled;
		public static Action<string> OnUnexpectedStoreError;
	}

	public static class SoomlaStore
	{
		public static void Initialize()
		{
			if(StoreEvents.OnSoomlaStoreInitialized != null) {
				StoreEvents.OnSoomlaStoreInitialized();
			}
		}
	}

	public static class StoreInfo
	{
		// The market's price of each item id.
		public static Dictionary<string, string> m_prices = new Dictionary<string, string>();

		public static string GetPrice(string itemId)
		{
			string price;
			return m_prices.TryGetValue(itemId, out price) ? price : "";
		}
	}

	public static class StoreInventory
	{
		static Dictionary<string, int> _balance = new Dictionary<string, int>();

		public static void BuyItem(string itemId)
		{
			if(StoreEvents.OnMarketPurchaseCancelled != null) {
				StoreEvents.OnMarketPurchaseCancelled(itemId);
			}
		}

		public static void TakeItem(string itemId, int amount)
		{
			int balance;
			_balance.TryGetValue(itemId, out balance);
			_balance[itemId] = balance - amount;
		}
	}
}
