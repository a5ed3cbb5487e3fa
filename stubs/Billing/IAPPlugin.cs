// Stand-in for the in-app billing plugin (IAPPlugin): nothing is ever paid. BuyProduct prints the
// refusal and raises no success. The product catalog lists start empty; the scene fills them.
using System.Collections.Generic;
using UnityEngine;

public class IAPPlugin
{
    public enum PurchaseTypeEnum { Consumable, NonConsumable }

    static IAPPlugin instance;

    public List<string> skuListAndroid = new List<string>();
    public List<string> CategoryNameAndroid = new List<string>();
    public List<PurchaseTypeEnum> purchaseTypeAndroid = new List<PurchaseTypeEnum>();
    public List<float> amountAndroid = new List<float>();

    public static IAPPlugin GetInstance()
    {
        if (instance == null)
        {
            instance = new IAPPlugin();
        }
        return instance;
    }

    public static void BuyProduct(string productId)
    {
        Debug.Log("IAPPlugin: purchase of " + productId + " refused (unpaid)");
    }
}
