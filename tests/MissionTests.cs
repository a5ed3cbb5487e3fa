/*
 * Drives whole ninja-mission scenarios through the host's text commands and then checks scene
 * objects, player prefs, time scale and the log. The commands are prefs seeded before the mission
 * starts, waits, clicks and direct method calls. Each test begins with Mission, whose arguments
 * seed prefs, and then steps time with wait so that timers and delayed windows can be checked at
 * exact moments. Kill and the Text and Sprite readers keep the assertions short. Order matters
 * inside a test, because later steps read prefs that earlier ones wrote, such as Level after a
 * completion or RateUs after a click.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 9 and 14 to 18 (the ninja mission, GamePlayNew2) through the builder and the host's
/// commands, then the rules they rest on.</summary>
public class MissionTests : HostTest
{
    static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    /// <summary>
    /// Prefers the override sprite when one is set, so a sprite swapped at run time is the one
    /// compared.
    /// </summary>
    static string Sprite(string name) { Image i = Find(name).GetComponent<Image>(); return (i.overrideSprite ?? i.sprite).name; }

    /// <summary>
    /// Sends each named enemy a 500-point hit through its DoneEnemyAI, in the order given, which
    /// the tests treat as a kill.
    /// </summary>
    void Kill(params string[] enemies)
    {
        foreach (string e in enemies) Run("call " + e + " DoneEnemyAI getHit 500");
    }

    // ---- job 9: mission start ----

    [Fact]
    public void Job09_OnlyTheLevelsEnemiesShowTheCountRisesTheStartCameraPlaysTheTimerRunsAndTheNinjaFollowsHisUpgrade()
    {
        // gameCount 4 is expected to become 5 once the mission starts, and with upgrade level 1
        // selected the ninja should have 120 health and the level-1 body texture.
        Mission("pref Level 2", "pref gameCount 4", "pref selected_upgrade_level 1");
        Assert.True(Active("Boss_L2") && Active("Guard_L2_1") && Active("Guard_L2_2"));
        // Enemy and guard groups of other levels stay inactive.
        Assert.False(Active("Enemies_L1") || Active("Guards_L1") || Active("Enemies_L3") || Active("Guards_L5"));
        Assert.Equal(5, Pref("gameCount"));
        Assert.True(Find("LevelStartCamera").GetComponent<Camera>().enabled);
        Assert.False(Find("PlayerCamera").GetComponent<Camera>().enabled);
        // Level 2's clock reads 4:29 at the start and 4:26 three seconds later, when the start
        // camera has handed over to the player camera.
        Assert.Equal("4:29", Text("LevelTime"));
        Assert.Equal(120f, Find("Ninja").GetComponent<DonePlayerHealth>().health);
        Assert.Equal("ninja_texture_1", Find("ninja_body").GetComponent<SkinnedMeshRenderer>().sharedMaterial.mainTexture.name);
        Assert.False(Active("TutorialHandler"));

        Run("wait 3");
        Assert.False(Find("LevelStartCamera").GetComponent<Camera>().enabled);
        Assert.True(Find("PlayerCamera").GetComponent<Camera>().enabled);
        Assert.Equal("4:26", Text("LevelTime"));
    }

    // ---- job 14: mission complete ----

    [Fact]
    public void Job14_KillingEveryEnemyUnlocksTheNextLevelAddsXpAndOnAnEvenLevelShowsRankBannerDialogThenTheCompleteWindow()
    {
        Mission("pref Level 2");
        // Killing all three of level 2's targets finishes the mission, and the flash text after
        // the last kill reads +50.
        Kill("Boss_L2", "Guard_L2_1", "Guard_L2_2");
        Assert.Equal("+50", Find("FlashText").GetComponent<TextMesh>().text);
        Run("wait 0.1");
        // One frame later Level and the unlocked count have both moved to 3, and total_xp has
        // reached 800.
        Assert.Equal(3, Pref("Level"));
        Assert.Equal(3, Pref("mission1unlocked_levels"));
        Assert.Equal(100 + 50 + 50 + 600, Pref("total_xp"));
        // Level 2 is even, so the rank banner appears, and its rank image reads rank_2 after three
        // more seconds.
        Assert.True(Active("achievementBar"));
        Run("wait 3");
        Assert.Equal("rank_2", Sprite("rank"));

        // At 5.2 seconds after the kills the banner is gone and the achievement dialog shows the
        // reward image, with the pause window still hidden.
        Run("wait 2.1");
        Assert.False(Active("achievementBar"));
        Assert.Equal("rank_reward_2", Sprite("imgTxtVal"));
        Assert.False(Active("pauseScreen"));
        // Claiming pays 500 XP (800 to 1300), stores rawarded_1 as true and closes the dialog.
        Run("click btnClaim");
        Assert.Equal(1300, Pref("total_xp"));
        Assert.Equal("true", PlayerPrefs.GetString("rawarded_1"));
        Assert.False(Active("AchievementDlg"));
        // The complete window opens 1.6 seconds after the claim with level 2's stats: two guards,
        // one major target and 1300 XP.
        Run("wait 1.6");
        Assert.Equal("title_completed", Sprite("windowTitle"));
        Assert.Equal("STEERSPIKE", Text("enemyName"));
        Assert.Equal("2", Text("guardsKilledValue"));
        Assert.Equal("1", Text("majorTargetsKilledValue"));
        Assert.Equal("1300", Text("xpEarnedValue"));
        Assert.True(Active("btnNext") && !Active("btnResume"));
    }

    // ---- job 15: level timer (GAPS fault 1: the time-up opens the failed window) ----

    [Fact]
    public void Job15_TheTimerCountsDownAndAtZeroSavesTimeUpAndOpensTheFailedWindow()
    {
        // Level 1's clock starts at 3:19, which is 199 seconds.
        Mission("pref Level 1", "pref TUTORIALINDEX 5");
        Assert.Equal("3:19", Text("LevelTime"));
        // After 199 seconds the label reads 0 but nothing has failed yet, and one more second
        // triggers time-up, so failure comes on the tick after zero.
        Run("wait 199");
        Assert.Equal("0", Text("LevelTime"));
        Assert.False(Active("pauseScreen"));
        Run("wait 1");
        // Time-up is saved under GameOver and sets isGameOver, and the failed window then offers
        // Restart but neither Next nor Resume.
        Assert.Equal("TimeUp", PlayerPrefs.GetString("GameOver"));
        Assert.True(GameConstants.isGameOver);
        Assert.Equal("title_failed", Sprite("windowTitle"));
        Assert.True(Active("btnRestart") && !Active("btnNext") && !Active("btnResume"));
        Assert.False(Active("timeLapsed"));

        // Restart reloads the level with a full timer, so two seconds later the clock reads 3:17.
        Run("click btnRestart", "wait 2");
        Assert.Equal("3:17", Text("LevelTime"));
    }

    // ---- job 16: pause, complete and failed window ----

    [Fact]
    public void Job16_PauseStopsTheTimerAndShowsStatsItsButtonsResumeRestartOpenTheStoreAskBillingAndLeave()
    {
        Mission("pref Level 2", "pref total_xp 300");
        // Four seconds in, pausing freezes the clock at 4:25, and the window shows that value as
        // time lapsed along with the level-2 pause quote and the 300 XP balance.
        Run("wait 4", "click btnPause", "wait 0.1");
        Assert.True(GameConstants.isGamePaused);
        Assert.Equal("title_paused", Sprite("windowTitle"));
        Assert.Equal("quote_paused_2", Sprite("quoteText"));
        Assert.Equal("300", Text("xpValTotal"));
        Assert.Equal("4:25", Text("timeLapsedValue"));
        Assert.False(Active("MiniMap") || Active("btnNext") || Active("enemyPictureCross"));
        // Three more seconds while paused leave the clock unchanged.
        Run("wait 3");
        Assert.Equal("4:25", Text("LevelTime"));

        // Resume restarts the countdown from 4:25, giving 4:23 after two seconds, and brings the
        // minimap back.
        Run("click btnResume", "wait 2");
        Assert.False(Active("pauseScreen"));
        Assert.True(Active("MiniMap"));
        Assert.Equal("4:23", Text("LevelTime"));

        // The XP plus button opens the store, which shows the same 300 XP.
        Run("click btnPause", "wait 0.1", "click btnXpPlus");
        Assert.True(Active("StoreScene"));
        Assert.Equal("300", Text("XpText"));
        // The store is closed by its back button first, and Remove Ads then goes to billing, which
        // the log shows refused as unpaid.
        Run("click StoreBackButton", "click btnRemoveAds");
        Assert.False(Active("StoreScene"));
        Assert.Contains("purchase of " + GameConstants.string_Tag_For_InApp_Remove_Ads_Preference + " refused (unpaid)", Log.ToString());

        // Restart from pause reloads GamePlayNew2, logs an interstitial request and keeps Level at
        // 2.
        Run("click btnRestart", "wait 0.1");
        Assert.Equal("GamePlayNew2", Scene());
        Assert.False(Active("pauseScreen"));
        Assert.Contains("ShowInterstitial(1)", Log.ToString());
        Assert.Equal(2, Pref("Level"));

        // A quick pause and resume in the reloaded scene must leave time at scale 1 and log no
        // exception.
        Run("click btnPause", "click btnResume");
        Assert.False(Active("pauseScreen"));
        Assert.Equal(1f, Time.timeScale);
        Assert.DoesNotContain("Exception", Log.ToString());
        Run("click btnPause", "click btnMenu");
        Assert.Equal("RegionSelection", Scene());
    }

    [Fact]
    public void Job16_TheFailedWindowShowsTheRateDialogWhenDueAndTheNextWeaponAlertWhoseGetItOpensWeaponSelection()
    {
        // gameCount 2 makes the rate dialog due, and showing it takes the count down to 1. With
        // Sword unlocked, the alert points at weapon index 2 with icon alert_icon_3.
        Mission("pref Level 2", "pref gameCount 2", "pref Sword 1");
        Run("call GameController NinjaGamePlayManager continueToFailedScreen", "wait 0.1");
        Assert.Equal("title_failed", Sprite("windowTitle"));
        Assert.True(Active("rateUsDlg"));
        Assert.Equal(1, Pref("gameCount"));
        Assert.Equal("alert_icon_3", Sprite("imgDlgIcn"));
        Assert.Equal(2, Find("alertDlg").GetComponent<alert_dialog>().nextWeaponIndex);

        // Rating stores RateUs as 1, and Not Now closes the alert.
        Run("click btnRateUs", "click btnAlertNotNow");
        Assert.Equal(1, Pref("RateUs"));
        Assert.False(Active("rateUsDlg") || Active("alertDlg"));

        // After a restart the failed window returns without the rate dialog, now that RateUs is
        // set.
        Run("click btnRestart", "wait 0.1", "call GameController NinjaGamePlayManager continueToFailedScreen", "wait 0.1");
        Assert.False(Active("rateUsDlg"));
        // Get It makes weapon selection require the star and loads weaponSelect.
        Run("click btnGetIt", "wait 0.1");
        Assert.Equal(NewControl.WeaponState.star, LevelSelectionScript.requiredWeaponState);
        Assert.Equal("weaponSelect", Scene());
    }

    // ---- job 17: ammo ----

    [Fact]
    public void Job17_WithBowOrStarsThePanelSellsAmmoForXpElseTheBuyDialogWhoseOffersAskBillingAndStoreOpensTheInGameStore()
    {
        // The ammo panel stays hidden until a ranged weapon is chosen, and switching to the bow
        // shows Arrows at 5.
        Mission("pref Level 2", "pref total_xp 250");
        Assert.False(Active("ammo_panel"));
        Run("call Ninja NewControl switchWeapon Bow");
        Assert.Equal("Arrows", Text("amo_name"));
        Assert.Equal("5", Text("amo_val_text"));
        // One arrow purchase costs 200 XP and adds 10, so ammo goes from 5 to 15 and XP from 250
        // to 50.
        Run("click btn_amo_arrow");
        Assert.Equal("15", Text("amo_val_text"));
        Assert.Equal(50, Pref("total_xp"));

        // With only 50 XP left, the second click opens the arrows buy dialog instead, which hides
        // the shuriken offers and pauses time.
        Run("click btn_amo_arrow");
        Assert.Equal("msg_arrows", Sprite("dlg_msg"));
        Assert.False(Active("btn_shuriken_offer1"));
        Assert.Equal(0f, Time.timeScale);
        // The unpaid offer is refused and changes nothing, while a completed 30-arrow purchase
        // adds 30 to the 15 pending, giving 45.
        Run("click btn_arrows_offer2");
        Assert.Contains("purchase of " + GameConstants.string_Tag_For_InApp_Buy_60_Arrows + " refused (unpaid)", Log.ToString());
        Assert.Equal(15, GameConstants.GetPendingArrows());
        InAppConsoli.CompletePurchaseForTest(GameConstants.string_Tag_For_InApp_Buy_30_Arrows);
        Assert.Equal(45, GameConstants.GetPendingArrows());
        Run("click btn_dismiss");
        Assert.False(Active("BuyArrowsDialog"));
        Assert.Equal(1f, Time.timeScale);

        // With stars the dialog shows the shuriken message, and a 100-shuriken purchase brings the
        // pending count to 105, so 5 were pending before.
        Run("call Ninja NewControl switchWeapon star", "click btn_amo_shuriken");
        Assert.Equal("msg_shurikens", Sprite("dlg_msg"));
        InAppConsoli.CompletePurchaseForTest(GameConstants.string_Tag_For_InApp_Buy_100_Shurikens);
        Assert.Equal(105, GameConstants.GetPendingShurrikens());
        // The dialog's store button hides the HUD, the minimap, the mobile controls and the
        // dialog, and going back restores them, shows 105 and leaves time running.
        Run("click btn_store");
        Assert.True(Active("StoreScene"));
        Assert.False(Active("GUI_2d") || Active("MiniMap") || Active("Mobile_ui") || Active("BuyArrowsDialog"));
        Run("click StoreBackButton", "wait 0.1");
        Assert.True(Active("GUI_2d") && Active("MiniMap") && Active("Mobile_ui"));
        Assert.Equal("105", Text("amo_val_text"));
        Assert.Equal(1f, Time.timeScale);
    }

    // ---- job 18: upgrade hint ----

    [Fact]
    public void Job18_TheHintShowsPriceAndXpUpgradeUnlocksWithEnoughXpElseTheNoMoreXpDialogOpensTheStore()
    {
        // At level 3 with 1500 XP, the hint shows a 1000 XP price, the 1500 balance and the
        // ninja_upgrade_2 image.
        Mission("pref Level 3", "pref total_xp 1500");
        Assert.Equal("1000", Text("textBtnXpText"));
        Assert.Equal("1500", Text("totalXP"));
        Assert.Equal("ninja_upgrade_2", Sprite("ninjaImg"));
        // Upgrading pays 1000 (1500 to 500), unlocks and selects upgrade level 1 with its texture
        // and 120 health, closes both dialogs and keeps time at scale 1.
        Run("click btnUpgrade");
        Assert.Equal(500, Pref("total_xp"));
        Assert.Equal(1, Pref("upgrade_level1"));
        Assert.Equal(1, Pref("selected_upgrade_level"));
        Assert.Equal("ninja_texture_1", Find("ninja_body").GetComponent<SkinnedMeshRenderer>().sharedMaterial.mainTexture.name);
        Assert.Equal(120f, Find("Ninja").GetComponent<DonePlayerHealth>().health);
        Assert.False(Active("upgradeHintDlgNew") || Active("NoMoreXPDlgNew"));
        Assert.Equal(1f, Time.timeScale);

        // After a restart at level 5 with 900 XP the price shows 2500, and the upgrade click takes
        // nothing and pauses time, which Dismiss undoes.
        Run("pref total_xp 900", "pref Level 5", "click btnPause", "wait 0.1", "click btnRestart", "wait 0.1");
        Assert.Equal("2500", Text("textBtnXpText"));
        Run("click btnUpgrade");
        Assert.Equal(900, Pref("total_xp"));
        Assert.Equal(0f, Time.timeScale);
        Run("click btnDismiss");
        Assert.Equal(1f, Time.timeScale);
        // Buy XP in the no-more-XP dialog opens the store and closes that dialog, and Not Now then
        // closes the hint.
        Run("click btnUpgrade", "click btnbuyXp");
        Assert.True(Active("StoreScene"));
        Assert.False(Active("NoMoreXPDlgNew"));
        Run("click btnNotNow");
        Assert.False(Active("upgradeHintDlgNew"));
    }

    // ---- the rules ----

    [Fact]
    public void CompletionWaitsForEveryEnemyAndGuardAndOnAnOddLevelOpensTheCompleteWindowAfterOneAndAHalfSeconds()
    {
        // Level stays at 1 while one guard is alive. The third kill moves it to 2 and brings
        // total_xp to 700.
        Mission("pref Level 1", "pref TUTORIALINDEX 5");
        Kill("Boss_L1", "Guard_L1_2");
        Run("wait 0.1");
        Assert.Equal(1, Pref("Level"));
        Kill("Guard_L1_1");
        Run("wait 0.1");
        Assert.Equal(2, Pref("Level"));
        Assert.Equal(100 + 50 + 50 + 500, Pref("total_xp"));
        // On odd level 1 no banner shows, and the complete window is open with that level's target
        // name by the three-second mark.
        Assert.False(Active("achievementBar") || Active("pauseScreen"));
        Run("wait 3");
        Assert.Equal("title_completed", Sprite("windowTitle"));
        Assert.Equal("JUAN CAPONE", Text("enemyName"));
    }

    [Fact]
    public void NoCompletionWhileTheNinjaIsDead()
    {
        Mission("pref Level 1", "pref TUTORIALINDEX 5");
        // With health forced to 0, the same three kills leave Level at 1 and open no window within
        // two seconds.
        Run("call Ninja DonePlayerHealth health 0");
        Kill("Boss_L1", "Guard_L1_1", "Guard_L1_2");
        Run("wait 2");
        Assert.Equal(1, Pref("Level"));
        Assert.False(Active("pauseScreen"));
    }

    [Fact]
    public void AnAlreadyRewardedRankSkipsBannerAndDialogAndPaysNothingMore()
    {
        // With rawarded_2 already true, even level 4 shows no banner or dialog, the complete
        // window opens directly and total_xp stops at 1000.
        Mission("pref Level 4", "pref rawarded_2 true");
        Kill("Boss_L4", "Guard_L4_1", "Guard_L4_2");
        Run("wait 0.1");
        Assert.False(Active("achievementBar"));
        Run("wait 3");
        Assert.False(Active("AchievementDlg"));
        Assert.Equal("title_completed", Sprite("windowTitle"));
        Assert.Equal(100 + 50 + 50 + 800, Pref("total_xp"));
    }

    [Fact]
    public void RestartFromTheCompleteWindowReplaysTheFinishedLevelAndFromPauseKeepsTheLevel()
    {
        // Restarting from pause keeps Level at 3.
        Mission("pref Level 3", "pref upgrade_level1 1");
        Run("click btnPause", "wait 0.1", "click btnRestart", "wait 0.1");
        Assert.Equal(3, Pref("Level"));
        // Completing level 3 stores Level 4, yet Restart from the complete window replays level 3
        // with its boss active again.
        Kill("Boss_L3", "Guard_L3_1", "Guard_L3_2");
        Run("wait 3.1");
        Assert.Equal(4, Pref("Level"));
        Assert.Equal("quote_completed_3", Sprite("quoteText"));
        Run("click btnRestart", "wait 0.1");
        Assert.Equal(3, Pref("Level"));
        Assert.True(Active("Boss_L3"));
    }

    [Fact]
    public void TheLastLevelDoesNotAdvanceSoItsCompleteWindowShowsItAndRestartReplaysIt()
    {
        // Level 5 does not advance, so its complete window shows level 5's target, picture and
        // quote, and Restart stays on 5.
        Mission("pref Level 5", "pref upgrade_level2 1");
        Kill("Boss_L5", "Guard_L5_1", "Guard_L5_2");
        Run("wait 3.1");
        Assert.Equal("CARLOS FALCONE", Text("enemyName"));
        Assert.Equal("enemy_bw_5", Sprite("enemyPicture"));
        Assert.Equal("quote_completed_5", Sprite("quoteText"));
        Run("click btnRestart", "wait 0.1");
        Assert.Equal(5, Pref("Level"));
        Assert.True(Active("Boss_L5"));
    }

    [Fact]
    public void AmmoNeedsMoreXpThanItsPrice()
    {
        // The price must be exceeded, not just met: 200 XP does not buy arrows but 201 does,
        // leaving 1. Shurikens likewise need 101 XP against a price of 100.
        Mission("pref Level 2", "pref total_xp 200");
        Run("call Ninja NewControl switchWeapon Bow", "click btn_amo_arrow");
        Assert.True(Active("BuyArrowsDialog"));
        Assert.Equal(200, Pref("total_xp"));
        Run("click btn_dismiss", "pref total_xp 201", "click btn_amo_arrow");
        Assert.Equal(1, Pref("total_xp"));
        Assert.Equal(15, GameConstants.GetPendingArrows());

        Run("call Ninja NewControl switchWeapon star", "pref total_xp 100", "click btn_amo_shuriken");
        Assert.True(Active("BuyArrowsDialog"));
        Run("click btn_dismiss", "pref total_xp 101", "click btn_amo_shuriken");
        Assert.Equal(1, Pref("total_xp"));
        Assert.Equal(15, GameConstants.GetPendingShurrikens());
    }

    [Theory]
    [InlineData("pref selected_upgrade_level 2", false)]
    [InlineData("pref upgrade_level2 1", false)]
    [InlineData("pref selected_upgrade_level 1", true)]
    public void TheUpgradeHintShowsOnlyWhenTheLevelsRequiredUpgradeIsNeitherEquippedNorUnlocked(string pref, bool shown)
    {
        // Level 5 needs upgrade 2, so either selecting it or having it unlocked hides the hint,
        // while having only upgrade 1 selected shows it.
        Mission("pref Level 5", pref);
        Assert.Equal(shown, Active("upgradeHintDlgNew"));
    }

    [Fact]
    public void TheFailedWindowShowsNoAlertWhenNoWeaponIsUnlockedOrTheLastIs()
    {
        // With no weapon pref set the failed window opens without an alert, and after Bow is set
        // to 1 and the level restarted it still opens without one.
        Mission("pref Level 2");
        Run("call GameController NinjaGamePlayManager continueToFailedScreen", "wait 0.1");
        Assert.True(Active("pauseScreen"));
        Assert.False(Active("alertDlg"));
        Run("pref Bow 1", "click btnRestart", "wait 0.1", "call GameController NinjaGamePlayManager continueToFailedScreen", "wait 0.1");
        Assert.True(Active("pauseScreen"));
        Assert.False(Active("alertDlg"));
    }
}
