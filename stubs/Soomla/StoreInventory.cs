// Stand-in for the Soomla store's inventory (Soomla.Store.StoreInventory): nothing is ever paid.
// BuyItem prints the refusal and raises no purchase event.
using UnityEngine;

namespace Soomla.Store
{
    public class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            Debug.Log("StoreInventory: purchase of " + itemId + " refused (unpaid)");
        }
    }
}
