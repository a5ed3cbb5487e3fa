/*
 * Store screen that starts in-app purchases from item clicks and applies the granted rewards to
 * PlayerPrefs. While enabled it listens to InAppConsoli.InappSuccess and hides the mobile UI
 * object; disabling it unsubscribes and shows that object again, so rewards are applied only while
 * the store is active. Purchase and restore callbacks all end in OnSuccessfullMarketPurchase,
 * which matches the product id against GameConstants tags and otherwise falls back to IAPPlugin's
 * Android SKU lists. The back button either hides the store's root or loads CallbackLevelName,
 * which other screens set before opening the store.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SoltadexUtils;

public class StoreScene : MonoBehaviour {
    public static string GA_SceneName = "Store";
    /// <summary>
    /// Static, so it survives scene loads and is shared by all instances; "GamePlayNew2" or
    /// "PauseScreen" make the back button close the overlay instead of loading a scene.
    /// </summary>
    static public string CallbackLevelName = "Mainmenu2";
    public Text XpText;
    public AudioSource buttonClickAudio;

    public GameObject mobileUIObject;
    private string package;

    private void OnEnable()
    {
        InAppConsoli.InappSuccess += OnSuccessfullMarketPurchase;
        // Refreshed on every enable because the store can be reopened as an overlay without Start
        // running again.
        XpText.text = PlayerPrefs.GetInt("total_xp") + "";
		if (mobileUIObject) {
			mobileUIObject.SetActive (false);
		}
    }

    void OnDisable()
    {
        InAppConsoli.InappSuccess -= OnSuccessfullMarketPurchase;
		if (mobileUIObject) {
			mobileUIObject.SetActive (true);
		}
    }

    void Start()
    {
        XpText.text = PlayerPrefs.GetInt("total_xp") + "";
    }

    public void OnScrollViewItemClickEvent(string productId)
    {
        buttonClickAudio.Play();
        IAPPlugin.BuyProduct(productId);
    }

    public void OnSuccessfullMarketPurchase(string pid)
    {
        Debug.Log("**** StoreScene: OnSuccessfullMarketPurchase() Called");
        if (pid == GameConstants.string_Tag_For_InApp_Remove_Ads_Preference)
        {
            PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
            ConsoliAds.Instance.HideBanner();

            Debug.Log("**** StoreScene: RemoveAds() Unlocked");
        }
        else if (pid == GameConstants.string_Tag_For_InApp_Full_Ninja_Upgrade)
        {
            // Unlocks the ten keys upgrade_level0 through upgrade_level9.
            for (int i = 0; i < 10; i++)
                PlayerPrefs.SetInt("upgrade_level" + i, 1);
            PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
            ConsoliAds.Instance.HideBanner();
            Debug.Log("**** StoreScene: FullNinjaUpgrade() and RemoveAds() Unlocked");
        }
        else if (pid == GameConstants.string_Tag_For_InApp_Offer1)
        {
            Debug.Log("offer1 Reward***********");
            PlayerPrefs.SetInt("upgrade_level1", 1);
            PlayerPrefs.SetInt("upgrade_level2", 1);
            PlayerPrefs.SetInt(NewControl.WeaponState.star.ToString(), 1);

            Debug.Log("**** StoreScene *****    Purchasing Offer 1 ");
        }
        else if (pid == GameConstants.string_Tag_For_InApp_Offer2)
        {
            PlayerPrefs.SetInt("upgrade_level1", 1);
            PlayerPrefs.SetInt("upgrade_level2", 1);
            PlayerPrefs.SetInt("upgrade_level3", 1);
            PlayerPrefs.SetInt(NewControl.WeaponState.Bow.ToString(), 1);
            PlayerPrefs.SetInt(NewControl.WeaponState.two_handed_swords.ToString(), 1);

            Debug.Log("**** StoreScene *****    Purchasing Offer 2 ");
        }
        else
        {
            Debug.Log("ELSe******");
            // Fallback for every other product: the first index whose trimmed SKU equals pid, is
            // in the "Cash" category and is Consumable adds amountAndroid[i], truncated to int, to
            // total_xp. The loop then stops at the break.
            for (int i = 0; i < IAPPlugin.GetInstance().skuListAndroid.Count; i++)
            {
                IAPPlugin ip = IAPPlugin.GetInstance();
                Debug.Log("For******");
                if (pid == ip.skuListAndroid[i].Trim() && ip.CategoryNameAndroid[i] == "Cash" && ip.purchaseTypeAndroid[i] == IAPPlugin.PurchaseTypeEnum.Consumable)
                {
                    Debug.Log("IF******");
                    PlayerPrefs.SetInt("total_xp", PlayerPrefs.GetInt("total_xp") + (int)ip.amountAndroid[i]);
                    PlayerPrefs.Save();
                    XpText.text = PlayerPrefs.GetInt("total_xp") + "";

                    // Positional rule: only the packs at SKU indices 3 and 4 also set the
                    // remove-ads flag, so reordering the SKU list changes which packs grant it.
                    if (i == 3 || i == 4)
                    {
                        PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
                        Debug.Log("*** StoreScene *** Upgraded Points With Remove Ads ");
                    }

                    else
                        Debug.Log("*** StoreScene *** Upgraded Points Only ");
                    break;
                }
            }
        }
        // Runs after every branch, including when no product matched.
        PlayerPrefs.Save();
    }

    public void PurchaseSuccessfullEvent(string pid) {
        OnSuccessfullMarketPurchase(pid);
    }
    public void RestoreSuccessfullEvent(string pid) {
        // Restores take exactly the same path as new purchases.
        PurchaseSuccessfullEvent(pid);
    }

    public void BackButtonClickListener()
    {
        buttonClickAudio.Play();

        if (CallbackLevelName.Trim() == "GamePlayNew2" || CallbackLevelName.Trim() == "PauseScreen")
        {
            // Deactivates the whole root hierarchy, so the game screen underneath stays loaded.
            transform.root.gameObject.SetActive(false);
        }
        else
        {
            SceneManager.LoadScene(CallbackLevelName);
        }
    }
}
