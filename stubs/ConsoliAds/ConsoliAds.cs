// Stand-in for the ConsoliAds ad mediation SDK (ConsoliAds): shows no ads; each call prints what
// was asked. initialize raises the initialization event at once.
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConsoliAds
{
    static ConsoliAds instance;

    public static event Action onConsoliAdsInitializationSuccess;

    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ConsoliAds();
            }
            return instance;
        }
    }

    public void initialize(bool userConsent)
    {
        Debug.Log("ConsoliAds: initialize(" + userConsent + ")");
        if (onConsoliAdsInitializationSuccess != null)
        {
            onConsoliAdsInitializationSuccess();
        }
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Debug.Log("ConsoliAds: ShowInterstitial(" + sceneIndex + ")");
    }

    public void HideBanner()
    {
        Debug.Log("ConsoliAds: HideBanner()");
    }

    public void RateUsURL()
    {
        Debug.Log("ConsoliAds: RateUsURL()");
    }

    public void ConfigureAdmobNativeAd(int sceneIndex, GameObject adObject, string firstBillboard, string secondBillboard)
    {
        Debug.Log("ConsoliAds: ConfigureAdmobNativeAd(" + sceneIndex + ", " + firstBillboard + ", " + secondBillboard + ")");
    }

    public void ConfigureFacebookNativeAd(int sceneIndex, GameObject adObject, Text advertiserName, Text socialContext,
        Text body, Text sponsored, Text status, GameObject mediaView, GameObject iconImage, Button callToActionButton)
    {
        Debug.Log("ConsoliAds: ConfigureFacebookNativeAd(" + sceneIndex + ")");
    }

    public void ShowNativeAd(int sceneIndex)
    {
        Debug.Log("ConsoliAds: ShowNativeAd(" + sceneIndex + ")");
    }

    // Called every frame to draw the native ad: nothing is drawn, and nothing is printed.
    public void onGUIForNativeAd(int sceneIndex)
    {
    }

    public void onDestroyForNativeAd(int sceneIndex)
    {
        Debug.Log("ConsoliAds: onDestroyForNativeAd(" + sceneIndex + ")");
    }
}
