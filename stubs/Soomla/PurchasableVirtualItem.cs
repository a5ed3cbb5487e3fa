// Stand-in for the Soomla store's purchasable item (Soomla.Store.PurchasableVirtualItem): only
// its id.
namespace Soomla.Store
{
    public class PurchasableVirtualItem
    {
        public string ID;

        public PurchasableVirtualItem(string id)
        {
            ID = id;
        }
    }
}
