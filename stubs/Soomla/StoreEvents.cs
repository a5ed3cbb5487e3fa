// Stand-in for the Soomla store's events (Soomla.Store.StoreEvents): a purchase never succeeds
// here, so nothing in the game or the host raises OnMarketPurchase.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public class StoreEvents
    {
        public static event Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;

        /// <summary>
        /// For tests only: raises OnMarketPurchase as a completed market purchase of itemId would.
        /// Nothing in the game or the host calls it.
        /// </summary>
        public static void CompleteMarketPurchaseForTest(string itemId)
        {
            if (OnMarketPurchase != null)
            {
                OnMarketPurchase(new PurchasableVirtualItem(itemId), string.Empty, new Dictionary<string, string>());
            }
        }
    }
}
