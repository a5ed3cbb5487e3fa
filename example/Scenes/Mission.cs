// The ninja mission's scene, GamePlayNew2: the game manager (GameController), the ninja with his
// weapons, the camera rig, the mobile controls, five levels of enemies and guards, the level timer,
// the level-start camera, the pause/complete/failed window with its dialogs, the ammo panel, the
// in-game store, the rank banner and dialog, the upgrade hint and the tutorial.
// Names: Ninja (at the origin, facing +z), CameraRig/PlayerCamera; level n's major target Boss_Ln in
// Enemies_Ln and its guards Guard_Ln_1 (blade) and Guard_Ln_2 (pistol) in Guards_Ln, 40 units ahead.
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xft;

public static partial class Scenes
{
    // The project's layers as the scripts use them: the ninja on 8 (NewControl puts thrown stars on 16
    // and stops 8 and 16 colliding), the guards' bodies and sight spheres, the two hit-takers, the guards' blades.
    // The ninja's hit-taker is on Ignore Raycast (2): a guard's sight ray must meet the ninja himself (DoneEnemySight).
    const int PlayerLayer = 8, EnemyLayer = 20, PlayerHitTakerLayer = 2, EnemyHitTakerLayer = 22, EnemyWeaponLayer = 23;

    /// <summary>
    /// Registers GamePlayNew2, whose builder creates the whole mission in one pass: layer collision
    /// setup, an inactive prefab holder, the game controller with its manager, the cameras, the
    /// armed ninja, the HUD and touch controls, five levels of targets and guards, the dialogs, the
    /// in-game store and the tutorial. Most parts are cross-linked through the
    /// NinjaGamePlayManager, the ninja's NewControl and shared objects such as the camera, the
    /// music source and the store root. Build order matters: each reference must exist before the
    /// line that assigns or captures it. For example, the level timer is set before the tutorial
    /// reads it, and the store exists before the pause and ammo dialogs receive it.
    /// </summary>
    static partial void RegisterMission()
    {
        Add("GamePlayNew2", BuildMission);
    }

    /// <summary>A weapon mesh: a renderer, and for a blade a trigger box (off until its attack window),
    /// its hit power and the trail child the scripts switch on.</summary>
    static GameObject MissionWeapon(string name, Transform parent, float hitPower, bool skinned = false)
    {
        // Every weapon starts at the same local spot (0.3, 1, 0.5) under its parent.
        GameObject g = Obj(name, parent, 0.3f, 1f, 0.5f);
        // Weapons share the ninja's layer 8.
        g.layer = PlayerLayer;
        if (skinned) With<SkinnedMeshRenderer>(g); else With<MeshRenderer>(g);
        // A hit power of 0 marks a holster or display mesh, which gets no collider, hit power or
        // trail. sword_Hand (14) gets all three; sword_Holster (0) gets none.
        if (hitPower > 0)
        {
            // The trigger starts disabled and is shaped as a thin 0.2 by 0.2 box stretched 1.2
            // along the blade's z axis.
            With<BoxCollider>(g, c => { c.isTrigger = true; c.enabled = false; c.size = new Vector3(0.2f, 0.2f, 1.2f); });
            With<NinjaWeaponHitPower>(g, p => p.hitPower = hitPower);
            // The trail is an inactive child named trail under the weapon.
            With<XWeaponTrail>(Inactive(Obj("trail", g.transform)));
        }
        return g;
    }

    /// <summary>A health bar over a fighter: the fill (child 0) and the frame (child 1).</summary>
    static GameObject MissionHealthBar(Transform parent, hitTaker.hitTakerObjectType type, Camera cam)
    {
        // The bar floats 2.4 units above its parent's origin.
        GameObject bar = Obj("HealthBar", parent, 0, 2.4f, 0);
        // Fill is created before Frame, which keeps the documented child order: fill at 0, frame
        // at 1.
        SpriteObj("Fill", bar.transform, 0, 0, "health_fill");
        SpriteObj("Frame", bar.transform, 0, 0, "health_frame");
        // The bar is pointed at the player's camera object and told whether it belongs to the
        // player or an enemy.
        With<HealthBarManager>(bar, h => { h.objectType = type; h.LookAtTarget = cam.gameObject; });
        return bar;
    }

