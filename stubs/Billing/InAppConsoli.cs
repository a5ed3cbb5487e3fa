// Stand-in for the billing plugin's purchase listener (InAppConsoli, the scene object tagged
// "InappConsoli"): a purchase never succeeds here, so nothing in the game or the host raises
// InappSuccess.
using System;
using UnityEngine;

public class InAppConsoli : MonoBehaviour
{
    public static event Action<string> InappSuccess;

    /// <summary>
    /// For tests only: raises InappSuccess as a completed purchase of productId would. Nothing in
    /// the game or the host calls it.
    /// </summary>
    public static void CompletePurchaseForTest(string productId)
    {
        if (InappSuccess != null)
        {
            InappSuccess(productId);
        }
    }
}
