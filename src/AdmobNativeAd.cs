/*
 * Shows a ConsoliAds native ad in slot 0 on this UI object. Start subscribes to the
 * initialization-success event and then initializes the SDK. The handler configures and shows the
 * ad, then sets isInitialized, after which Update forwards a GUI call for slot 0 every frame;
 * OnDestroy removes the handler.
 */
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.UI;



[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class AdmobNativeAd : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        Log("Native ad ready to load.");
    }

    void Start()
    {


        // Subscribing before initialize lets the handler receive the success event even if it is
        // raised during that call.
        SetupEvents();
        ConsoliAds.Instance.initialize(true);

    }

    void SetupEvents()
    {

        ConsoliAds.onConsoliAdsInitializationSuccess += onConsoliAdsInitialization;


    }



    private bool isInitialized = false;



    void Update()
    {
        if (isInitialized)
        {
            ConsoliAds.Instance.onGUIForNativeAd(0);

        }
     }




    void OnDestroy()
    {
        Debug.Log("NativeAdTest was destroyed!");
        ConsoliAds.onConsoliAdsInitializationSuccess -= onConsoliAdsInitialization;


    }


    void Log(string s)
    {
        Debug.Log(s);
    }

    void onConsoliAdsInitialization()
    {
        Debug.Log("Sample: onConsoliAdsInitialization called ");

        ConsoliAds.Instance.ConfigureAdmobNativeAd(0, gameObject,"Billboard1","Billboard2");

        showAd();
        isInitialized = true;


    }

    public void showAd()
    {
        Debug.Log("showAd called ");

        ConsoliAds.Instance.ShowNativeAd(0);
    }


}
