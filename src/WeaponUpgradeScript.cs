/*
 * Runs a weapon selection screen where the player steps left and right through five weapons and
 * sees each one's XP cost, level sprite and damage bar. The player can unlock the shown weapon by
 * spending saved XP, or unlock all of them through an in-app purchase. The XP total and the unlock
 * flags are stored in PlayerPrefs, with each flag keyed by its weapon state's name. Navigation and
 * the full-upgrade purchase both end in Toggle, which redraws the shown weapon and calls
 * ShowHideButtons to switch between the equipped label and the unlock button. Start wires every
 * button event and measures the damage bar, so it must run before any input.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WeaponUpgradeScript : MonoBehaviour
{
    [TooltipAttribute("Change Weapons in Exact Sequence")]
    public static NewControl.WeaponState[] weaponStates = new NewControl.WeaponState[5]
    {
        NewControl.WeaponState.two_handed_kamas,
        NewControl.WeaponState.Sword,
        NewControl.WeaponState.star,
        NewControl.WeaponState.two_handed_swords,
        NewControl.WeaponState.Bow
    };

    /// <summary>
    /// XP cost per index, in the same order as weaponStates; index 0 costs nothing and Start marks
    /// it unlocked.
    /// </summary>
    [HideInInspector]
    [TooltipAttribute("Change Weapons in Exact Sequence")]
    private int[] XpPoints = new int[5]
    {
        0,
        800,
        3000,
        6000,
        9500
    };

    /// <summary>
    /// Damage as a percent of the bar's full width; only indices below weaponCount are read, so the
    /// last two entries go unused at the default of 5.
    /// </summary>
    private int[] damage = new int[7]
    {
        10,
        25,
        35,
        50,
        60,
        60,
        80
    };

    public static float[] WeaponPowerValues = new float[5]
    {
        5f,
        4f,
        2f,
        2f,
        1f
    };

    [TooltipAttribute("Change WeaponNames in Exact Sequence")]
    [HideInInspector]
    public GameObject[] allWeapons;

    public TextMesh xptext;

    public TextMesh text_total_xp;

    public DialogButton RightButton;

    public DialogButton LeftButton;

    public DialogButton BackButton;

    public static float SelectedWeaponPower = 1f;

    public int currentWeaponIndex;

    public DialogButton XPButton;

    public DialogButton NextButton;

    public Transform EquippedLabel;

    public Transform DamageBar;

    public Sprite[] sprites;

    public SpriteRenderer levelNoSprite;

    public AudioClip clickSound;

    /// <summary>
    /// One percent of the damage bar's starting x scale, set in Start and multiplied by a damage
    /// value in Toggle.
    /// </summary>
    private float percentage;

    public static int UNLOCK_WEAPON_COUNT = 1;

    public static string GA_SceneName = "Weapon Selection";

    public GameObject NotEnoughDialog;

    public DialogButton BuyMoreXpButton;

    public DialogButton DismissButton;

    public DialogButton FullUpgradeButton;

    /// <summary>
    /// Upper bound for the left and right clamp; it must not exceed the lengths of sprites,
    /// allWeapons, XpPoints or weaponStates.
    /// </summary>
    public int weaponCount = 5;

    public int levelDummyNumber;

    private void OnEnable()
    {
        // A missing key reads as 0, so a new player sees 0.
        text_total_xp.text = PlayerPrefs.GetInt("total_xp") + string.Empty;
        // Paired with the unsubscribe in OnDisable so purchase callbacks reach this screen only
        // while it is enabled.
        InAppConsoli.InappSuccess += OnSuccessfullMarketPurchase;
    }

    private void OnDisable()
    {
        InAppConsoli.InappSuccess -= OnSuccessfullMarketPurchase;
    }

    private void Start()
    {
        currentWeaponIndex = 0;
        // The first weapon is always unlocked, whatever was saved before.
        PlayerPrefs.SetInt(weaponStates[0].ToString(), 1);
        UNLOCK_WEAPON_COUNT = 1;
        // Preselects the weapon the chosen level requires; if no state matches, the index stays 0.
        for (int i = 0; i < weaponStates.Length; i++)
        {
            if (weaponStates[i] == LevelSelectionScript.requiredWeaponState)
            {
                currentWeaponIndex = i;
                break;
            }
        }

        NotEnoughDialog.SetActive(false);
        RightButton.TouchDown_Click_Event += RightButtonClickEvent;
        LeftButton.TouchDown_Click_Event += LeftButtonClickEvent;
        BackButton.TouchDown_Click_Event += BackButtonClickEvent;
        NextButton.TouchDown_Click_Event += NextButtonClickEvent;
        BuyMoreXpButton.TouchDown_Click_Event += BuyMoreXpButtonClickListener;
        DismissButton.TouchDown_Click_Event += DismissButtonClickListener;
        XPButton.TouchDown_Click_Event += XPButtonClickEventListener;
        // Example: a starting x scale of 2 gives 0.02, so a damage of 50 scales the bar to 1.0.
        percentage = DamageBar.transform.localScale.x / 100f;
        Toggle();
        // If the full upgrade was bought earlier, the button is hidden; otherwise it listens for
        // taps and its first child pulses in alpha.
        if (PlayerPrefs.GetInt(GameConstants.string_Tag_For_InApp_Full_Weapon_Upgrade, 0) == 1)
        {
            FullUpgradeButton.gameObject.SetActive(false);
        }
        else
        {
            FullUpgradeButton.TouchDown_Click_Event += FullUpgradeButtonClickListener;
            iTween.FadeTo(FullUpgradeButton.transform.GetChild(0).gameObject,
                iTween.Hash("alpha", 0, "time", 0.4f, "looptype", iTween.LoopType.pingPong));
        }
    }

    public void FullUpgradeButtonClickListener(GameObject sender)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Full_Weapon_Upgrade);
    }

    public void PurchaseSuccessfullEvent(string pid)
    {
        OnSuccessfullMarketPurchase(pid);
    }

    public void RestoreSuccessfullEvent(string pid)
    {
        PurchaseSuccessfullEvent(pid);
    }

    /// <summary>
    /// Only the full-upgrade product id has an effect: it sets all five weapon flags, records the
    /// purchase, saves, and redraws the current weapon.
    /// </summary>
    public void OnSuccessfullMarketPurchase(string pid)
    {
        if (pid == GameConstants.string_Tag_For_InApp_Full_Weapon_Upgrade)
        {
            for (int i = 0; i < 5; i++)
            {
                PlayerPrefs.SetInt(weaponStates[i].ToString(), 1);
            }

            PlayerPrefs.SetInt(GameConstants.string_Tag_For_InApp_Full_Weapon_Upgrade, 1);
            FullUpgradeButton.gameObject.SetActive(false);
            PlayerPrefs.Save();
            Debug.Log("* ******** WeaponUpgradeScene:  FullWeaponUpgrade() and RemoveAds() Unlocked: " + pid);
            Toggle();
        }
    }

    public void BuyMoreXpButtonClickListener(GameObject sender)
    {
        StoreScene.CallbackLevelName = "weaponselect";
        SceneManager.LoadScene("StoreScene");
    }

    public void DismissButtonClickListener(GameObject sender)
    {
        NotEnoughDialog.SetActive(false);
    }

    public void RightButtonClickEvent(GameObject sender)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        currentWeaponIndex++;
        // The clamp keeps the last weapon selected when Right is pressed on it, but the click
        // sound still plays and Toggle still redraws.
        currentWeaponIndex = Mathf.Clamp(currentWeaponIndex, 0, weaponCount - 1);
        Toggle();
    }

    public void LeftButtonClickEvent(GameObject sender)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        currentWeaponIndex--;
        currentWeaponIndex = Mathf.Clamp(currentWeaponIndex, 0, weaponCount - 1);
        Toggle();
    }

    public void NextButtonClickEvent(GameObject sender)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        // Loading is not immediate, so the ad check below still runs before the scene changes.
        SceneManager.LoadScene("RegionSelection");
        if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
        {
            // The interstitial is shown unless the remove-ads flag equals 1.
            ConsoliAds.Instance.ShowInterstitial(0);
        }
    }

    private void Toggle()
    {
        levelNoSprite.sprite = sprites[currentWeaponIndex];
        ShowHideButtons();
        xptext.text = XpPoints[currentWeaponIndex] + string.Empty;
        // Hiding every weapon before activating the current one leaves exactly one visible.
        for (int i = 0; i < allWeapons.Length; i++)
        {
            allWeapons[i].SetActive(false);
        }

        allWeapons[currentWeaponIndex].SetActive(true);
        // The bar animates linearly to its new width over half a second.
        iTween.ScaleTo(DamageBar.gameObject,
            iTween.Hash("x", damage[currentWeaponIndex] * percentage, "time", 0.5, "easetype",
                iTween.EaseType.linear));
    }

    private void ShowHideButtons()
    {
        text_total_xp.text = PlayerPrefs.GetInt("total_xp") + string.Empty;
        // The flag key is the enum name, for example "Sword"; any value other than 1, including a
        // missing key, counts as locked.
        var isUnlocked = PlayerPrefs.GetInt(weaponStates[currentWeaponIndex].ToString(), 0) == 1;
        EquippedLabel.gameObject.SetActive(isUnlocked);
        XPButton.gameObject.SetActive(!isUnlocked);
    }

    public void BackButtonClickEvent(GameObject sender)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        SceneManager.LoadScene("NinjaUpgradeScene");
    }

    public void XPButtonClickEventListener(GameObject sender)
    {
        Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        // If the player has too little XP, only the dialog opens and nothing is spent. Otherwise
        // the cost is deducted: a total of 1000 minus Sword's 800 leaves 200. The flag is then set
        // and saved before the UI is refreshed.
        if (XpPoints[currentWeaponIndex] > PlayerPrefs.GetInt("total_xp"))
        {
            NotEnoughDialog.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("total_xp",
                PlayerPrefs.GetInt("total_xp") - XpPoints[currentWeaponIndex]);
            PlayerPrefs.SetInt(weaponStates[currentWeaponIndex].ToString(), 1);
            PlayerPrefs.Save();
            ShowHideButtons();
            EquippedLabel.gameObject.SetActive(true);
        }
    }
}
