using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 10 to 13 and 19 (the ninja mission's fights, GamePlayNew2) through the builder and the
/// host's commands, then the rules they rest on. The animator controllers are missing, so `anim` puts a
/// layer in the state the controller would reach; everything else is the scripts' own work.</summary>
public class FightTests : HostTest
{
    static T C<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }
    static float Hp(string enemy) { return C<DoneEnemyAI>(enemy).health; }
    static float NinjaHp { get { return C<DonePlayerHealth>("Ninja").health; } }
    static float Power { get { return C<fill_powerUp>("btnAttackP").power; } }
    /// <summary>The active child of an object (names repeat between the ninja and the guards).</summary>
    static GameObject Of(string obj, string child) { Transform t = Find(obj).transform.Find(child); return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null; }
    static bool Blade(string obj, string blade) { return Of(obj, blade).GetComponent<BoxCollider>().enabled; }
    static bool Shown(string path) { return C<Renderer>(path).enabled; }
    static bool Dead(string enemy) { return C<Animator>(enemy).GetBool("dead"); }
    static float Z(string name) { return Find(name).transform.position.z; }
    static string Hint() { foreach (Transform t in Find("TutorialHandler").transform) if (t.gameObject.activeSelf && t.GetComponent<Button>() == null) return t.name; return null; }

    /// <summary>The ninja steps in front of the boss of level 1, who sees him, comes and stands in reach.</summary>
    void BossComes() { Run("move Ninja 0 0 41", "wait 1.5"); }
    /// <summary>One swing: the attack button, then the attack state the controller would play.</summary>
    void Swing(string state = "Attack1") { Run("hold btnAttack", "anim Ninja 3 " + state + " " + state + " 0.2", "release btnAttack", "wait 0.6"); }

    // ---- job 10: combat ----

    [Fact]
    public void Job10_DrawAttackBlockSwitchWeaponAndShootAStarThatSpendsAmmo()
    {
        Mission("pref TUTORIALINDEX 5");
        Run("hold btnDraw", "release btnDraw", "wait 0.5");
        Assert.True(Shown("Ninja/sword_Hand"));
        Assert.False(Shown("Ninja/sword_Holster"));

        BossComes();
        Run("hold btnAttack");
        Assert.True(C<Animator>("Ninja").GetBool("Attack1"));
        Run("anim Ninja 3 Attack1 Attack1 0.2", "release btnAttack", "wait 0.1");
        Assert.Equal(120 - 14, Hp("Boss_L1"));
        Assert.Equal(0.25f, Power);
        Assert.StartsWith("hit_", Of("Boss_L1", "Blood(Clone)").GetComponent<AudioSource>().played[0].name);
        Run("wait 0.5");

        float hp = NinjaHp;
        Run("hold btnBlock", "anim Boss_L1 1 Attack attack 0.2", "wait 0.3");
        Assert.Equal(hp, NinjaHp);
        Assert.NotNull(Find("Ninja/weaponBlockParticlePlace/WeaponBlockParticle(Clone)"));
        Run("wait 0.3", "release btnBlock", "anim Boss_L1 1 Attack attack 0.2", "wait 0.6");
        Assert.Equal(hp - 10, NinjaHp);

        // Holster, take the stars (their holster shows, and the ammo panel), draw.
        Run("hold btnDraw", "release btnDraw", "wait 1", "call Ninja NewControl switchWeapon star");
        Assert.True(Shown("Ninja/star_Holster"));
        Assert.False(Shown("Ninja/sword_Holster"));
        Assert.Equal("5", C<Text>("amo_val_text").text);
        Run("hold btnDraw", "release btnDraw", "wait 0.5");

        // The camera looks past the ninja's shoulder at the boss: the star flies to what its centre ray meets.
        Run("move Ninja 2 0 41", "move PlayerCamera 0 1 36", "hold btnAttack", "release btnAttack", "wait 0.5");
        Assert.Equal(120 - 14 - 30, Hp("Boss_L1"));
        Assert.Equal("4", C<Text>("amo_val_text").text);
        Assert.Equal(4, PlayerPrefs.GetInt("PENDING_SHURIKENS"));
    }

    // ---- job 11: fatality ----

    [Fact]
    public void Job11_ThePowerButtonNearAnEnemyKillsItWithFatalityTwoInSlowMotionSeenByAnActionCamera()
    {
        Mission("pref TUTORIALINDEX 5");
        Run("hold btnDraw", "release btnDraw");
        BossComes();
        Swing();
        Assert.Equal(0.25f, Power);

        Run("click btnAttackP");
        Assert.True(Dead("Boss_L1"));
        Assert.False(C<DoneEnemyAI>("Boss_L1").enabled);
        Assert.Equal(100, PlayerPrefs.GetInt("total_xp"));
        Assert.Equal(0f, Power);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(Vector3.Distance(Find("Ninja/fatality_02_pos").transform.position, Find("Boss_L1").transform.position) < 0.1f);
        Assert.False(C<Camera>("PlayerCamera").enabled);
        Assert.True(C<SmoothFollowCSharpDeer>("PlayerCamera(Clone)").enabled);

        Run("wait 15.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(C<Camera>("PlayerCamera").enabled);
        Assert.Null(Find("PlayerCamera(Clone)"));
    }

    // ---- job 12: enemy AI ----

    [Fact]
    public void Job12_GuardsPatrolSeeChaseAndStrikePistolsShootEveryTwoSecondsAndAKillPaysXp()
    {
        Mission("pref TUTORIALINDEX 5");
        Run("wait 1");
        Assert.True(Z("Boss_L1") < 45);   // on his way to his first way point

        // Seen in the cone, the guard comes; in reach his blade hits the ninja's hit-taker.
        Run("call Ninja NewControl switchWeapon two_handed_swords", "hold btnDraw", "release btnDraw", "move Ninja -6 0 34", "wait 1.5");
        Assert.True(C<DoneEnemySight>("Guard_L1_1").playerInSight);
        Assert.InRange(Z("Guard_L1_1"), 34f, 36.5f);
        Assert.NotNull(Of("Guard_L1_1", "HealthBar"));
        float hp = NinjaHp;
        Run("anim Guard_L1_1 1 Attack attack 0.2", "wait 0.6");
        Assert.Equal(hp - 10, NinjaHp);

        // The pistol guard, 13 units off, shoots once every two seconds.
        hp = NinjaHp;
        Run("wait 2");
        Assert.Equal(hp - 8, NinjaHp);

        // Two swords (39): two hits, the third is fatality 1, then the guard dies: XP, "+50", counted.
        Swing(); Swing(); Swing();
        Assert.Equal(22, Hp("Guard_L1_1"));
        Run("wait 5.1");
        Assert.True(Dead("Guard_L1_1"));
        Assert.Equal(50, PlayerPrefs.GetInt("total_xp"));
        Assert.Equal("+50", C<TextMesh>("xpScoreCamera/FlashText").text);
        Run("click btnPause", "wait 0.1");
        Assert.Equal("1", C<Text>("guardsKilledValue").text);
    }

    // ---- job 13: the ninja's health and death ----

    [Fact]
    public void Job13_HitsTakeHealthBlockingTakesNoneAndAtZeroTheNinjaDiesAndTheFailedWindowOpens()
    {
        Mission("pref TUTORIALINDEX 5");
        BossComes();
        Run("anim Boss_L1 1 Attack attack 0.2", "wait 0.3");
        Assert.Equal(90, NinjaHp);
        Assert.NotNull(Find("Ninja/HealthBar"));
        Run("hold btnBlock", "wait 4", "release btnBlock");   // the blade's swing and two pistol shots
        Assert.Equal(90, NinjaHp);

        // Blow after blow (and the pistol) until he falls: slow motion and ragdoll, then the failed window.
        for (int i = 0; i < 600 && NinjaHp > 0; i++) Run(i % 30 == 0 ? "anim Boss_L1 1 Attack attack 0.2" : "wait 0.02");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(C<Ragdoll>("Ninja").isActive);
        Assert.Null(Find("Ninja/HealthBar"));
        Run("wait 0.1");
        Assert.Equal("title_failed", C<Image>("windowTitle").sprite.name);
    }

    // ---- job 19: tutorial and camera ----

    [Fact]
    public void Job19_OnLevelOneTheHintsStepOnAndTheCameraButtonTogglesTheCamera()
    {
        Mission();
        Assert.Equal("camHint", Hint());
        Run("click btnCamera");
        Assert.Equal("weaponHint", Hint());
        Assert.Equal("Default", C<TPCamera>("PlayerCamera").currentState.Name);
        Assert.NotNull(Find("CameraTriggers/CameraZone"));
        Assert.Null(Find("Mobile_ui/TouchPad"));
        // In a camera zone the free camera turns toward the zone's view.
        Run("move Ninja 0 0 25", "wait 0.5");
        Assert.InRange(C<TPCamera>("PlayerCamera").mouseX, 5f, 45f);

        Run("click btnWeaponHintOk");
        Assert.Equal("joyStickHint", Hint());
        Assert.Null(Find("Guard_L1_1"));
        Run("move Ninja 0 0 15", "wait 0.1");
        Assert.NotNull(Find("Guard_L1_1"));
        Assert.Null(Find("roundTargetPlace"));
        Assert.Null(Hint());
        Assert.Equal(500, NinjaHp);

        Run("move Ninja -6 0 34", "wait 1.5", "anim Guard_L1_1 1 Attack attack 0.2", "wait 0.6");
        Assert.Equal("blockHint", Hint());

        Run("click btnSkipTutorial");
        Assert.Null(Find("TutorialHandler"));
        Assert.Equal(5, PlayerPrefs.GetInt("TUTORIALINDEX"));

        Run("click btnCamera");
        Assert.Equal("OldFollowCamera", C<TPCamera>("PlayerCamera").currentState.Name);
        Assert.Null(Find("CameraTriggers"));
        Assert.NotNull(Find("Mobile_ui/TouchPad"));
    }

    // ---- the rules ----

    [Fact]
    public void AttackWindowsOpenTheBladesOnlyInTheMiddleOfTheirStates()
    {
        Mission("pref TUTORIALINDEX 5");
        Run("hold btnDraw", "release btnDraw");
        Run("anim Ninja 3 Attack1 Attack1 0.2", "wait 0.02");
        Assert.False(Blade("Ninja", "sword_Hand"));
        Run("anim Ninja 3 Attack2 Attack2 0.3", "wait 0.02");
        Assert.True(Blade("Ninja", "sword_Hand"));
        Assert.True(Find("Ninja/sword_Hand/trail").activeSelf);
        Run("anim Ninja 3 Attack1 Attack1 0.61", "wait 0.02");
        Assert.False(Blade("Ninja", "sword_Hand"));
        Run("anim Ninja 3 Jump Jump 0.3", "wait 0.02");
        Assert.False(Blade("Ninja", "sword_Hand"));
        // The fatality layer keeps the blade live until 95 % of its state.
        Run("call Ninja NewControl switchWeapon two_handed_kamas", "anim Ninja 5 Fatality Fatality 0.9");
        C<Animator>("Ninja").SetLayerWeight(5, 1);
        Run("wait 0.02");
        Assert.True(Blade("Ninja", "kama_right_Hand"));
        Run("wait 0.06");
        Assert.False(Blade("Ninja", "kama_right_Hand"));

        // Two kamas: Attack1 the left, Attack2 the right, Attack3 both.
        Run("anim Ninja 3 Attack3 Attack3 0.3", "wait 0.02");
        Assert.True(Blade("Ninja", "kama_left_hand") && Blade("Ninja", "kama_right_Hand"));
        Run("anim Ninja 3 Attack2 Attack2 0.3", "wait 0.02");
        Assert.True(!Blade("Ninja", "kama_left_hand") && Blade("Ninja", "kama_right_Hand"));

        // A guard's blade is live from 25 % to 75 % of his attack (layer 1).
        Run("anim Boss_L1 1 Attack attack 0.2", "wait 0.02");
        Assert.False(Blade("Boss_L1", "sword_Hand"));
        Run("wait 0.1");
        Assert.True(Blade("Boss_L1", "sword_Hand"));
        Run("wait 0.5");
        Assert.False(Blade("Boss_L1", "sword_Hand"));
    }

    [Fact]
    public void TheSharedBladeHitsFor39WithTwoSwordsAnd14AloneAndOnlyMeleeHitsChargeThePowerButton()
    {
        Mission("pref TUTORIALINDEX 5");
        Run("call Ninja NewControl switchWeapon two_handed_swords", "hold btnDraw", "release btnDraw");
        BossComes();
        Swing("Attack2");
        Assert.Equal(120 - 39, Hp("Boss_L1"));
        Run("hold btnDraw", "release btnDraw", "wait 1", "call Ninja NewControl switchWeapon Sword", "hold btnDraw", "release btnDraw");
        Swing("Attack2");
        Assert.Equal(120 - 39 - 14, Hp("Boss_L1"));
        Assert.Equal(0.5f, Power);

        Run("call Ninja NewControl switchWeapon Bow", "call Boss_L1 DoneEnemyAI getHit 35");
        Assert.Equal(120 - 39 - 14 - 35, Hp("Boss_L1"));
        Assert.Equal(0.5f, Power);
    }

    [Fact]
    public void AHitLeavingAnEnemyOneHitFromDeathSetsUpFatalityOneWhoseNextHitKillsAfterItsCamera()
    {
        Mission("pref TUTORIALINDEX 5");
        BossComes();
        Run("call Boss_L1 DoneEnemyAI getHit 50");
        Assert.Equal(0f, C<Animator>("Boss_L1").GetLayerWeight(3));
        Run("call Boss_L1 DoneEnemyAI getHit 50");   // 20 left: one more hit of 50 would kill
        Assert.Equal(1f, C<Animator>("Boss_L1").GetLayerWeight(3));
        Assert.False(Blade("Boss_L1", "sword_Hand"));

        Run("call Boss_L1 DoneEnemyAI getHit 50");
        Assert.Equal(20, Hp("Boss_L1"));
        Assert.True(C<Animator>("Boss_L1").GetBool("Fatality"));
        Assert.True(Vector3.Distance(Find("Ninja/fatality_01_pos").transform.position, Find("Boss_L1").transform.position) < 0.1f);
        Assert.Null(Find("Mobile_ui"));
        Assert.Equal(0.5f, Time.timeScale);
        Run("wait 4.9");
        Assert.False(Dead("Boss_L1"));
        Run("wait 0.2");
        Assert.True(Dead("Boss_L1"));
        Assert.NotNull(Find("Mobile_ui"));
        Assert.Equal(100, PlayerPrefs.GetInt("total_xp"));

        // Bow and star hits never set it up: the guard just dies.
        Run("call Ninja NewControl switchWeapon Bow");
        for (int i = 0; i < 3; i++) Run("call Guard_L1_1 DoneEnemyAI getHit 35");
        Assert.True(Dead("Guard_L1_1"));
        Assert.False(C<Animator>("Guard_L1_1").GetBool("Fatality"));
    }

    [Fact]
    public void AKillHandsTheViewBackAndHidesItsXpAlsoWhenTheEnemyCarriesHisHitTakerHimselfAndVanishes()
    {
        Mission("pref TUTORIALINDEX 5");
        Find("Guard_L1_1").AddComponent<hitTaker>();
        Run("call Guard_L1_1 DoneEnemyAI getHit 500", "wait 3.2");
        Assert.Null(Find("Guard_L1_1"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(C<Camera>("PlayerCamera").enabled);
        Assert.Null(Find("PlayerCamera(Clone)"));
        Assert.Null(Find("xpScoreCamera/FlashText"));
    }

    [Fact]
    public void AGuardSeesOnlyInsideHisConeWithinTenUnitsAndNotThroughWallsAndReachesAtTwoAndAHalf()
    {
        Mission("pref TUTORIALINDEX 5");
        DoneEnemySight boss = C<DoneEnemySight>("Boss_L1");
        Run("wait 1");   // walking toward -z
        float z = Z("Boss_L1");
        Run("move Ninja 0 0 " + (z + 4));   // behind him
        Assert.False(boss.playerInSight);
        Run("move Ninja 0 0 " + (z - 11));   // in front, out of sight range
        Assert.False(boss.playerInSight);
        GameObject wall = Scenes.Obj("Wall", null, 0, 1, z - 3);
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 2, 0.2f);
        Run("move Ninja 0 0 " + (Z("Boss_L1") - 6));
        Assert.False(boss.playerInSight);
        Object.Destroy(wall);
        Run("wait 0.04");
        Assert.True(boss.playerInSight);
        Assert.False(boss.playerInRange);
        Run("wait 1.5");
        Assert.True(boss.playerInRange);
        Assert.True(Vector3.Distance(Find("Boss_L1").transform.position, Find("Ninja").transform.position) <= 2.5f);

        // The pistol guard needs no cone: within 20 units he sees, within 15 he is in range.
        DoneEnemySight pistol = C<DoneEnemySight>("Guard_L1_2");
        Vector3 p = Find("Guard_L1_2").transform.position;
        Run("move Ninja " + p.x + " 0 " + (p.z + 18));
        Assert.True(pistol.playerInSight && !pistol.playerInRange);
        Run("move Ninja " + p.x + " 0 " + (p.z - 14));
        Assert.True(pistol.playerInRange);
    }

    [Fact]
    public void APistolGuardTurnsTowardANinjaWhoComesWithinFifteenUnitsOnHisLeft()
    {
        Mission("pref TUTORIALINDEX 5");
        Run("wait 1.8");   // waiting at his first way point, facing -z
        Transform guard = Find("Guard_L1_2").transform;
        Run("move Ninja " + (guard.position.x + 10) + " 0 " + guard.position.z, "wait 0.02");
        Assert.True(Vector3.Angle(guard.forward, Find("Ninja").transform.position - guard.position) < 1f);
    }

    [Fact]
    public void AGuardPatrolsHisWayPointsInTurnWaitingAtEachAndWrapsToTheFirst()
    {
        Mission("pref TUTORIALINDEX 5");
        Run("wait 1.6");
        Assert.InRange(Z("Boss_L1"), 43f, 43.5f);   // at wayPoint1 (z 43) since 1.3 s
        Run("wait 0.5");
        Assert.InRange(Z("Boss_L1"), 43f, 43.5f);   // waiting a second there
        Run("wait 0.6");
        Assert.True(Z("Boss_L1") > 43.6f);   // on to wayPoint2
        Run("wait 2.5");
        Assert.InRange(Z("Boss_L1"), 48.5f, 49f);   // at wayPoint2 (z 49)
        Run("wait 1.5");
        Assert.True(Z("Boss_L1") < 48);   // and back toward the first
    }

    [Fact]
    public void ATwoHandedGuardsLeftBladeClosesWhenHisAttackBreaksOffAndHeLeavesCombatWhenTheNinjaFalls()
    {
        Mission("pref TUTORIALINDEX 5");
        DoneEnemyShooting boss = C<DoneEnemyShooting>("Boss_L1");   // given a second blade: attacks on layer 0
        boss.hasTwoHandedWapons = true;
        boss.swordLeftHand = Scenes.Obj("swordLeftHand", boss.transform, -0.3f, 1f, 0.6f);
        boss.swordLeftHand.AddComponent<BoxCollider>().isTrigger = true;
        BossComes();
        Run("anim Boss_L1 0 Attack attack 0.3", "wait 0.02");
        Assert.True(Blade("Boss_L1", "swordLeftHand"));
        Run("anim Boss_L1 0 Idle", "wait 0.02");
        Assert.False(Blade("Boss_L1", "swordLeftHand"));
        Assert.True(C<Animator>("Boss_L1").GetBool("PlayerInSight"));
        Run("call Ninja DonePlayerHealth getHit 100", "wait 0.1");
        Assert.False(C<Animator>("Boss_L1").GetBool("PlayerInSight"));
    }

    [Fact]
    public void APistolGuardFiresEveryTwoRealSecondsEvenInSlowMotion()
    {
        Mission("pref TUTORIALINDEX 5");
        BossComes();   // the pistol guard is 6 units off
        Run("click btnAttackP");   // fatality 2: time runs at 0.2
        Assert.Equal(0.2f, Time.timeScale);
        Run("wait 0.5");
        Assert.Equal(92, NinjaHp);   // first shot at 2 s
        Run("wait 1.8");
        Assert.Equal(92, NinjaHp);
        Run("wait 0.2");
        Assert.Equal(84, NinjaHp);
        Run("wait 4.2");
        Assert.Equal(68, NinjaHp);
    }

    [Fact]
    public void AStarIsSpentOnlyWhenItLaunchesAtSomethingAndStarsComeAtMostOneARealSecond()
    {
        Mission("pref TUTORIALINDEX 5");
        BossComes();
        Run("call Ninja NewControl switchWeapon star", "hold btnDraw", "release btnDraw", "wait 0.5");
        Run("move PlayerCamera 100 1 0", "hold btnAttack", "release btnAttack", "wait 0.5");
        Assert.Equal(5, GameConstants.GetPendingShurrikens());
        Assert.NotNull(Find("Ninja/star_Hand(Clone)"));
        Run("wait 1.5");
        Assert.Null(Find("Ninja/star_Hand(Clone)"));

        Run("move Ninja 2 0 41", "move PlayerCamera 0 1 36", "hold btnAttack", "release btnAttack", "hold btnAttack", "release btnAttack", "wait 0.5");
        Assert.Equal(4, GameConstants.GetPendingShurrikens());
        Assert.Equal(90, Hp("Boss_L1"));
    }

    [Fact]
    public void AShotPassesTheNinjaToWhatTheCameraAimsAtAndAHeldBowLoosesOneArrowPerShot()
    {
        Mission("pref TUTORIALINDEX 5");
        // Ten units in front of the pistol guard at his way point, the camera right behind the ninja.
        Run("wait 1.3", "move Ninja 6 0 27", "move PlayerCamera 6 1 22");
        Run("call Ninja NewControl switchWeapon star", "hold btnDraw", "release btnDraw", "wait 0.5", "hold btnAttack", "release btnAttack", "wait 0.6");
        Assert.Equal(80 - 30, Hp("Guard_L1_2"));

        Run("hold btnDraw", "release btnDraw", "wait 1", "call Ninja NewControl switchWeapon Bow", "hold btnDraw", "release btnDraw", "wait 1");
        Run("hold btnAttack", "wait 0.1", "anim Ninja 3 bow_shoot bow_shoot 0", "wait 1.5", "release btnAttack");
        Assert.Equal(80 - 30 - 35, Hp("Guard_L1_2"));
        Assert.Equal(4, GameConstants.GetPendingArrows());
    }

    [Fact]
    public void TheWalkToPointActsOnlyOnTheWalkStepAndTheTutorialRunsOnlyOnLevelOneUntilFinished()
    {
        Mission();
        Run("move Ninja 0 0 15", "wait 0.1");
        Assert.Equal("camHint", Hint());
        Assert.Null(Find("Guard_L1_1"));
        Assert.Equal(100, NinjaHp);

        Run("pref Level 2", "click btnPause", "wait 0.1", "click btnRestart", "wait 0.1");
        Assert.Null(Find("TutorialHandler"));
        Assert.Null(Find("roundTargetPlace"));
    }
}
