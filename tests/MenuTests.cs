/*
 * Drives the menu screens through the host's tap, click, drag and wait commands, then reads the
 * results back from saved values, active objects, label texts, sprites, the active scene and the
 * host's log. Each test starts from the fresh engine and empty saved values that HostTest sets up.
 * Load runs pref lines before the scene loads, so any value a screen reads on opening must be
 * passed there. Purchases stay refused unless CompletePurchaseForTest completes them, and both
 * refusals and ad calls are checked as text in the log.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu screens' jobs (JOBS.md 1 to 8), driven through the host, then the rules they rest on.</summary>
public class MenuTests : HostTest
{
    /// <summary>
    /// The base constructor has already reset the engine and saved values. The date variable
    /// belongs to the whole process, so it is cleared here as well, or a date set by one test would
    /// reach the next.
    /// </summary>
    public MenuTests()
    {
        Environment.SetEnvironmentVariable("DAILY_REWARD_TEST_DATE", null);
    }

    /// <summary>
    /// Reads a TextMesh's text if the object has one, otherwise its UI Text. A name that is not
    /// found makes the call throw, so a missing label fails the test rather than comparing against
    /// null.
    /// </summary>
    static string Text(string name)
    {
        GameObject g = Find(name);
        return g.GetComponent<TextMesh>() != null ? g.GetComponent<TextMesh>().text : g.GetComponent<Text>().text;
    }
    /// <summary>
    /// For a UI Image the override sprite wins when it is set, because that is what is drawn.
    /// Without an Image, the SpriteRenderer's sprite is read.
    /// </summary>
    static string Sprite(string name)
    {
        GameObject g = Find(name);
        Image i = g.GetComponent<Image>();
        return i != null ? (i.overrideSprite ?? i.sprite).name : g.GetComponent<SpriteRenderer>().sprite.name;
    }
    /// <summary>
    /// The assertion makes an unknown scene fail here, not at a later lookup that would mislead.
    /// </summary>
    void Load(string scene, params string[] prefs)
    {
        Run(prefs);
        Assert.True(Host.Load(scene));
    }

    // ---- the jobs ----

    [Fact]
    public void Job1_NinjaUpgradeBrowsesUnlocksWithXpEquipsAndMovesOn()
    {
        // Starting with 3000 XP, one step right shows the second level, priced 1000. Buying it
        // leaves 3000 - 1000 = 2000, sets upgrade_level1 and selects index 1, and the screen shows
        // the new total.
        Load("NinjaUpgradeScene", "pref total_xp 3000");
        Run("tap RightButton");
        Assert.Equal("1000", Text("XpPrice"));
        Assert.Equal("UpgradeLevel2", Sprite("LevelNo"));
        Run("tap XPButton");
        Assert.Equal(2000, Pref("total_xp"));
        Assert.Equal(1, Pref("upgrade_level1"));
        Assert.Equal(1, Pref("selected_upgrade_level"));
        Assert.True(Active("Equipped"));
        Assert.Equal("2000", Text("TotalXp"));

        // Browsing back and equipping selects index 0 without spending anything.
        Run("tap LeftButton", "tap EquipButton");
        Assert.Equal(0, Pref("selected_upgrade_level"));
        Run("tap FullUpgradeButton");
        // The full upgrade goes to billing; with no payment, all that happens is a refusal line
        // naming the product.
        Assert.Contains("purchase of " + GameConstants.string_Tag_For_InApp_Full_Ninja_Upgrade + " refused (unpaid)", Log.ToString());
        Run("tap NextButton");
        Assert.Equal("weaponSelect", Scene());
    }

    [Fact]
    public void Job2_WeaponSelectionUnlocksWithXpAndNextOpensMissionsWithAnInterstitial()
    {
        // The kamas are owned and equipped from the start. The sword costs 800, so 1000 - 800 =
        // 200 is left once the sword is owned, and the buy button gives way to Equipped.
        Load("weaponSelect", "pref total_xp 1000");
        Assert.True(Active("Kamas") && Active("Equipped"));
        Run("tap RightButton");
        Assert.True(Active("Sword") && !Active("Kamas"));
        Assert.Equal("800", Text("XpPrice"));
        Run("tap XPButton");
        Assert.Equal(200, Pref("total_xp"));
        Assert.Equal(1, Pref("Sword"));
        Assert.True(Active("Equipped") && !Active("XPButton"));

        Run("tap FullUpgradeButton");
        Assert.Contains("purchase of " + GameConstants.string_Tag_For_InApp_Full_Weapon_Upgrade + " refused (unpaid)", Log.ToString());
        Run("tap NextButton");
        Assert.Equal("RegionSelection", Scene());
        // Moving on to the missions also asks the ad layer for interstitial slot 0, and the test
        // reads that from the log.
        Assert.Contains("ConsoliAds: ShowInterstitial(0)", Log.ToString());
    }

    [Fact]
    public void Job3_MissionSelectionShowsTheSavedMissionSelectsALevelAndSlidesToTheNextRegion()
    {
        // The mission text and the objective follow the saved Level 2. Region1 starts centred at x
        // 1000, checked to one decimal place.
        Load("RegionSelection", "pref total_xp 700", "pref mission1unlocked_levels 3", "pref Level 2");
        Assert.Equal("700", Text("TotalXp"));
        Assert.Equal("Mission 2 / 5", Text("MissionText"));
        Assert.Equal("Kill\nSteerSpike", Text("MainObjective"));
        Assert.True(Active("Target2"));
        Assert.Equal(1000, Find("Region1").transform.position.x, 1);

        // Level 3 can be chosen because mission1unlocked_levels is 3. Choosing it saves Level 3
        // and swaps the target shown.
        Run("tap Region1Level3");
        Assert.Equal(3, Pref("Level"));
        Assert.Equal("Mission 3 / 5", Text("MissionText"));
        Assert.Equal("Kill\nCount Cladius", Text("MainObjective"));
        Assert.True(Active("Target3") && !Active("Target2"));

        // The first drag centres the middle region and the second slides one region on, so Region2
        // ends at x 1000. It shows as locked because unlocked_region was never saved.
        Run("drag Region1 -800", "wait 1", "drag Region1 -800", "wait 1");
        Assert.Equal(1000, Find("Region2").transform.position.x, 1);
        Assert.True(Active("LockedPanel") && !Active("UnlockedPanel"));

        Run("tap StartButton");
        Assert.Equal("GamePlayNew2", Scene());
    }

    [Fact]
    public void Job4_StoreShowsXpAsksBillingAndACompletedPurchaseGrantsItThenBackReturns()
    {
        // Buying fails without a payment and the 700 stays. Completing the purchase adds 1000, so
        // 700 + 1000 = 1700, and the store label updates at once.
        Load("RegionSelection", "pref total_xp 700");
        Run("tap StoreButton");
        Assert.Equal("StoreScene", Scene());
        Assert.Equal("700", Text("XpText"));
        Run("click BuyXp1000");
        Assert.Contains("purchase of com.ape.revenge.xp_pack_one refused (unpaid)", Log.ToString());
        Assert.Equal(700, Pref("total_xp"));

        InAppConsoli.CompletePurchaseForTest("com.ape.revenge.xp_pack_one");
        Assert.Equal(1700, Pref("total_xp"));
        Assert.Equal("1700", Text("XpText"));
        Run("click StoreBackButton");
        Assert.Equal("RegionSelection", Scene());
    }

    [Fact]
    public void Job5_DailyRewardClaimsTheClaimableDayOnly()
    {
        // The date variable must be set before the menu loads. Clicking a day that is still
        // waiting leaves the dialog open and grants nothing; only the claimable first day pays 100
        // and records the claim.
        Environment.SetEnvironmentVariable("DAILY_REWARD_TEST_DATE", "3");
        Load("Mainmenu2");
        Assert.Equal("Day1Claim", Sprite("Day1"));
        Assert.Equal("Day2Waiting", Sprite("Day2"));
        Run("click Day2");
        Assert.True(Active("DailyReward"));
        Assert.Equal(0, Pref("total_xp"));

        Run("click Day1");
        Assert.False(Active("DailyReward"));
        Assert.Equal(100, Pref("total_xp"));
        Assert.Equal(1, Pref("reward_daycount"));
        Assert.Equal(3, Pref("reward_day"));
        Assert.Equal(4, Pref("reward_month"));
    }

    [Fact]
    public void Job6_RanksShowUnlockedAndLockedColoursAndBackOpensTheMainMenu()
    {
        // With 3 ranks unlocked, rank 3 is drawn as selected and rank 4 as locked. The colours are
        // compared exactly.
        Load("RankManager", "pref unlocked_achievements 3");
        var unlocked = new Color(1f, 0.8f, 0.2f);
        var locked = new Color(0.4f, 0.4f, 0.4f);
        Assert.Equal("RankSelected", Sprite("Rank3"));
        Assert.Equal(unlocked, Find("Rank3Title").GetComponent<Renderer>().material.color);
        Assert.Equal(unlocked, Find("Rank3Description").GetComponent<Renderer>().material.color);
        Assert.Equal("RankLocked", Sprite("Rank4"));
        Assert.Equal(locked, Find("Rank4Title").GetComponent<Renderer>().material.color);
        Assert.Equal("Ninja begins practicing the art", Text("Rank2Description"));
        Assert.StartsWith("Head of all commanders", Text("Rank10Description"));

        Run("tap BackButton");
        Assert.Equal("Mainmenu2", Scene());
    }

    [Fact]
    public void Job7_RateSavesRateUsAndOpensTheLinkWhileLaterOnlyHides()
    {
        Load("Mainmenu2");
        // Later only hides the dialog and writes no RateUs key. Loading again brings the dialog
        // back for the second button, which saves 1 and asks for the rate link.
        Run("click btnLater");
        Assert.False(Active("RateUsDialog"));
        Assert.False(PlayerPrefs.HasKey("RateUs"));

        Load("Mainmenu2");
        Run("click btnRateUs");
        Assert.False(Active("RateUsDialog"));
        Assert.Equal(1, Pref("RateUs"));
        Assert.Contains("ConsoliAds: RateUsURL()", Log.ToString());
    }

    [Fact]
    public void Job8_NativeAdsConfigureAndShowSlotZero()
    {
        // The native ad is configured and shown as the main menu opens.
        Load("Mainmenu2");
        string log = Log.ToString();
        Assert.Contains("ConsoliAds: ConfigureAdmobNativeAd(0, Billboard1, Billboard2)", log);
        Assert.Contains("ConsoliAds: ConfigureFacebookNativeAd(0)", log);
        Assert.Contains("ConsoliAds: ShowNativeAd(0)", log);
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public void TooLittleXpTakesNothingAndOpensTheDialogWhoseButtonsDismissOrOpenTheStore()
    {
        // 900 is under the 1000 price, so nothing is spent or unlocked and the dialog opens. The
        // callback stays Mainmenu2 when the store is entered from the ninja upgrade screen.
        Load("NinjaUpgradeScene", "pref total_xp 900");
        Run("tap RightButton", "tap XPButton");
        Assert.True(Active("NotEnoughDialog"));
        Assert.Equal(900, Pref("total_xp"));
        Assert.Equal(0, Pref("upgrade_level1"));
        Run("tap DismissButton");
        Assert.False(Active("NotEnoughDialog"));
        Run("tap XPButton", "tap BuyMoreXpButton");
        Assert.Equal("StoreScene", Scene());
        Assert.Equal("Mainmenu2", StoreScene.CallbackLevelName);

        // Two steps right reach the stars. Entering the store from this screen makes Back return
        // to weaponSelect.
        Load("weaponSelect");
        Run("tap RightButton", "tap RightButton", "tap XPButton");
        Assert.True(Active("NotEnoughDialog"));
        Assert.Equal(900, Pref("total_xp"));
        Assert.Equal(0, Pref("star"));
        Run("tap BuyMoreXpButton");
        Assert.Equal("StoreScene", Scene());
        Run("click StoreBackButton");
        Assert.Equal("weaponSelect", Scene());
    }

    [Fact]
    public void BrowsingIsClampedToTheFirstAndLastLevels()
    {
        // Left on the first level stays on level 1. Seven steps right stop at level 6, priced
        // 12000.
        Load("NinjaUpgradeScene");
        Run("tap LeftButton");
        Assert.Equal("UpgradeLevel1", Sprite("LevelNo"));
        for (int i = 0; i < 7; i++) Run("tap RightButton");
        Assert.Equal("UpgradeLevel6", Sprite("LevelNo"));
        Assert.Equal("12000", Text("XpPrice"));

        // Left on the kamas stays there, and six steps right end on the bow, priced 9500.
        Load("weaponSelect");
        Run("tap LeftButton");
        Assert.True(Active("Kamas"));
        for (int i = 0; i < 6; i++) Run("tap RightButton");
        Assert.True(Active("Bow"));
        Assert.Equal("9500", Text("XpPrice"));
    }

    [Fact]
    public void LockedLevelsIgnoreTapsAndRegionsSlideWithinTheirBounds()
    {
        // Region1Level2 is locked because mission1unlocked_levels was never saved. The tap changes
        // neither Level 1 nor the mission text.
        Load("RegionSelection", "pref unlocked_region 2");
        Assert.Equal("PinLocked", Sprite("Regions/Region1/Region1Level2/Pin"));
        Run("tap Region1Level2");
        Assert.Equal(1, Pref("Level"));
        Assert.Equal("Mission 1 / 5", Text("MissionText"));

        // The first drag picks the region in the middle; later ones slide, one region a drag.
        Run("drag Region1 600", "wait 0.5", "drag Region1 600", "wait 0.5");
        // After two drags of +600, Region1 is still centred, since the first drag only picks the
        // middle region.
        Assert.Equal(1000, Find("Region1").transform.position.x, 1);
        // One drag of -800 moves Region2 to the centre, and it shows as unlocked because
        // unlocked_region is 2. Four more drags reach Region5, which is locked.
        Run("drag Region1 -800", "wait 0.5");
        Assert.Equal(1000, Find("Region2").transform.position.x, 1);
        Assert.True(Active("UnlockedPanel") && !Active("LockedPanel"));
        for (int i = 0; i < 4; i++) Run("drag Region2 -800", "wait 0.5");
        Assert.Equal(1000, Find("Region5").transform.position.x, 1);
        Assert.True(Active("LockedPanel"));
    }

    [Fact]
    public void UnpaidPurchasesGrantNothing()
    {
        // 3 refusals on the upgrade screen, 1 on the weapon screen and 5 in the store make 9.
        // Splitting the log on the phrase gives one more piece than it has matches.
        Load("NinjaUpgradeScene");
        Run("tap FullUpgradeButton", "tap Offer1Button", "tap Offer2Button");
        Load("weaponSelect");
        Run("tap FullUpgradeButton");
        Load("StoreScene");
        Run("click BuyRemoveAds", "click BuyFullNinjaUpgrade", "click BuyOffer1", "click BuyOffer2", "click BuyXp20000");
        Assert.Equal(9, Log.ToString().Split("refused (unpaid)").Length - 1);
        // Nor can the player answer for billing, or write a purchase's record.
        Run("call StoreCanvas StoreScene OnSuccessfullMarketPurchase " + GameConstants.string_Tag_For_InApp_Offer1,
            "pref " + GameConstants.remove_Ads_Preference_Tag + " 1");
        // Only what the screens save on opening: the first ninja level and the first weapon.
        Assert.Equal(new[] { "two_handed_kamas", "upgrade_level0" }, PlayerPrefs.All().Select(p => p.Key));
    }

    [Fact]
    public void CompletedPurchasesGrantTheirProducts()
    {
        // Offer1 grants upgrade level 2 and the stars and selects level 2. The full ninja upgrade
        // then grants level 5 and selects it.
        Load("NinjaUpgradeScene");
        InAppConsoli.CompletePurchaseForTest(GameConstants.string_Tag_For_InApp_Offer1);
        Assert.Equal(1, Pref("upgrade_level2"));
        Assert.Equal(1, Pref("star"));
        Assert.Equal(2, Pref("selected_upgrade_level"));
        InAppConsoli.CompletePurchaseForTest(GameConstants.string_Tag_For_InApp_Full_Ninja_Upgrade);
        Assert.Equal(1, Pref("upgrade_level5"));
        Assert.Equal(5, Pref("selected_upgrade_level"));

        Load("weaponSelect");
        // The full weapon upgrade grants the bow and removes its own button.
        InAppConsoli.CompletePurchaseForTest(GameConstants.string_Tag_For_InApp_Full_Weapon_Upgrade);
        Assert.Equal(1, Pref("Bow"));
        Assert.False(Active("FullUpgradeButton"));

        // Clearing the saved values means the grants below are read against empty values.
        PlayerPrefs.DeleteAll();
        Load("StoreScene");
        InAppConsoli.CompletePurchaseForTest(GameConstants.string_Tag_For_InApp_Offer2);
        // A zero in any of the three saved values makes the product 0, so a single check covers
        // all three grants.
        Assert.Equal(1, Pref("upgrade_level3") * Pref("Bow") * Pref("two_handed_swords"));
        // Pack three adds 5000 to 0 without removing ads. Pack four adds 10000 more, making 15000,
        // and sets the remove-ads flag.
        InAppConsoli.CompletePurchaseForTest("com.ape.revenge.xp_pack_three");
        Assert.Equal(5000, Pref("total_xp"));
        Assert.Equal(0, Pref(GameConstants.remove_Ads_Preference_Tag));
        InAppConsoli.CompletePurchaseForTest("com.ape.revenge.xp_pack_four");
        Assert.Equal(15000, Pref("total_xp"));
        Assert.Equal(1, Pref(GameConstants.remove_Ads_Preference_Tag));
    }

    [Fact]
    public void StoreBackReturnsToTheCallerOrHidesInsideGameplay()
    {
        // The callback is still Mainmenu2 from the HostTest setup, so Back loads the main menu.
        Load("StoreScene");
        Run("click StoreBackButton");
        Assert.Equal("Mainmenu2", Scene());

        Load("StoreScene");
        // Set after loading, a gameplay callback makes Back keep the scene and only hide the store
        // canvas.
        StoreScene.CallbackLevelName = "GamePlayNew2";
        Run("click StoreBackButton");
        Assert.Equal("StoreScene", Scene());
        Assert.False(Active("StoreCanvas"));
    }

    [Fact]
    public void DailyRewardOpensOnlyOnALaterDayBeforeSevenClaimsAndNeedsItsDateOffline()
    {
        // With no date variable set, the dialog stays closed.
        Load("Mainmenu2");
        Assert.False(Active("DailyReward"));

        Environment.SetEnvironmentVariable("DAILY_REWARD_TEST_DATE", "3");
        // A count of 2 whose last claim has the same day as the test date keeps the dialog closed.
        Load("Mainmenu2", "pref reward_daycount 2", "pref reward_year 2016", "pref reward_month 4", "pref reward_day 3");
        Assert.False(Active("DailyReward"));

        Environment.SetEnvironmentVariable("DAILY_REWARD_TEST_DATE", "4");
        // On the next day, day 2 shows as claimed and day 3 as claimable. Claiming it takes the XP
        // from 0 to 500 and the count to 3.
        Load("Mainmenu2");
        Assert.Equal("Day2Claimed", Sprite("Day2"));
        Assert.Equal("Day3Claim", Sprite("Day3"));
        Assert.Equal("Day4Waiting", Sprite("Day4"));
        Run("click Day3");
        Assert.Equal(500, Pref("total_xp"));
        Assert.Equal(3, Pref("reward_daycount"));
        Assert.Equal(4, Pref("reward_day"));

        Environment.SetEnvironmentVariable("DAILY_REWARD_TEST_DATE", "20");
        // A count of 7 keeps the dialog closed even on a later day.
        Load("Mainmenu2", "pref reward_daycount 7");
        Assert.False(Active("DailyReward"));
    }

    // ---- GAPS.md faults 3, 4 and 5 ----

    [Fact]
    public void Fault3_ACompletedRemoveAdsPurchaseRemovesAdsInTheStorePauseAndGameOverScreens()
    {
        // Three paths to the same saved flag are checked one by one: completion in the store, the
        // pause screen's handler called on an inactive object, and the store event while a
        // game-over screen exists. The saved values are cleared between them, so each write is
        // seen on its own.
        string id = GameConstants.string_Tag_For_InApp_Remove_Ads_Preference;
        Load("StoreScene");
        InAppConsoli.CompletePurchaseForTest(id);
        Assert.Equal(1, Pref(GameConstants.remove_Ads_Preference_Tag));

        PlayerPrefs.DeleteAll();
        GameObject pause = Scenes.Obj("PauseScreen");
        pause.SetActive(false);
        pause.AddComponent<pauseScreenNew>().PurchaseSuccessfullEvent(id);
        Assert.Equal(1, Pref(GameConstants.remove_Ads_Preference_Tag));

        PlayerPrefs.DeleteAll();
        Scenes.Obj("GameOver").AddComponent<GameOverScript>();
        Soomla.Store.StoreEvents.CompleteMarketPurchaseForTest(id);
        Assert.Equal(1, Pref(GameConstants.remove_Ads_Preference_Tag));
    }

    [Fact]
    public void Fault4_TheFacebookAdIsNotShownOnceAdsAreRemoved()
    {
        // With the flag saved before loading, the log must hold no native-ad configuration for
        // that network.
        PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
        Load("Mainmenu2");
        Assert.DoesNotContain("ConfigureFacebookNativeAd", Log.ToString());
    }

    [Fact]
    public void Fault5_DisableAdsMarksAdsAsRemovedAsTheSavedPurchaseReadsBack()
    {
        // DisableAds sets the flag, and reading back the purchased items afterwards keeps it true.
        GameConstants.isAdsRemovePurchased = false;
        GameConstants.DisableAds();
        Assert.True(GameConstants.isAdsRemovePurchased);
        GameConstants.InitializePurchasedItems();
        Assert.True(GameConstants.isAdsRemovePurchased);
    }
}
