// Stand-in for the MoPub ads SDK (MoPubAds): shows no ads; each call prints what was asked.
using UnityEngine;

public class MoPubAds
{
    public static string _interstitialOnGpEndId = "interstitial_on_gameplay_end";

    public static void hideBanner(bool hide)
    {
        Debug.Log("MoPubAds: hideBanner(" + hide + ")");
    }

    public static void destroyBanner()
    {
        Debug.Log("MoPubAds: destroyBanner()");
    }

    public static void requestInterstitalAd(string adUnitId)
    {
        Debug.Log("MoPubAds: requestInterstitalAd(" + adUnitId + ")");
    }
}
