/*
 * Runs the hunt scenes end to end and then pins single rules one at a time. Each fact writes
 * PlayerPrefs with "pref" commands, loads a scene through Host, then taps, moves and waits through
 * Run. It reads the outcome back from scene objects, PlayerPrefs and static fields. Scenes pick
 * their setup from prefs read at load, so prefs are written before Host.Load. Static flags and
 * counters survive a scene load, which is why the constructor and some facts set them by hand. The
 * later facts cover level targets, Game Over counting, timers, screen scaling and a hand-built
 * objectives scene.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 20 to 23 (the older ape hunt: GamePlay, Game Over, the intro scenes) through the
/// builders and the host's commands, then the rules they rest on.</summary>
public class ApeHuntTests : HostTest
{
    /// <summary>
    /// xUnit builds a new instance for every fact, so these resets run before each one; without
    /// them static values left by the previous fact would change what the next one sees.
    /// </summary>
    public ApeHuntTests()
    {
        ENinjaScript.pausCheck = false;
        SoldierScript.pressed = false;
        WeaponUpgradeScript.SelectedWeaponPower = 1f;
        GameConstants.gamePlayCount = 1;
    }

    static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
    /// <summary>
    /// The ape's health bar is drawn by scaling an object, so its x scale reads as the fraction of
    /// health left, 1 when full.
    /// </summary>
    static float HealthLeft() { return Find("Ape").GetComponent<GorrilaCollisionScript>().PlayerHealth.transform.localScale.x; }

    /// <summary>
    /// Level must be saved before the load because GamePlay chooses its targets from it when the
    /// scene starts; tapping Play then closes the objectives dialog and starts the hunt.
    /// </summary>
    void StartHunt(int level)
    {
        Run("pref Level " + level);
        Host.Load("GamePlay");
        Run("tap PlayButton");
    }

    // ---- job 20: the ape hunt level ----

    [Fact]
    public void Job20_TargetsShowPlayStartsKillsCountAndMeetingEveryTargetOpensGameOverWithLevelComplete()
    {
        // The target table gives level 3 one ninja and one ape, so the soldier icon stays hidden;
        // the on-screen controls also stay off until Play is tapped.
        Run("pref Level 3");
        Host.Load("GamePlay");
        Assert.Equal("x1", Text("NinjaTargetCount"));
        Assert.Equal("x1", Text("ApeTargetCount"));
        Assert.False(Active("SoldierTarget"));
        Assert.False(Active("Mobile_ui"));

        Run("tap PlayButton");
        Assert.False(Active("ObjectivesDialog"));
        Assert.True(Active("TutorialDialog"));
        Assert.True(Active("UpgradeHintDialog"));
        // The hint shows the upgrade's XP price; setting total_xp to exactly 1000 below is what
        // lets the purchase go through.
        Assert.Equal("1000", Text("HintXpText"));
        Run("tap NotNowButton");
        Assert.True(Active("Mobile_ui"));
        Run("pref total_xp 1000", "tap UpgradeHintButton", "tap BuyButton");
        Assert.False(Active("UpgradeHintDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("selected_upgrade_level"));
        Assert.True(Active("Mobile_ui"));

        Run("tap PauseButton");
        Assert.True(Active("PauseDialog"));
        Assert.False(Active("Mobile_ui"));
        Run("tap ResumeButton");
        Assert.False(Active("PauseDialog"));
        Assert.True(Active("Mobile_ui"));

        Run("move Player -30 0 28", "call Weapon WeaponCollider SetCollidersActive True", "wait 0.1");
        // total_xp reads 50 right after the gorilla kill, so the purchase took the whole 1000 and
        // the kill added 50.
        Assert.Equal(50, PlayerPrefs.GetInt("total_xp"));
        Assert.True(Find("Gorilla").GetComponent<Way_Points>().isDead);
        Run("wait 5", "move Player -60 0 -2", "wait 0.1");
        Assert.Equal(200, PlayerPrefs.GetInt("scoreValue"));
        Assert.Equal(400, PlayerPrefs.GetInt("total_xp"));
        Assert.Equal("Genin", Text("AchievementLabel"));
        // The target labels are refreshed by the Help tap; both now read as met.
        Run("tap HelpButton");
        Assert.Equal("1/1", Text("NinjaTargetCount"));
        Assert.Equal("1/1", Text("ApeTargetCount"));

        // Completion waits several seconds before switching scene; GameOver then holds
        // LevelComplete, and three ranks are counted as unlocked for level 3.
        Run("wait 8");
        Assert.Equal("Game Over", Scene());
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal(3, PlayerPrefs.GetInt("unlocked_achievements"));
    }

    // ---- job 21: dangers ----

    [Fact]
    public void Job21_SoldierInRangeFiresBurstsThatShortenTheHealthBarUntilTheApeDiesAndGameOverOpens()
    {
        Run("pref selected_upgrade_level 1");
        StartHunt(1);
        // At z 22 the ape is in a soldier's range; at 7.5 s no shot has landed yet, and the hits
        // checked at 8.5 s and 10.5 s each take 0.2 off the bar.
        Run("tap NotNowButton", "move Player 30 0 22", "wait 7.5");
        Assert.Equal(1f, HealthLeft(), 3);
        Run("wait 1");
        Assert.Equal(0.8f, HealthLeft(), 3);
        Run("wait 2");
        Assert.Equal(0.6f, HealthLeft(), 3);
        // Once the bar is empty the scene switches; GameOver is "over", and the crash panel is the
        // one shown for it.
        Run("wait 20");
        Assert.Equal("Game Over", Scene());
        Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
        Assert.True(Active("CrashPanel"));
    }

    [Fact]
    public void TheLifeBarAsksForAHuntedAnimalAtFourFifthsAndRunningOutOpensGameOver()
    {
        StartHunt(1);
        // After 21 s with no kill the blink text asks for the lion, one of level 1's targets; no
        // exception may be logged on the way.
        Run("wait 21");
        Assert.Contains("Kill LION", Text("BlinkText"));
        Assert.DoesNotContain("Exception", Log.ToString());
        // Left alone, the life bar runs out and ends the hunt as a loss.
        Run("wait 80");
        Assert.Equal("Game Over", Scene());
        Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
    }

    // ---- job 22: Game Over ----

    [Fact]
    public void Job22_WinUnlocksNextLevelShowsRankAndRateDialogThenRestartNextAndMenuLoadTheirScenes()
    {
        // With gameCount at 2 this win's load brings the count to three, so the rate dialog shows;
        // show_achivement 1 lets the rank appear.
        Run("pref Level 3", "pref UnlockedLevel 3", "pref GameOver LevelComplete", "pref gameCount 2", "pref total_xp 400", "pref show_achivement 1");
        Host.Load("Game Over");
        Assert.True(Active("LevelCompletePanel"));
        // Winning level 3 while level 3 is the highest unlocked raises UnlockedLevel to 4.
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal("3", Text("LevelText"));
        Assert.True(Active("RateDialog"));
        // The rank and the XP total are filled in over the first two seconds.
        Run("wait 2");
        Assert.Equal("Genin", Text("AchievementText"));
        Assert.Equal("400", Text("XpText"));
        // The purchase is refused because it was never paid, so the remove-ads preference stays 0.
        Run("tap RemoveAdsButton");
        Assert.Contains("refused (unpaid)", Log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));

        // While the rate dialog is open Next does nothing; after Cross closes it, Next loads
        // GamePlay with Level saved as 4.
        Run("tap NextButton");
        Assert.Equal("Game Over", Scene());
        Run("tap CrossButton");
        Assert.False(Active("RateDialog"));
        Run("tap NextButton");
        Assert.Equal("GamePlay", Scene());
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));

        // Traced with the counting shown in the rate fact: the count restarted at 1 when the
        // dialog showed, so this load reaches 2 with no dialog and the next one reaches 3 and
        // shows it again.
        Host.Load("Game Over");
        Run("tap RestartButton");
        Assert.Equal("GamePlay", Scene());
        Host.Load("Game Over");
        Assert.True(Active("RateDialog"));
        // No closes the rate dialog so that Main Menu can be tapped and load level selection.
        Run("tap NoButton", "tap MainMenuButton");
        Assert.Equal("Level Selection", Scene());
    }

    // ---- job 23: the intro scenes ----

    [Fact]
    public void Job23_ViewSceneOpensGamePlayNew2AfterTheTigersClipsAndSkipOpensGamePlay()
    {
        Host.Load("ViewScene");
        // At 6.5 s the tiger is still playing Hiss2; one second later the scene has moved on.
        Run("wait 6.5");
        Assert.Equal("ViewScene", Scene());
        Assert.True(Find("Tiger").GetComponent<Animation>().IsPlaying("Hiss2"));
        Run("wait 1");
        Assert.Equal("GamePlayNew2", Scene());

        Host.Load("Skip_Text");
        Run("tap Skip");
        Assert.Equal("GamePlay", Scene());
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public void NewObjectiveScriptSetsEachLevelsTargetsInPlaceOrder()
    {
        // Soldier, Ninja, Ape, Fox, Lion targets per level 1..10 (0 = not a target); the first listed takes Place1.
        int[][] targets =
        {
            new[] { 2, 0, 0, 0, 0 }, new[] { 2, 0, 0, 0, 1 }, new[] { 0, 1, 1, 0, 0 }, new[] { 0, 2, 0, 1, 0 },
            new[] { 2, 2, 0, 0, 1 }, new[] { 2, 0, 1, 0, 1 }, new[] { 3, 0, 2, 0, 0 }, new[] { 3, 2, 1, 0, 1 },
            new[] { 4, 2, 0, 2, 0 }, new[] { 0, 3, 1, 1, 1 },
        };
        // The icon names follow the table's columns, and each count label is its icon's name plus
        // "Count".
        string[] icons = { "SoldierTarget", "NinjaTarget", "ApeTarget", "FoxTarget", "LionTarget" };
        for (int level = 1; level <= 10; level++)
        {
            Run("pref Level " + level);
            Host.Load("GamePlay");
            for (int i = 0; i < 5; i++)
            {
                int n = targets[level - 1][i];
                // An icon is active exactly when its target is above zero, and its label then
                // reads "x" and the number.
                Assert.Equal(n > 0, Active(icons[i]));
                if (n > 0) Assert.Equal("x" + n, Text(icons[i] + "Count"));
            }
            // FindIndex returns the first column above zero; for level 3, {0,1,1,0,0} gives 1, so
            // the ninja icon must sit at Place1.
            int first = System.Array.FindIndex(targets[level - 1], n => n > 0);
            Assert.Equal(Find("Place1").transform.position, Find(icons[first]).transform.position);
        }
    }

    [Fact]
    public void NewObjectiveScriptCompletesOnlyWhenEveryTargetIsMetAndShowsTheRankOnlyWhenNew()
    {
        // Level 2 needs two soldiers and one lion; the static counters are set directly instead of
        // by kills.
        StartHunt(2);
        NewObjectiveScript.totalSoldierCount = 2;
        // After the Help refresh the soldiers read met but the lion reads 0/1, so the mission is
        // not yet a success.
        Run("tap HelpButton");
        Assert.False(GameConstants.isMissionSuccess);
        Assert.Equal("2/2", Text("SoldierTargetCount"));
        Assert.Equal("0/1", Text("LionTargetCount"));
        NewObjectiveScript.totalLionCount = 1;
        // One frame after the last counter is met the mission succeeds: level 2 adds 100 XP, and
        // because Kenin is newly reached the banner flag is saved as 1.
        Run("wait 0.1");
        Assert.True(GameConstants.isMissionSuccess);
        Assert.Equal(100, PlayerPrefs.GetInt("total_xp"));
        Assert.Equal("Kenin", Text("AchievementLabel"));
        Assert.Equal(1, PlayerPrefs.GetInt("show_achivement"));
        Run("wait 5");
        Assert.Equal("Game Over", Scene());

        // Replaying a level whose rank is already unlocked: the XP again, no banner.
        StartHunt(1);
        // Each set of pressed counts one soldier: after one frame the count is 1 of the 2 needed,
        // so the flag is set again for the second.
        SoldierScript.pressed = true;
        Run("wait 0.1");
        Assert.Equal(1, NewObjectiveScript.totalSoldierCount);
        Assert.False(GameConstants.isMissionSuccess);
        SoldierScript.pressed = true;
        Run("wait 0.1");
        Assert.True(GameConstants.isMissionSuccess);
        // 100 + 50 = 150: a replayed level still pays its XP, but its rank was already reached, so
        // show_achivement is 0 and the label stays empty.
        Assert.Equal(150, PlayerPrefs.GetInt("total_xp"));
        Assert.Equal(0, PlayerPrefs.GetInt("show_achivement"));
        Assert.Equal("", Text("AchievementLabel"));
    }

    [Fact]
    public void GameOverLossesShowTheirPanelHideNextAndOfferTheWeaponAfterTheBestOwned()
    {
        // A crash loss: only the crash panel shows, and the rate dialog stays away even with
        // gameCount at 5, because it follows wins only.
        Run("pref Level 4", "pref GameOver over", "pref gameCount 5");
        Host.Load("Game Over");
        Assert.True(Active("CrashPanel"));
        Assert.False(Active("TimeUpPanel"));
        Assert.False(Active("AlertDialog"));
        Assert.False(Active("RateDialog"));

        // A time-up loss with Sword owned: Next is hidden, Restart moves into Next's place, and
        // the offered weapon's icon is weapon_icon_1.
        Run("pref GameOver TimeUp", "pref Sword 1");
        Host.Load("Game Over");
        Assert.True(Active("TimeUpPanel"));
        Assert.False(Active("CrashPanel"));
        Assert.False(Active("NextButton"));
        Assert.False(Active("LevelComplete"));
        Assert.Equal(Find("PlaceNext").transform.position, Find("RestartButton").transform.position);
        Assert.Equal("weapon_icon_1", Find("WeaponIcon").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("game_over", Find("GameOverManager").GetComponent<AudioSource>().clip.name);
        // Not Now only closes the alert; Got It leads to weapon selection with the star state
        // required and Level left at 4.
        Run("tap AlertNotNowButton");
        Assert.False(Active("AlertDialog"));
        Host.Load("Game Over");
        Run("tap AlertGotItButton");
        Assert.Equal("weaponSelect", Scene());
        Assert.Equal(NewControl.WeaponState.star, LevelSelectionScript.requiredWeaponState);
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void GameOverWinsAtLevelTenHideNextAndReplaysLeaveTheUnlockAlone()
    {
        // RateUs 1 keeps the rate dialog off. A level 10 win raises UnlockedLevel to 11 but hides
        // Next and moves Restart into its place; the rank shown is Head.
        Run("pref Level 10", "pref UnlockedLevel 10", "pref GameOver LevelComplete", "pref RateUs 1");
        Host.Load("Game Over");
        Assert.Equal(11, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.False(Active("NextButton"));
        Assert.Equal(Find("PlaceNext").transform.position, Find("RestartButton").transform.position);
        Assert.Equal("Head", Find("GameOverManager").GetComponent<GameOverScript>().AchievementText.text);

        // Replaying level 3 with 5 unlocked leaves UnlockedLevel at 5, shows Next, and keeps
        // Restart at its own place.
        Run("pref Level 3", "pref UnlockedLevel 5");
        Host.Load("Game Over");
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.True(Active("NextButton"));
        Assert.Equal(Find("PlaceRestart").transform.position, Find("RestartButton").transform.position);

        // Level 0 has no rank: the rest of the screen still sets up and the XP counts up.
        Run("pref Level 0", "pref UnlockedLevel 0", "pref total_xp 5000");
        // Level 0 is still counted as won, so UnlockedLevel goes from 0 to 1, and the XP counter
        // starts at 1 as usual.
        Host.Load("Game Over");
        Assert.DoesNotContain("Exception", Log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal("1", Text("XpText"));
    }

    [Fact]
    public void GameOverCountsTheXpUpByAGrowingStepEachFrame()
    {
        // The next checks assume 0.02 s frames.
        Run("pref total_xp 5000", "pref GameOver over");
        Host.Load("Game Over");
        Assert.Equal("1", Text("XpText"));
        // The counts fit a step that grows by one each frame: 1, then +2 and +3 give 6 after two
        // frames.
        Run("wait 0.04");
        Assert.Equal("6", Text("XpText"));
        Run("wait 1.92");
        // After 98 frames the total is 1+2+…+99 = 4950; the next step of 100 would pass 5000, and
        // the text stops at the saved total.
        Assert.Equal("4950", Text("XpText"));
        Run("wait 0.02");
        Assert.Equal("5000", Text("XpText"));
    }

    [Fact]
    public void RateDialogComesAfterAWinOnceThePlayCountReachesThreeUntilYesSavesRateUs()
    {
        // With no gameCount saved, this first win leaves it at 2, which is below three, so no
        // dialog shows.
        Run("pref GameOver LevelComplete", "pref Level 2");
        Host.Load("Game Over");
        Assert.False(Active("RateDialog"));
        Assert.Equal(2, PlayerPrefs.GetInt("gameCount"));
        // A loss shows no dialog. The win after it shows the dialog and restarts the count at 1;
        // the next win reaches 2 without it, and the one after that reaches 3 and shows it.
        Run("pref GameOver over");
        Host.Load("Game Over");
        Assert.False(Active("RateDialog"));
        Run("pref GameOver LevelComplete");
        Host.Load("Game Over");
        Assert.True(Active("RateDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("gameCount"));
        Host.Load("Game Over");
        Assert.False(Active("RateDialog"));
        Host.Load("Game Over");
        Assert.True(Active("RateDialog"));
        // Yes saves RateUs as 1 and calls the rating link, which is logged; after that two more
        // wins show nothing.
        Run("tap YesButton");
        Assert.False(Active("RateDialog"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.Contains("AGameUtils: rateUsLink()", Log.ToString());
        Host.Load("Game Over");
        Host.Load("Game Over");
        Assert.False(Active("RateDialog"));
    }

    [Fact]
    public void SoldierFiresTwoShotsThenBurstsOfEightToFourteenAndStopsWhenTheApeLeavesOrIsBehind()
    {
        StartHunt(1);
        Run("tap NotNowButton", "move Player 30 0 22", "wait 0.1");
        // The first shots land before 10.6 s; by then the soldier has drawn a burst size between 8
        // and 14.
        SoldierAI soldier = Find("Soldier1").GetComponent<SoldierAI>();
        Assert.True(Active("PlayerHealth"));
        Run("wait 10.5");
        Assert.Equal(0.8f, HealthLeft(), 3);
        Assert.InRange(soldier.bulletsFirePerMagazine, 8f, 14f);
        // At z 0 the ape is out of range: the health bar is hidden and no damage lands. At z 35
        // the ape is behind the soldier and is not hit either.
        Run("move Player 30 0 0", "wait 10");
        Assert.Equal(0.8f, HealthLeft(), 3);
        Assert.False(Active("PlayerHealth"));
        Run("move Player 30 0 35", "wait 10");
        Assert.Equal(0.8f, HealthLeft(), 3);
    }

    [Fact]
    public void AnArrowKillsTheAnimalItTouchesOnceWhileTheFollowCameraTracksItForFiveSeconds()
    {
        StartHunt(1);
        // The arrow set onto the fox hits it: the arrow is hidden, the fox is dead with its
        // collider off so it cannot be hit twice, and 50 XP is added.
        Run("move Arrow -30 1 60", "wait 0.1");
        Assert.False(Active("Arrow"));
        Assert.True(Find("Fox").GetComponent<Way_Points>().isDead);
        Assert.False(Find("Fox").GetComponent<BoxCollider>().enabled);
        Assert.Equal(50, PlayerPrefs.GetInt("total_xp"));
        // During the follow the camera rig looks at the fox and the player's Gorrila control is
        // switched off.
        SmoothFollowCSharpDeer follow = Find("CameraRig").GetComponent<SmoothFollowCSharpDeer>();
        Assert.True(follow.enabled);
        Assert.Equal("Fox", follow.LookTarget.name);
        Assert.False(Find("Player").GetComponent<Gorrila>().enabled);
        // Another trigger (the weapon brushing the tiger) within the five seconds.
        Run("call Weapon WeaponCollider SetCollidersActive True", "move Player 90 0 -61", "wait 5");
        Assert.False(follow.enabled);
        Assert.True(Find("Ape").GetComponent<HeroCamera>().enabled);
        Assert.True(Find("Player").GetComponent<Gorrila>().enabled);
    }

    [Fact]
    public void HunterKillsTheNearbyApeAfterFourSecondsUnlessTheTigerStruckHim()
    {
        StartHunt(1);
        // With the tiger placed near the hunter, it strikes him first: his check field is 1 and
        // the ape is still under control after 5 s.
        Run("tap NotNowButton", "move Player 60 0 -25", "move Tiger 60 0 -30", "wait 5");
        Assert.True(Find("Player").GetComponent<Gorrila>().enabled);
        Assert.Equal(1, Find("Hunter").GetComponent<HunterScript>().Hunter_Collision_Chek);

        StartHunt(1);
        // Without the tiger, the ape's collider is still on at 3.9 s and off by 4.1 s, and Game
        // Over follows.
        Run("tap NotNowButton", "move Player 60 0 -25", "wait 3.9");
        Assert.True(Find("Ape").GetComponent<BoxCollider>().enabled);
        Run("wait 0.2");
        Assert.False(Find("Ape").GetComponent<BoxCollider>().enabled);
        Run("wait 5");
        Assert.Equal("Game Over", Scene());
        Assert.Equal("over", PlayerPrefs.GetString("GameOver"));

        // Stepping out of his reach stops his count; back in range the four seconds start again.
        StartHunt(1);
        // 2 s in range, 1 s out at z -42, then back: the kill lands 3.9 to 4.1 s after the return
        // rather than 2 s after it, so the count restarted.
        Run("move Player 60 0 -25", "wait 2", "move Player 60 0 -42", "wait 1", "move Player 60 0 -25", "wait 3.9");
        Assert.True(Find("Ape").GetComponent<BoxCollider>().enabled);
        Run("wait 0.2");
        Assert.False(Find("Ape").GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void TheSniperShootsOnlyWhenTheApeStaysTwoSecondsInHisRange()
    {
        StartHunt(1);
        // One second in range at z -3, then out at z -20, brings no shot. Staying 2.1 s in range
        // disables the ape's control, and Game Over comes 2 s later.
        Run("move Player 90 0 -3", "wait 1", "move Player 90 0 -20", "wait 5");
        Assert.Equal("GamePlay", Scene());
        Assert.True(Find("Player").GetComponent<Gorrila>().enabled);
        Run("move Player 90 0 -3", "wait 2.1");
        Assert.False(Find("Player").GetComponent<Gorrila>().enabled);
        Run("wait 2");
        Assert.Equal("Game Over", Scene());
        Assert.Equal("over", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void AnEnemyNinjaAttacksWhenANinjaIsWithinTwoUnitsOfTheApe()
    {
        StartHunt(1);
        // The ninja at z 4 and the ape at z 2.4 are 1.6 apart, inside two units; the attack shows
        // as a sound played on the ninja.
        Run("move EnemyNinja2 -60 0 4", "move Player -60 0 2.4", "wait 0.5");
        Assert.NotEmpty(Find("EnemyNinja2").GetComponent<AudioSource>().played);
    }

    [Fact]
    public void NearbyAnimalsWakeALionLeapsInsteadAndTheSwimClipStartsOnceInWater()
    {
        StartHunt(1);
        // Near z -5 the lion leaves its waypoints and plays its leap.
        Run("move Player -30 0 -5", "wait 0.1");
        Assert.False(Find("LION").GetComponent<Way_Points>().enabled);
        Assert.True(Find("LION").GetComponent<Animation>().IsPlaying("jumpAttack"));
        // With the lion dead, the fox near the ape wakes.
        Run("move Arrow -30 1 0", "wait 5.1", "move Player -30 0 52", "wait 0.1");
        Assert.True(Find("Fox").GetComponent<Way_Points>().enabled);

        // A 6×6 box tagged water under the ape's next spot: after 0.5 s in it the swim clip's time
        // is about 0.5, so the clip started once and was not restarted each frame.
        Scenes.With<BoxCollider>(Scenes.Obj("Pond", null, 10, -0.5f, -20, "water"), b => b.size = new Vector3(6, 1, 6));
        Run("move Player 10 0 -20", "wait 0.5");
        Assert.Equal(0.5f, Find("Ape").GetComponent<Animation>()["M_Swimming"].time, 1);
    }

    [Fact]
    public void GameConstantsKeepsSavedAmmoAndTheTutorialIndexWhichPlayStepsOn()
    {
        // Pending arrows start at 5 and additions accumulate: 5+30=35, and shurikens 5+50=55.
        Assert.Equal(5, GameConstants.GetPendingArrows());
        GameConstants.AddToPendingArrows(30);
        GameConstants.AddToPendingShurrikens(50);
        Assert.Equal(35, GameConstants.GetPendingArrows());
        Assert.Equal(55, GameConstants.GetPendingShurrikens());

        // TUTORIAL_INDEX is static, so it is set to 0 here and again at the end so other facts see
        // 0.
        GameConstants.TUTORIAL_INDEX = 0;
        StartHunt(3);
        // At level 3 the index steps from 0 to 1 between 5.3 s and 5.5 s of play.
        Run("wait 5.3");
        Assert.Equal(0, GameConstants.GetTutorialIndex());
        Run("wait 0.2");
        Assert.Equal(1, GameConstants.GetTutorialIndex());
        Assert.Equal(1, GameConstants.isTutorialEnabled());
        // Once disabled, the index reads -1 even after being set to 4, and isTutorialEnabled
        // returns 0.
        GameConstants.DisableTutorial();
        GameConstants.SetTutorialIndex(4);
        Assert.Equal(-1, GameConstants.GetTutorialIndex());
        Assert.Equal(0, GameConstants.isTutorialEnabled());
        GameConstants.TUTORIAL_INDEX = 0;
    }

    [Fact]
    public void TimersCountElapsedTimeWithoutPausesAndTickFromTheLastTick()
    {
        Timer timer = Scenes.With<Timer>(Scenes.Obj("Timer"));
        UnscaledTimer unscaled = Scenes.With<UnscaledTimer>(Scenes.Obj("UnscaledTimer"));
        Assert.Equal(-1, timer.GetElapsedTime());
        timer.StartTimer(); unscaled.StartTimer();
        Engine.Run(1f);
        timer.pause(); unscaled.pause();
        Engine.Run(1f);
        timer.resume(); unscaled.resume();
        // 1 s running plus 0.5 s after resume gives 1.5; the paused second is not counted.
        Engine.Run(0.5f);
        Assert.Equal(1.5f, timer.GetElapsedSeconds(), 2);
        Assert.Equal(1.5f, unscaled.GetElapsedSeconds(), 2);
        // With time scale 0 Timer stays at 1.5, while UnscaledTimer adds the second to reach 2.5.
        Time.timeScale = 0f;
        Engine.Run(1f);
        Assert.Equal(1.5f, timer.GetElapsedSeconds(), 2);
        Assert.Equal(2.5f, unscaled.GetElapsedSeconds(), 2);
        Time.timeScale = 1f;

        // Ticks every 0.03 s checked each 0.02 s frame: a tick comes every second frame.
        timer.Stop(); timer.SetTimeDuration(0.03f); timer.StartTimer();
        // Counted from the last tick: at 0.02 s no tick, at 0.04 s a tick, then 0.06 s is only
        // 0.02 past it and 0.08 s ticks, so 50 frames give 25.
        for (int i = 0; i < 50; i++) { Engine.Step(); timer.Toggle(); }
        Assert.Equal(25, timer.GetToggleCount());
    }

    [Fact]
    public void UtilsScaleTheReferenceScreenToTheScreen()
    {
        // The figures fit a 960×640 reference drawn on a 1024×600 screen: 480×1024/960 = 512 and
        // 320×600/640 = 300.
        Assert.Equal(512f, Utils.getX(480), 3);
        Assert.Equal(300f, Utils.getY(320), 3);
        // Here x is scaled by 1024/960 and divided by 600/640, giving about 1.138; Ninja.Utils
        // gives the same value.
        Assert.Equal(1024f * 640 / 960 / 600, Utils.getVector3(Vector3.right).x, 4);
        Assert.Equal(Utils.getVector3(Vector3.right).x, Ninja.Utils.getVector3(Vector3.right).x, 4);
        Transform t = Scenes.Obj("Sprite", null, 3).transform;
        // makeMultiresObject applies that factor to the local position: 3 becomes about 3.413.
        Utils.makeMultiresObject(t);
        Assert.Equal(3 * 1024f * 640 / 960 / 600, t.localPosition.x, 4);
        // Here the reference is 800×480: 1024×480/800/600 = 1.024.
        Assert.Equal(1024f * 480 / 800 / 600, Utils.getMultiObjPosX(1), 4);
    }

    [Fact]
    public void ObjectivesCountsEachHitOnceAndCompletesWhenEveryGoalIsMet()
    {
        // This builds a minimal goat-hunt scene by hand: a HUD camera, controls, GamePlay with a
        // stick and a score, and Objectives wired to two icons, two places, two buttons, a timer
        // and dialogs.
        Scenes.HudCamera();
        Scenes.With<mobileInputBridge>(Scenes.Obj("Mobile_ui"));
        GameObject g = Scenes.Obj("GoatHunt");
        Scenes.With<GamePlay>(g, p => { p.joyStick = Scenes.With<JoyStick>(Scenes.Obj("Stick")).gameObject; p.scoreObject = Scenes.With<ScoreScript>(Scenes.Obj("Score")).gameObject; });
        Objectives o = Scenes.With<Objectives>(g, x =>
        {
            x.GorilaObjective = Scenes.Label("Gorilla", Scenes.Obj("GorillaIcon").transform).transform.parent.gameObject;
            x.zebraObjective = Scenes.Label("Zebra", Scenes.Obj("ZebraIcon").transform).transform.parent.gameObject;
            x.place1 = Scenes.Obj("P1", null, 1); x.place2 = Scenes.Obj("P2", null, 2);
            x.playButton = Scenes.TapButton("Play", null, Scenes.HudOrigin.x - 2, 0).gameObject;
            x.helpButton = Scenes.TapButton("Help", null, Scenes.HudOrigin.x + 2, 0).gameObject;
            x.gameTimer = Scenes.Obj("Time"); x.objectivesDialouge = Scenes.Obj("Dialog"); x.pause_Dialog = Scenes.Obj("Pause");
            x.pause_Dialog.SetActive(false);
        });
        // Each hit object is a Head child under a body tagged gorila or zebra.
        GameObject gorilla = Scenes.Obj("Head", Scenes.Obj("GorillaBody", tag: "gorila").transform);
        GameObject zebra = Scenes.Obj("Head", Scenes.Obj("ZebraBody", tag: "zebra").transform);
        Run("pref Level 2");
        // One step lets Objectives read Level 2 and label one gorilla as the goal.
        Engine.Step();
        Assert.Equal("x1", Text("Gorilla"));
        // The same head is passed twice, yet the label after the Help refresh reads 1/1, so it is
        // counted once.
        o.goatCollidedWithObjectType(gorilla);
        o.goatCollidedWithObjectType(gorilla);
        Run("tap Help");
        Assert.Equal("Untagged", gorilla.tag);
        Assert.Equal("1/1", Text("Gorilla"));
        Assert.Equal("0/1", Text("Zebra"));
        Assert.NotEqual("LevelComplete", PlayerPrefs.GetString("GameOver"));
        // The zebra hit meets the last goal; one step later GameOver holds LevelComplete and the
        // Game Over scene is loaded.
        o.goatCollidedWithObjectType(zebra);
        Engine.Step();
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("Game Over", Scene());
    }
}
