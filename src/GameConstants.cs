/*
 * Holds static game-wide state that keeps its values across scene loads: in-app product
 * identifiers, purchase flags, per-round flags, score, timer values, level and tutorial settings.
 * The product identifiers double as PlayerPrefs keys, where a stored 1 means purchased.
 * InitializePurchasedItems copies those keys into the bool flags, and DisableAds writes one back.
 * The tutorial and pending-item helpers read and write their own PlayerPrefs keys, saving after
 * each write. Reset clears only the per-round flags and the score.
 */
using UnityEngine;

public static class GameConstants
{

	public static string remove_Ads_Preference_Tag = "showAds";

    /// <summary>
    /// Each of these identifiers is also the PlayerPrefs key that records whether that item was
    /// bought.
    /// </summary>
    public static string string_Tag_For_InApp_Remove_Ads_Preference = "com.ape.revenge.removeads";
    public static string string_Tag_For_InApp_Full_Ninja_Upgrade = "com.ape.revenge.upgrade";
    public static string string_Tag_For_InApp_Full_Weapon_Upgrade = "com.ape.revenge.fullweaponupgrade";
    public static string string_Tag_For_InApp_Buy_30_Arrows = "com.ape.revenge.arrow_package_one";
    public static string string_Tag_For_InApp_Buy_60_Arrows = "com.ape.revenge.arrow_package_two";
    public static string string_Tag_For_InApp_Offer1 = "com.ape.revenge.offer1";
    public static string string_Tag_For_InApp_Buy_50_Shurikens = "com.ape.revenge.shuriken_package_one";
    public static string string_Tag_For_InApp_Buy_100_Shurikens = "com.ape.revenge.shuriken_package_two";
    public static string string_Tag_For_InApp_Offer2 = "com.ape.revenge.offer2";
	
    /// <summary>
    /// These starting values hold until InitializePurchasedItems overwrites them from PlayerPrefs.
    /// </summary>
    public static bool isAdsRemovePurchased= true;
    public static bool isNinjaFullUpgradePurchased= false;
    public static bool isWeaponFullUpgradePurchased= false;
	
	public static bool isFirstRun= true;
	public static bool isFirstTime= true;
	
	public static int gamePlayCount= 1;

    public static bool isOffer_1_Purchased = false;
    public static bool isOffer_2_Purchased = false;
	public static bool isGameOver= false;
	public static bool isGamePaused= false;
	public static bool isGameOverAdShown= false;
	public static bool isMissionSuccess= false;

    public static bool isCrashed = false;
    public static bool isLockedFollowCamera = true;

	//Display Config
    public static bool isShowingObjective = false;
	
	//Score System
	public static int score= 0;

	//Timer
	public static int mm= 0;
    public static int ss = 20;
    /// <summary>
    /// mm_default and ss_default start equal to mm and ss, which is a 0:20 timer.
    /// </summary>
    public static int mm_default=0;
    public static int ss_default = 20;
	
	//Cash
	public static int totalCash= 0;
	
	//Level System
	public static GameMode CurrentGameMode= GameMode.CareerMode;
	
	public static int totalLevels= 15;
	public static int levelNo= 0;

    public static bool purchasingWeapon = false;

    /// <summary>
    /// DisableTutorial sets this to -1. After that, SetTutorialIndex leaves it unchanged.
    /// </summary>
    public static int TUTORIAL_INDEX = 0;

    /// <summary>
    /// EnableTutorial sets this to 1 along with the saved preference.
    /// </summary>
    public static int IS_TUTORIAL_ENABLE = 1;

