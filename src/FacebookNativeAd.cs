/*
 * Shows a ConsoliAds Facebook native ad in slot 0, handing the SDK the text, image and button
 * fields assigned in the Inspector. Each enable configures and shows the ad unless the remove-ads
 * preference is set, and then marks it initialized so OnGUI forwards a GUI call for slot 0. Each
 * disable tells the SDK to destroy that slot's ad.
 */
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.UI;
using AudienceNetwork;




[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class FacebookNativeAd : MonoBehaviour
{
    [Header("Text:")]
    public Text advertiserName;
    public Text socialContext;
    public Text body;
    public Text sponsored;
    public Text status;

    [Header("Images:")]
    public GameObject mediaView;
    public GameObject iconImage;

    [Header("Buttons:")]
    public Button callToActionButton;

    [Header("Ad Choices:")]
    [SerializeField]
    private AdChoices adChoices;

    // Use this for initialization
    void OnEnable()
    {


        // A stored remove-ads value of 0 (or no value) means ads are shown. The ad is configured on
        // every enable without waiting for the initialization event.
        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag,0)==0) {
            onConsoliAdsInitialization();
        }
    }


    void OnDisable()
    {

        // Runs on every disable, including when the ad was never configured because ads are
        // removed.
        ConsoliAds.Instance.onDestroyForNativeAd(0);


    }

    /// <summary>
    /// Never reset here, so once the ad has been shown, OnGUI keeps forwarding across later
    /// disables and enables.
    /// </summary>
    private bool isInitialized = false;


    void OnGUI()
    {
        if (isInitialized)
        {
            ConsoliAds.Instance.onGUIForNativeAd(0);

        }

    }




    void OnDestroy()
    {
        Debug.Log("NativeAdTest was destroyed!");


    }


    void Log(string s)
    {
        Debug.Log(s);
    }

    void onConsoliAdsInitialization()
    {
        Debug.Log("Sample: onConsoliAdsInitialization called ");
        ConsoliAds.Instance.ConfigureFacebookNativeAd(0, gameObject,advertiserName,socialContext,body,sponsored,status,mediaView,iconImage,callToActionButton);
        showAd();
        isInitialized = true;


    }

    public void showAd()
    {
        Debug.Log("showAd called ");

        ConsoliAds.Instance.ShowNativeAd(0);
    }


}