    /// <summary>
    /// Creates the mission scene. The section comments mark the parts, and each reference it hands
    /// out is created earlier in the method.
    /// </summary>
    static void BuildMission()
    {
        // The layer collision matrix: a guard's body and sight sphere do not touch the ninja's hit-taker.
        Physics.IgnoreLayerCollision(EnemyLayer, PlayerHitTakerLayer);

        // Prefabs the scripts copy (blood, block sparks), kept off the stage.
        GameObject prefabs = Inactive(Obj("Prefabs"));
        // Blood is a child of the inactive Prefabs holder, so it is not active in the scene
        // itself.
        GameObject blood = Obj("Blood", prefabs.transform);
        With<AudioSource>(blood);
        // Three hit clips are given to the blood object's sound-on-hit component.
        With<AS_SoundOnHit>(blood, h => h.Sounds = new[] { Clip("hit_1"), Clip("hit_2"), Clip("hit_3") });
        GameObject blockSparks = Obj("WeaponBlockParticle", prefabs.transform);

        // The game manager, tagged GameController, with the shared sighting and the animator hashes.
        GameObject controller = Obj("GameController", tag: "GameController");
        // The hash IDs and last-sighting components live on the same GameController object as the
        // manager.
        With<DoneHashIDs>(controller);
        With<DoneLastPlayerSighting>(controller);
        NinjaGamePlayManager manager = With<NinjaGamePlayManager>(controller, m =>
        {
            // Five completion XP values, one for each of the five levels built below: level 1
            // gives 500 and level 5 gives 1000.
            m.regionOneCompletionXP = new[] { 500, 600, 700, 800, 1000 };
            // Barriers is an empty array, not null.
            m.Barriers = new GameObject[0];
        });
        With<AudioSource>(Obj("ButtonClickSoundObject"));
        // The music source is shared later by the rank bar, the rank dialog and the pause window's
        // rate-us dialog.
        AudioSource music = With<AudioSource>(Obj("GamePlayMusic"), a => { a.clip = Clip("gameplay_music"); a.loop = true; });
        // The ground box is centred at y -0.5 with height 1, so its top face is at y 0, where the
        // ninja and the guards stand.
        Obj("Ground", null, 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

        // The camera rig: its first child is the player's camera, which the action cameras copy.
        GameObject rig = Obj("CameraRig");
        // The player's camera is the rig's first child, 2.5 up and 5 behind the origin, and is
        // tagged MainCamera.
        Camera cam = NewCamera("PlayerCamera", "MainCamera", new Vector3(0, 2.5f, -5), false, rig.transform);
        // The TPCamera is shared with the ninja's controller and the camera switch button.
        TPCamera tpCamera = With<TPCamera>(cam.gameObject);
        With<AudioSource>(cam.gameObject);
        With<AudioListener>(cam.gameObject);
        // The follow script is pointed at its own camera and starts disabled.
        With<SmoothFollowCSharpDeer>(cam.gameObject, f => { f.CameraObject = cam.transform; f.enabled = false; });

        // The level-start camera: its flight is a clip, then the view goes back to the player's camera.
        GameObject startCam = Obj("LevelStartCamera", null, 0, 12, -25, "MainCamera");
        // The start camera's Camera starts disabled.
        With<Camera>(startCam, c => c.enabled = false);
        // The flight clip is 3 seconds long and does not play on its own.
        With<Animation>(startCam, a => { a.clip = new AnimationClip { name = "level_start_flight", length = 3f }; a.playAutomatically = false; });
        With<animatedStartCam>(startCam);
        manager.LevelStartactionCamera = startCam;

        // The XP pop-up camera and its flashing "+N".
        GameObject xpCam = Obj("xpScoreCamera", null, 0, 50, 0);
        // Depth 2 puts this camera above the mini map (1) in draw order.
        With<Camera>(xpCam, c => c.depth = 2);
        // The flash text starts both inactive and with its script disabled, 5 units in front of
        // the XP camera.
        GameObject flash = Inactive(Obj("FlashText", xpCam.transform, 0, 0, 5));
        With<TextMesh>(flash);
        With<FlashText>(flash, f => f.enabled = false);

        GameObject miniMap = Obj("MiniMap", null, 0, 60, 0);
        // The mini map is an orthographic camera 60 units above the origin, at depth 1.
        With<Camera>(miniMap, c => { c.orthographic = true; c.depth = 1; });

        // ---- the ninja ----
        GameObject ninja = Obj("Ninja", tag: "Player");
        // Layer 8 matches the constant that the thrown-star collision rules use.
        ninja.layer = PlayerLayer;
        Animator ninjaAnim = With<Animator>(ninja);
        // Initial animator states are set on layers 0, 3 and 5.
        ninjaAnim.SetState(0, "Idle");
        ninjaAnim.SetState(3, "EMPTY_IDLE");
        ninjaAnim.SetState(5, "EMPTY");
        With<Rigidbody>(ninja);
        // The capsule is centred at height 1 with height 2, so it spans y 0 to 2 from the ninja's
        // feet.
        With<CapsuleCollider>(ninja, c => { c.center = new Vector3(0, 1, 0); c.radius = 0.4f; c.height = 2; });
        With<AudioSource>(ninja);
        With<DonePlayerMovement>(ninja);
        Weapons weapons = With<Weapons>(ninja);
        // Hit powers: right sword 14, left sword 39, thrown star 30, each kama 25. The bow,
        // quivers and every holster get 0, so they only show a mesh.
        weapons.sword_Hand = MissionWeapon("sword_Hand", ninja.transform, 14);
        weapons.sword_Holster = MissionWeapon("sword_Holster", ninja.transform, 0);
        weapons.leftSword_hand = MissionWeapon("leftSword_hand", ninja.transform, 39);
        weapons.leftSword_holster = MissionWeapon("leftSword_holster", ninja.transform, 0);
        weapons.bow_Hand = MissionWeapon("bow_Hand", ninja.transform, 0);
        weapons.bow_Holster = MissionWeapon("bow_Holster", ninja.transform, 0);
        weapons.bow_Quiver = MissionWeapon("bow_Quiver", ninja.transform, 0);
        weapons.quiver = MissionWeapon("quiver", ninja.transform, 0);
        // The star in hand uses a SkinnedMeshRenderer; every other weapon uses a MeshRenderer.
        weapons.star_Hand = MissionWeapon("star_Hand", ninja.transform, 30, true);
        weapons.star_Holster = MissionWeapon("star_Holster", ninja.transform, 0);
        weapons.kama_left_hand = MissionWeapon("kama_left_hand", ninja.transform, 25);
        weapons.kama_left_holster = MissionWeapon("kama_left_holster", ninja.transform, 0);
        weapons.kama_right_Hand = MissionWeapon("kama_right_Hand", ninja.transform, 25);
        weapons.kama_right_Holster = MissionWeapon("kama_right_Holster", ninja.transform, 0);
        // The arrow: its mesh (child 0) carries the trail (its child 0); the collider turns on at launch.
        GameObject arrow = Obj("arrow_object", ninja.transform, 0.3f, 1.4f, 0.5f);
        arrow.layer = PlayerLayer;
        // The arrow's trigger is thinner and shorter than a blade's (0.1 by 0.1 by 0.8) and also
        // starts disabled.
        With<BoxCollider>(arrow, c => { c.isTrigger = true; c.enabled = false; c.size = new Vector3(0.1f, 0.1f, 0.8f); });
        // The arrow hits for 35.
        With<NinjaWeaponHitPower>(arrow, p => p.hitPower = 35);
        GameObject arrowMesh = Obj("arrow_mesh", arrow.transform);
        With<MeshRenderer>(arrowMesh);
        With<XWeaponTrail>(Inactive(Obj("trail", arrowMesh.transform)));
        weapons.arrow_object = arrow;
        // The arrow holster sits behind and to the left of the ninja at (-0.2, 1.4, -0.2), away
        // from the hand position.
        GameObject arrowHolster = Obj("arrow_Holster", ninja.transform, -0.2f, 1.4f, -0.2f);
        With<MeshRenderer>(Obj("arrow_mesh", arrowHolster.transform));
        weapons.arrow_Holster = arrowHolster;

        // The two fatality markers are 1.5 and 2 units in front of the ninja.
        Obj("fatality_01_pos", ninja.transform, 0, 0, 1.5f);
        Obj("fatality_02_pos", ninja.transform, 0, 0, 2f);
        // The block sparks are spawned at this point, 1.2 up and 0.5 ahead, which is passed to
        // NewControl below.
        GameObject blockPlace = Obj("weaponBlockParticlePlace", ninja.transform, 0, 1.2f, 0.5f);
        GameObject ninjaBar = MissionHealthBar(ninja.transform, hitTaker.hitTakerObjectType.PLAYER, cam);
        // The hit-taker is a child object, tagged PlayerHitTaker, separate from the ninja's body
        // collider.
        GameObject ninjaHitTaker = Obj("PlayerHitTaker", ninja.transform, tag: "PlayerHitTaker");
        ninjaHitTaker.layer = PlayerHitTakerLayer;
        // Its trigger capsule has radius 0.5, slightly wider than the body's 0.4, at the same
        // centre and height.
        With<CapsuleCollider>(ninjaHitTaker, c => { c.isTrigger = true; c.center = new Vector3(0, 1, 0); c.radius = 0.5f; c.height = 2; });
        hitTaker ninjaHits = With<hitTaker>(ninjaHitTaker, h => h.objectType = hitTaker.hitTakerObjectType.PLAYER);

        // One material is shared by body and head.
        Material ninjaMaterial = new Material { name = "ninja_material" };
        GameObject body = Obj("ninja_body", ninja.transform);
        With<SkinnedMeshRenderer>(body, r => r.sharedMaterial = ninjaMaterial);
        GameObject head = Obj("ninja_head", ninja.transform);
        With<SkinnedMeshRenderer>(head, r => r.sharedMaterial = ninjaMaterial);

        DonePlayerHealth health = With<DonePlayerHealth>(ninja, h =>
        {
            // Health gets the bar, the blood prefab, the manager and its death clip.
            h.healthBar = ninjaBar; h.Blood = blood; h.ninjaGamePlayManager = manager; h.deathClip = Clip("ninja_death");
        });
        ThirdPersonController tpc = With<ThirdPersonController>(ninja, t => t.tpCamera = tpCamera);
        With<Ragdoll>(ninja);
        With<PlayerTextures>(ninja, p =>
        {
            // Six 1 by 1 textures named ninja_texture_0 to ninja_texture_5. Unlike the menu, these
            // names are 0-based.
            p.ninjaTextures = Enumerable.Range(0, 6).Select(i => (Texture)new Texture2D(1, 1) { name = "ninja_texture_" + i }).ToArray();
            // The body and head objects are passed in that order.
            p.NinjaMeshRenderers = new[] { body, head };
        });
        NewControl control = With<NewControl>(ninja, n =>
        {
            // The ninja starts in the Sword weapon state.
            n.cam = cam; n.weapons = weapons; n.weaponState = NewControl.WeaponState.Sword;
            // The layers a shot is aimed at: Default and the guards' hit-takers (the ray passes the ninja himself
            // and the guards' bodies and sight spheres).
            n.StarArrowLayerMask = 1 << 0 | 1 << EnemyHitTakerLayer;
            n.arrowStarFire = Clip("arrow_star_fire"); n.SwordSwing = Clip("sword_swing"); n.exhaustedHit = Clip("exhausted_hit");
            n.dieSound = Clip("ninja_die"); n.weaponBlockSound = Clip("weapon_block");
            // The inactive blood prefab and the sparks prefab are both passed for the script to
            // use.
            n.Blood = blood; n.weaponBlockParticlePrefab = blockSparks; n.weaponBlockParticlePlace = blockPlace;
            // NewControl gets the controller object, not the manager component.
            n.gameManager = controller;
        });
        // The manager gets the ninja only after all of the ninja's components exist.
        manager.playerNinja = ninja;

        // ---- the HUD ----
        GameObject hud = Obj("GUI_2d", null, HudOrigin.x, HudOrigin.y, HudOrigin.z);
        With<Canvas>(hud);
        GameObject timerObj = Obj("LevelTime", hud.transform);
        With<Text>(timerObj);
        // The timer is stored on the manager; the tutorial later reads it from there, so this must
        // come first.
        manager.lvlTimer = With<LevelTime>(timerObj, t => t.gameManager = controller);
        // The pause button calls the manager's showPauseScreen.
        UiButton("btnPause", hud.transform, () => manager.showPauseScreen());

        // The ammo panel under its WeaponSelection parent; the panel shows with bow or stars.
        GameObject weaponSelection = Obj("WeaponSelection", hud.transform);
        With<WeaponSelection>(weaponSelection, w => w.player = ninja);
        // The ammo panel starts inactive under WeaponSelection.
        GameObject ammoObj = Inactive(Obj("ammo_panel", weaponSelection.transform));
        ammo_pannel ammo = With<ammo_pannel>(ammoObj);
        ammo.amo_name = UiText("amo_name", ammoObj.transform);
        ammo.amo_val_text = UiText("amo_val_text", ammoObj.transform);
        // The action reads ammo.btn_amo_arrow at click time, after this assignment has finished,
        // so it passes the arrow button itself.
        ammo.btn_amo_arrow = UiButton("btn_amo_arrow", ammoObj.transform, () => ammo.onButtonClicked(ammo.btn_amo_arrow));
        ammo.btn_amo_shuriken = UiButton("btn_amo_shuriken", ammoObj.transform, () => ammo.onButtonClicked(ammo.btn_amo_shuriken));
        ammo.gameManager = manager;
        // NewControl holds the panel object.
        control.ammo_panel = ammoObj;

        // ---- the mobile controls, bound to the ninja as the scene binds them ----
        GameObject mobile = Obj("Mobile_ui", null, HudOrigin.x, HudOrigin.y, HudOrigin.z);
        With<Canvas>(mobile);
        // The bridge collects the touch pad and the combat buttons for NewControl.
        mobileInputBridge bridge = With<mobileInputBridge>(mobile);
        GameObject pad = Obj("TouchPad", mobile.transform);
        With<Image>(pad, i => i.sprite = NewSprite("touch_pad"));
        bridge.touchPad = With<TouchPad>(pad);
        // For each hold button, the first action sets its NewControl flag and the second clears
        // it.
        GameObject attack = HoldBtn("btnAttack", mobile.transform, () => control.DoAtk1 = true, () => control.DoAtk1 = false).gameObject;
        GameObject block = HoldBtn("btnBlock", mobile.transform, () => control.DoBlock = true, () => control.DoBlock = false).gameObject;
        GameObject draw = HoldBtn("btnDraw", mobile.transform, () => control.DoCombat = true, () => control.DoCombat = false).gameObject;
        // Created with no action because the fill component must exist first; the listener is
        // added two lines down.
        Button power = UiButton("btnAttackP", mobile.transform, null);
        fill_powerUp fill = With<fill_powerUp>(power.gameObject);
        power.onClick.AddListener(() => control.onPowerButtonClicked(fill));
        bridge.btnAttackP = power.gameObject;
        // Four buttons are grouped as the career-mode set: attack, block, draw and power.
        bridge.careerModeButtons = new[] { attack, block, draw, power.gameObject };
        control.mMobileInputBridge = bridge;
        // NewControl and the bridge point at the same TouchPad.
        control.touchPad = bridge.touchPad;
        // The listener is added after the switchCamera component exists, as with the power button.
        Button camButton = UiButton("btnCamera", mobile.transform, null);
        switchCamera switcher = With<switchCamera>(camButton.gameObject, s =>
        {
            s.tpCamera = tpCamera; s.touchpad = pad; s.playerTPConroller = tpc;
            s.img_farCamera = NewSprite("cam_far"); s.img_oldNearCamera = NewSprite("cam_near");
        });
        camButton.onClick.AddListener(() => switcher.BtnClicked());

        // The camera zones that turn the free camera toward a view (on while the free camera is chosen).
        GameObject cameraTriggers = Obj("CameraTriggers");
        // One 10 by 4 by 10 trigger zone, 25 units ahead of the ninja.
        GameObject zone = Obj("CameraZone", cameraTriggers.transform, 0, 1, 25);
        With<BoxCollider>(zone, c => { c.isTrigger = true; c.size = new Vector3(10, 4, 10); });
        With<changePlayerCameraAngle>(zone);
        // The switcher holds the zones' parent object.
        switcher.cameraTriggers = cameraTriggers;

        // ---- five levels of enemies (the major target) and guards ----
        manager.Enemies = new GameObject[5];
        // Both arrays hold five entries, filled by level index l - 1.
        manager.Guards = new GameObject[5];
        // Keeps each level's blade guard; only level 1's entry is used, by the tutorial walk
        // point.
        GameObject[] firstGuards = new GameObject[5];
        // l runs from 1 to 5, so the names are 1-based (Boss_L1 to Boss_L5) and the arrays are
        // indexed l - 1.
        for (int l = 1; l <= 5; l++)
        {
            // Every level's groups are at z 40, so all five levels share the same spot.
            GameObject enemies = Obj("Enemies_L" + l, null, 0, 0, 40);
            // Boss health is 100 + 20 * l: 120 at level 1 and 200 at level 5. The boss stands at z
            // 6 in the group, which is world z 46.
            MissionGuard("Boss_L" + l, enemies.transform, 0, 6, false, 100 + 20 * l, 100, ninja, cam, blood);
            GameObject guards = Obj("Guards_L" + l, null, 0, 0, 40);
            // The blade guard is at x -6 with 100 health and 50 XP.
            firstGuards[l - 1] = MissionGuard("Guard_L" + l + "_1", guards.transform, -6, 0, false, 100, 50, ninja, cam, blood);
            // The pistol guard is at x 6 with 80 health and 50 XP.
            MissionGuard("Guard_L" + l + "_2", guards.transform, 6, 0, true, 80, 50, ninja, cam, blood);
            manager.Enemies[l - 1] = enemies;
            manager.Guards[l - 1] = guards;
        }

        // ---- the rank banner and its dialog ----
        GameObject dialogs = Obj("GUI_Dialogs", null, HudOrigin.x, HudOrigin.y, HudOrigin.z);
        // Sorting order 10 draws the dialog canvas above the HUD canvas.
        With<Canvas>(dialogs, c => c.sortingOrder = 10);
        GameObject barObj = Inactive(Obj("achievementBar", dialogs.transform));
        achievementBar rankBar = With<achievementBar>(barObj);
        rankBar.mGameManager = manager;
        // The bar's parts are stored as GameObjects.
        rankBar.bg = UiImage("bg", barObj.transform, "rank_bar_bg").gameObject;
        rankBar.title = UiImage("title", barObj.transform, "rank_bar_title").gameObject;
        rankBar.bar = UiImage("bar", barObj.transform, "rank_bar").gameObject;
        // The rank image is kept both as an Image and as its GameObject.
        rankBar._rank = UiImage("rank", barObj.transform, "rank");
        rankBar.rank = rankBar._rank.gameObject;
        // Nine rank sprites here, matching the dialog's nine titles and nine rewards.
        rankBar.ranksImgs = Sprites("rank_", 9);
        rankBar.gamePlayMusic = music;
        manager._achievementBar = rankBar;

        GameObject dlgObj = Inactive(Obj("AchievementDlg", dialogs.transform));
        GameObject dlgBg = UiImage("bg", dlgObj.transform, "achievement_bg").gameObject;
        // The animator is on the background, and the text images and claim button are its
        // children.
        With<Animator>(dlgBg);
        AchievementDlg rankDlg = With<AchievementDlg>(dlgObj);
        rankDlg.mGameManager = manager;
        rankDlg.imgTxt1 = UiImage("imgTxt1", dlgBg.transform);
        rankDlg.imgTxtVal = UiImage("imgTxtVal", dlgBg.transform);
        rankDlg.imgTexts = Sprites("rank_title_", 9);
        rankDlg.imgTxtVals = Sprites("rank_reward_", 9);
        rankDlg.btnClickSound = Clip("button_click");
        rankDlg.gamePlaySource = music;
        // The claim button calls BtnClicked with the string btnClaim.
        UiButton("btnClaim", dlgBg.transform, () => rankDlg.BtnClicked("btnClaim"));
        rankBar.Achievment_DLG = dlgObj;

        // ---- the in-game store ----
        GameObject store = MissionStore(hud, miniMap, mobile);

        // ---- the pause, complete and failed window, with its rate-us and alert dialogs ----
        GameObject pauseObj = Inactive(Obj("pauseScreen", dialogs.transform));
        pauseScreenNew pause = With<pauseScreenNew>(pauseObj);
        pause.gameManager = manager;
        pause.miniMapObject = miniMap;
        pause.StoreSceneObject = store;
        pause.windowTitle = UiImage("windowTitle", pauseObj.transform).gameObject;
        pause.xpValTotal = UiText("xpValTotal", pauseObj.transform).gameObject;
        pause.enemyPicture = UiImage("enemyPicture", pauseObj.transform).gameObject;
        // Of the pause window's images, only the cross gets a sprite at creation: red_cross.
        pause.enemyPictureCross = UiImage("enemyPictureCross", pauseObj.transform, "red_cross").gameObject;
        pause.enemyName = UiText("enemyName", pauseObj.transform).gameObject;
        pause.quoteText = UiImage("quoteText", pauseObj.transform).gameObject;
        // The time value is nested one level down, under a timeLapsed object; the other values are
        // direct children of the window.
        GameObject stats = Obj("timeLapsed", pauseObj.transform);
        pause.timeLapsedValue = UiText("timeLapsedValue", stats.transform).gameObject;
        pause.xpEarnedValue = UiText("xpEarnedValue", pauseObj.transform).gameObject;
        pause.guardsKilledValue = UiText("guardsKilledValue", pauseObj.transform).gameObject;
        pause.majorTargetsKilledValue = UiText("majorTargetsKilledValue", pauseObj.transform).gameObject;
        pause.titlePause = NewSprite("title_paused");
        pause.titleCompleted = NewSprite("title_completed");
        pause.titleFailed = NewSprite("title_failed");
        // Five quote sprites for each of paused, completed and failed, and five colour and five
        // black-and-white enemy pictures.
        pause.txtPausedQuote = Sprites("quote_paused_", 5);
        pause.txtCompletedQuote = Sprites("quote_completed_", 5);
        pause.txtFailedQuote = Sprites("quote_failed_", 5);
        pause.enemyPicturesColor = Sprites("enemy_color_", 5);
        pause.enemyPicturesBW = Sprites("enemy_bw_", 5);
        // Six buttons are created and all call onButtonClicked with their own name. Only menu,
        // restart, resume and next are stored on fields.
        foreach (string b in new[] { "btnMenu", "btnRestart", "btnResume", "btnNext", "btnXpPlus", "btnRemoveAds" })
        {
            // The name is copied into a local that the click action captures.
            string name = b;
            GameObject button = UiButton(name, pauseObj.transform, () => pause.onButtonClicked(name)).gameObject;
            if (name == "btnMenu") pause.btnMenu = button;
            if (name == "btnRestart") pause.btnRestart = button;
            if (name == "btnResume") pause.btnResume = button;
            // Next is moved to (2, -2, 0) after creation, replacing the position UiButton gave it.
            if (name == "btnNext") { pause.btnNext = button; button.transform.localPosition = new Vector3(2, -2, 0); }
        }
        manager.pauseScreen = pauseObj;

        // The rate-us dialog starts inactive and uses the music source with the button_click
        // sound.
        pause.rateUsDlg = RateUsDialog(Inactive(Obj("rateUsDlg", dialogs.transform)), music, "button_click").gameObject;

        GameObject alertObj = Inactive(Obj("alertDlg", dialogs.transform));
        alert_dialog alert = With<alert_dialog>(alertObj, a =>
        {
            // Five text sprites and five icon sprites for the alert dialog.
            a.gameManager = manager; a.txtSprites = Sprites("alert_text_", 5); a.iconSprites = Sprites("alert_icon_", 5);
        });
        alert.imgDlgIcn = UiImage("imgDlgIcn", alertObj.transform).gameObject;
        alert.imgDlgTxt = UiImage("imgDlgTxt", alertObj.transform).gameObject;
        UiButton("btnGetIt", alertObj.transform, () => alert.onButtonClicked("btnGetIt"));
        // This button's object is named btnAlertNotNow but sends "btnNotNow".
        UiButton("btnAlertNotNow", alertObj.transform, () => alert.onButtonClicked("btnNotNow"));
        pause.alertDlg = alertObj;

        // ---- the ammo buy dialog ----
        GameObject buyObj = Inactive(Obj("BuyArrowsDialog", dialogs.transform));
        BuyArrowsDialog buy = With<BuyArrowsDialog>(buyObj, d =>
        {
            // The buy dialog holds the store root and two message sprites, for arrows and for
            // shurikens.
            d.gameManager = manager; d.storeObject = store; d.msgArrows = NewSprite("msg_arrows"); d.msgShurikens = NewSprite("msg_shurikens");
        });
        buy.dlg_msg = UiImage("dlg_msg", buyObj.transform);
        // As with the ammo panel, each action reads the button field at click time, after it has
        // been assigned.
        buy.btn_arrows_offer1 = UiButton("btn_arrows_offer1", buyObj.transform, () => buy.OnButtonClicked(buy.btn_arrows_offer1));
        buy.btn_arrows_offer2 = UiButton("btn_arrows_offer2", buyObj.transform, () => buy.OnButtonClicked(buy.btn_arrows_offer2));
        buy.btn_shuriken_offer1 = UiButton("btn_shuriken_offer1", buyObj.transform, () => buy.OnButtonClicked(buy.btn_shuriken_offer1));
        buy.btn_shuriken_offer2 = UiButton("btn_shuriken_offer2", buyObj.transform, () => buy.OnButtonClicked(buy.btn_shuriken_offer2));
        buy.btn_store = UiButton("btn_store", buyObj.transform, () => buy.OnButtonClicked(buy.btn_store));
        buy.btn_dismiss = UiButton("btn_dismiss", buyObj.transform, () => buy.OnButtonClicked(buy.btn_dismiss));
        // The ammo panel opens this dialog through its BuyArrowsDialog field.
        ammo.BuyArrowsDialog = buyObj;

        // ---- the upgrade hint and the no-more-XP dialog ----
        GameObject xpPrices = Obj("XpPoints");
        // This XP table belongs to the hint only and is separate from the upgrade screen's: it
        // starts the same (0, 1000, 2500) and then reads 4000, 6000 and 8000.
        XpPointScript prices = With<XpPointScript>(xpPrices, x => x.XpPoints = new float[] { 0, 1000, 2500, 4000, 6000, 8000 });
        GameObject noXpObj = Inactive(Obj("NoMoreXPDlgNew", dialogs.transform));
        // The no-XP dialog holds the store root.
        NoMoreXPDlgNew noXp = With<NoMoreXPDlgNew>(noXpObj, d => d.storeSceneGameObject = store);
        UiButton("btnbuyXp", noXpObj.transform, () => noXp.onButtonClick("btnbuyXp"));
        UiButton("btnDismiss", noXpObj.transform, () => noXp.onButtonClick("btnDismiss"));
        // The same no-XP dialog is given to the ammo panel here and to the upgrade hint below.
        ammo.NotEnoughXPDialog = noXpObj;

        // Unlike the other dialogs, the hint object is not created inactive.
        GameObject hintObj = Obj("upgradeHintDlgNew", dialogs.transform);
        upgradeHintDlgNew hint = With<upgradeHintDlgNew>(hintObj, h =>
        {
            // Six ninja upgrade sprites, matching the six-entry XP table above.
            h.gameManager = manager; h.NotEnoughDialog = noXpObj; h.ninjaSprites = Sprites("ninja_upgrade_", 6);
            h.xpPointScript = prices; h.PLayer = ninja;
        });
        hint.ninjaImg = UiImage("ninjaImg", hintObj.transform);
        hint.textBtnXpText = UiText("textBtnXpText", hintObj.transform);
        hint.totalXP = UiText("totalXP", hintObj.transform);
        UiButton("btnUpgrade", hintObj.transform, () => hint.onButtonClick("btnUpgrade"));
        UiButton("btnNotNow", hintObj.transform, () => hint.onButtonClick("btnNotNow"));

        GameObject revive = Inactive(Obj("ReviveDlg", dialogs.transform));
        // The revive dialog starts inactive, and only the manager holds it.
        manager.dlg_revive = With<ReviveDlg>(revive);

        // ---- the tutorial (level 1 only, until finished) ----
        GameObject tutorialObj = Obj("TutorialHandler", hud.transform);
        // The timer comes from manager.lvlTimer, set when the HUD was built.
        TutorialStatesHandler tutorial = With<TutorialStatesHandler>(tutorialObj, t => t.timer = manager.lvlTimer);
        // Five hints, each a text object under the tutorial handler.
        tutorial.camHint = UiText("camHint", tutorialObj.transform, "Tap the camera button").gameObject;
        tutorial.weaponHint = UiText("weaponHint", tutorialObj.transform, "Draw your weapon").gameObject;
        tutorial.joyStickHint = UiText("joyStickHint", tutorialObj.transform, "Walk to the marked place").gameObject;
        tutorial.blockHint = UiText("blockHint", tutorialObj.transform, "Hold block to stop the blows").gameObject;
        tutorial.attackHint = UiText("attackHint", tutorialObj.transform, "Attack!").gameObject;
        // The weapon hint's OK moves on to the walk hint; Skip ends the tutorial for good.
        UiButton("btnWeaponHintOk", tutorial.weaponHint.transform, () => tutorial.TuTorialIndex = 2);
        // Skip is bound straight to saveProgressAndHide as a method group.
        UiButton("btnSkipTutorial", tutorialObj.transform, tutorial.saveProgressAndHide);
        // The walk target is at z 15, between the ninja at 0 and the camera zone at 25.
        GameObject target = Obj("roundTargetPlace", null, 0, 0, 15);
        With<BoxCollider>(target, c => { c.isTrigger = true; c.size = new Vector3(3, 2, 3); });
        // The walk point gets level 1's blade guard, the tutorial handler and the ninja's health.
        With<TutorialWalkToPoint>(target, w => { w.enemyGuard1 = firstGuards[0]; w.tutorialHandler = tutorial; w.playerHealth = health; });
        tutorial.roundTargetPlace = target;
        // The ninja's hit-taker and the camera switcher both report to the same tutorial handler.
        ninjaHits.tutorialHandler = tutorial;
        switcher.tutorialHandler = tutorial;
    }

    /// <summary>A guard: animator, nav agent, body capsule, sight sphere (trigger), kinematic body, sight,
    /// blade (or pistol) attack, AI, health bar, hit-taker and the patrol way points beside him.</summary>
    static GameObject MissionGuard(string name, Transform group, float x, float z, bool pistol, float hp, int xp, GameObject ninja, Camera cam, GameObject blood)
    {
        // The guard is placed at (x, 0, z) inside its level group.
        GameObject g = Obj(name, group, x, 0, z);
        g.layer = EnemyLayer;
        Animator anim = With<Animator>(g);
        // Initial animator states are set on layers 0 and 1.
        anim.SetState(0, "Idle");
        anim.SetState(1, "Empty");
        With<NavMeshAgent>(g, n => n.stoppingDistance = 0.5f);
        With<CapsuleCollider>(g, c => { c.center = new Vector3(0, 1, 0); c.radius = 0.4f; c.height = 2; });
        // The body capsule and the radius-10 trigger sphere sit on the same object and share the
        // guard's layer 20.
        With<SphereCollider>(g, c => { c.isTrigger = true; c.radius = 10f; });
        // The rigidbody is kinematic with no gravity.
        With<Rigidbody>(g, r => { r.isKinematic = true; r.useGravity = false; });
        With<AudioSource>(g);

        // The hand and holster are named pistol or sword by type. The hand is 0.6 ahead; the
        // holster is behind on the other side.
        GameObject hand = Obj(pistol ? "pistol" : "sword_Hand", g.transform, 0.3f, 1f, 0.6f);
        // Hand weapons are on layer 23, separate from the guard's body.
        hand.layer = EnemyWeaponLayer;
        With<MeshRenderer>(hand);
        // The hand's trigger starts disabled, with the same 0.2 by 0.2 by 1.2 size as the ninja's
        // blades.
        With<BoxCollider>(hand, c => { c.isTrigger = true; c.enabled = false; c.size = new Vector3(0.2f, 0.2f, 1.2f); });
        GameObject holster = Obj(pistol ? "pistol_Holster" : "sword_Holster", g.transform, -0.3f, 1f, -0.2f);
        With<MeshRenderer>(holster);
        // A blade guard's hit power 10 is on the hand. A pistol guard's power 8 is on the guard
        // object itself, below.
        if (!pistol) With<EnemyWeaponHitPower>(hand, p => p.hitPower = 10);

        With<DoneEnemySight>(g, s => s.player = ninja);
        if (pistol)
        {
            With<EnemyWeaponHitPower>(g, p => p.hitPower = 8);
            // The muzzle is 0.6 ahead of the pistol and carries the line renderer and the light.
            GameObject muzzle = Obj("muzzle", hand.transform, 0, 0, 0.6f);
            With<LineRenderer>(muzzle);
            With<Light>(muzzle);
            With<DoneEnemyShooting_pistol>(g, s => { s.player = ninja.transform; s.shotClip = Clip("pistol_shot"); });
        }
        // Every guard, pistol or blade, gets DoneEnemyShooting with the hand, the holster and hit
        // power 10.
        With<DoneEnemyShooting>(g, s => { s.swordHand = hand; s.swordHolster = holster; s.player = ninja.transform; s.hitPower = 10; });
        // Only blade guards get the field-of-view drawing, with its material and red and green 1
        // by 1 textures.
        if (!pistol)
            With<drawFieldOfView>(g, f => { f.material = new Material { name = "fov" }; f.red = new Texture2D(1, 1) { name = "fov_red" }; f.green = new Texture2D(1, 1) { name = "fov_green" }; });

        GameObject bar = MissionHealthBar(g.transform, hitTaker.hitTakerObjectType.ENEMY, cam);
        // The hit-taker is a child on layer 22, the layer the ninja's shots aim at.
        GameObject taker = Obj("HitTaker", g.transform);
        taker.layer = EnemyHitTakerLayer;
        With<CapsuleCollider>(taker, c => { c.isTrigger = true; c.center = new Vector3(0, 1, 0); c.radius = 0.5f; c.height = 2; });
        With<hitTaker>(taker, h => h.objectType = hitTaker.hitTakerObjectType.ENEMY);

        // The route is a sibling in the group at the guard's position, not a child of the guard,
        // so the way points stay put when the guard moves.
        GameObject route = Obj(name + "_Waypoints", group, x, 0, z);
        // Two points, 3 units before and after the guard. For Guard_L1_1 (group z 40, x -6) they
        // are at world (-6, 0, 37) and (-6, 0, 43).
        Transform[] points = new[] { Obj("wayPoint1", route.transform, 0, 0, -3).transform, Obj("wayPoint2", route.transform, 0, 0, 3).transform };
        foreach (Transform p in points) With<DoneWayPointGizmo>(p.gameObject);

        With<DoneEnemyAI>(g, a =>
        {
            // Health and the XP bonus come from the caller; the death clip and blood prefab are
            // the same for every guard.
            a.healthBar = bar; a.patrolWayPoints = points; a.health = hp; a.xpBonus = xp;
            a.dieSound = Clip("enemy_die"); a.Blood = blood;
        });
        return g;
    }

    /// <summary>The in-game store (inactive until opened): the HUD and mini map hide while it shows;
    /// its screen is the store's own (Menus' StoreUi), and Back hides it.</summary>
    static GameObject MissionStore(GameObject hud, GameObject miniMap, GameObject mobile)
    {
        // The store root is created inactive.
        GameObject root = Inactive(Obj("GamePlayStoreSceneObject", null, HudOrigin.x, HudOrigin.y, HudOrigin.z));
        // The root's script gets the HUD and the mini map, the objects hidden while the store
        // shows.
        With<GamePlayStoreSceneObject>(root, s => { s.GUI_2d = hud; s.MiniMapObject = miniMap; });
        // The store screen is built on a child named StoreScene, and StoreUi refills the billing
        // catalog again here. The mobile UI object is set on the StoreScene that StoreUi returns.
        StoreUi(Obj("StoreScene", root.transform)).mobileUIObject = mobile;
        return root;
    }
}