    // PlayerPrefs get values
    public static void InitializePurchasedItems()
    {
        // A missing key reads as 0, so items are treated as not purchased until a 1 is stored.
        isAdsRemovePurchased = PlayerPrefs.GetInt(string_Tag_For_InApp_Remove_Ads_Preference, 0) == 1;
        isWeaponFullUpgradePurchased = PlayerPrefs.GetInt(string_Tag_For_InApp_Full_Weapon_Upgrade,0) == 1;
        isNinjaFullUpgradePurchased = PlayerPrefs.GetInt(string_Tag_For_InApp_Full_Ninja_Upgrade,0) == 1;
        isOffer_1_Purchased = PlayerPrefs.GetInt(string_Tag_For_InApp_Offer1,0) == 1;
        isOffer_2_Purchased = PlayerPrefs.GetInt(string_Tag_For_InApp_Offer2,0) == 1;
    }
    /// <summary>
    /// Returns the saved preference as an int. It defaults to 1, so a fresh install has the
    /// tutorial enabled.
    /// </summary>
    public static int isTutorialEnabled()
    {
        return PlayerPrefs.GetInt("tutorial_enabled", 1);
    }
    public static void EnableTutorial()
    {
        IS_TUTORIAL_ENABLE = 1;
        PlayerPrefs.SetInt("tutorial_enabled", 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Marks the index as -1 so SetTutorialIndex stops advancing it, and saves the preference as 0.
    /// </summary>
    public static void DisableTutorial()
    {
        TUTORIAL_INDEX = -1;
        PlayerPrefs.SetInt("tutorial_enabled", 0);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Writes the raw value without touching TUTORIAL_INDEX or IS_TUTORIAL_ENABLE.
    /// </summary>
    public static void SetTutorialPreference(int prefValue)
    {
        PlayerPrefs.SetInt("tutorial_enabled", prefValue);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The stored count starts from 5 when the key is absent. For example, a first call with 30
    /// stores 35.
    /// </summary>
    public static void AddToPendingArrows(int arrowsToGive)
    {
        PlayerPrefs.SetInt("PENDING_ARROWS", PlayerPrefs.GetInt("PENDING_ARROWS",5) + arrowsToGive);
        PlayerPrefs.Save();
    }
    public static void AddToPendingShurrikens(int shurikenToGive)
    {
        PlayerPrefs.SetInt("PENDING_SHURIKENS", PlayerPrefs.GetInt("PENDING_SHURIKENS", 5) + shurikenToGive);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Returns 5 when nothing has been stored yet, matching the base used when adding.
    /// </summary>
    public static int GetPendingArrows()
    {
        return PlayerPrefs.GetInt("PENDING_ARROWS",5);
    }
    public static int GetPendingShurrikens()
    {
        return PlayerPrefs.GetInt("PENDING_SHURIKENS",5);
    }
    public static void SetTutorialIndex(int index)
    {
        if(TUTORIAL_INDEX >= 0)
        TUTORIAL_INDEX = index;
    }
    public static int GetTutorialIndex()
    {
        return TUTORIAL_INDEX;
    }
    /// <summary>
    /// Returns true only when both keys hold 1. The default-less GetInt reads a missing key as 0.
    /// </summary>
    public static bool isRestoreButtonDisabled()
    {
        return PlayerPrefs.GetInt(string_Tag_For_InApp_Remove_Ads_Preference)==1 && PlayerPrefs.GetInt("unlocked") == 1;
    }
    /// <summary>
    /// Persists the flag first, then updates the in-memory flag.
    /// </summary>
    public static void DisableAds()
    {
        PlayerPrefs.SetInt(GameConstants.string_Tag_For_InApp_Remove_Ads_Preference, 1);
        PlayerPrefs.Save();
        GameConstants.isAdsRemovePurchased = true;
    }
    /// <summary>
    /// Only the Android runtime returns a non-empty name. Every other platform gets an empty
    /// string.
    /// </summary>
    public static string GetPackageName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return "com.kick.ninja.warrior.attack";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return string.Empty;
        }
        else
        {
            return string.Empty;
        }
    }
    /// <summary>
    /// Leaves the timer, cash, level and isGameOverAdShown untouched.
    /// </summary>
    public static void Reset()
    {
        GameConstants.isGameOver = false;
        GameConstants.isCrashed = false;
        GameConstants.isGamePaused = false;
        GameConstants.score = 0;
        GameConstants.isMissionSuccess = false;

    }
    
}
