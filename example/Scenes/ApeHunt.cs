// The older ape-hunt version's scenes: GamePlay (the ape hunt), Game Over, and the two intro scenes
// ViewScene and Skip_Text. The world stands around the origin; the 2D HUD and screens at HudOrigin.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Registers four scene builders under the names that the host's loader looks up, and builds
    /// each scene as plain GameObjects whose scripts are wired to one another by direct field
    /// assignment. Each builder creates the objects a script points at before the script itself, so
    /// every reference is set in its With callback. The world stands near the origin, while HUD and
    /// screen roots sit at HudOrigin.x so they stay clear of it. Helper builders (animals, target
    /// icons, soldiers, enemy ninjas, Game Over buttons) repeat one collider, animation and script
    /// pattern per object and hand back what the caller wires later.
    /// </summary>
    static partial void RegisterApeHunt()
    {
        Add("GamePlay", BuildApeHunt);
        // Program joins its arguments with spaces, so this name can be typed as the two words Game
        // Over.
        Add("Game Over", BuildApeGameOver);
        Add("ViewScene", BuildViewScene);
        Add("Skip_Text", BuildSkipText);
    }

    /// <summary>An object with a box collider (a trigger when asked) on the named layer.</summary>
    static BoxCollider ApeBox(GameObject g, Vector3 size, Vector3 center, bool trigger = false, string layer = null)
    {
        // The layer is changed only when a name is given; without one the object keeps the layer
        // it was created on.
        if (layer != null) g.layer = LayerMask.NameToLayer(layer);
        return With<BoxCollider>(g, b => { b.size = size; b.center = center; b.isTrigger = trigger; });
    }

    static Animation ApeAnim(GameObject g, string clip = null, float length = 1f)
    {
        // With no clip name the Animation gets no clip. The length defaults to 1 second, and
        // ViewScene passes 6 for the tiger's walk.
        return With<Animation>(g, a => { if (clip != null) a.clip = new AnimationClip { name = clip, length = length }; });
    }

    // ---- GamePlay: the ape hunt ----

    static void BuildApeHunt()
    {
        // Cameras: the follow rig with the main camera, the kill camera "Camera_two", the animated and map cameras.
        GameObject rig = Obj("CameraRig", null, 0, 5, -12);
        // The follow script starts disabled, and its CameraObject is filled in two lines later
        // because the main camera is created only as a child of this rig.
        var deerFollow = With<SmoothFollowCSharpDeer>(rig, f => f.enabled = false);
        Camera mainCam = NewCamera("Main Camera", "MainCamera", Vector3.zero, false, rig.transform);
        With<AudioSource>(mainCam.gameObject);
        deerFollow.CameraObject = mainCam.transform;
        Camera cam2 = NewCamera("Camera_two", null, new Vector3(0, 3, -6), false);
        // The kill camera starts disabled; the soldiers, hunter, sniper, GamePlay and the
        // collision script all receive it as cam2.
        cam2.enabled = false;
        With<AudioSource>(cam2.gameObject);
        Camera animatedCam = NewCamera("AnimatedCam", null, new Vector3(0, 8, -8), false);
        animatedCam.enabled = false;
        Camera hud = HudCamera();

        // Templates: timers (tagged for the scripts that copy them), blood with its hit sound, the score popup.
        With<Timer>(Obj("Timer", tag: "Timer"));
        With<UnscaledTimer>(Obj("UnscaledTimer", tag: "UnscaledTimer"));
        // Templates are parked at y -50, well below the play area at y 0, where the player and
        // enemies stand.
        GameObject blood = Obj("Blood", null, 0, -50, 0);
        With<AudioSource>(blood);
        With<AS_SoundOnHit>(blood, s => s.Sounds = new[] { Clip("blood_hit") });
        TextMesh popup = Label("ScorePopup", null, 0, -50, "");
        // The popup's renderer is added disabled, so the template shows no text until a script
        // uses it.
        With<MeshRenderer>(popup.gameObject, r => r.enabled = false);
        With<setsortingorder>(popup.gameObject, s => s.sortingOrder = 10);

        // The player: the ape under its mover, with its weapon, arrow and health bar.
        GameObject player = Obj("Player", null, 0, 0, -5);
        // The ape is a child of Player: Player carries the mover (Gorrila), while the ape carries
        // the tag Ninja, the hunter layer and the combat scripts.
        GameObject ape = Obj("Ape", player.transform, tag: "Ninja");
        ApeBox(ape, new Vector3(1, 2, 1), new Vector3(0, 1, 0), false, "ShipsLayer_Hunter");
        ApeAnim(ape, "M_Idle");
        With<AudioSource>(ape);
        With<HeroCtrl>(ape, h => h.cam = rig);
        With<HeroCamera>(ape);
        GameObject apeMesh = Obj("ApeMesh", ape.transform);
        With<SkinnedMeshRenderer>(apeMesh);
        // PlayerTextures gets the mesh object and six blank textures, one array entry per slot.
        With<PlayerTextures>(ape, p => { p.NinjaMeshRenderers = new[] { apeMesh }; p.ninjaTextures = new Texture[] { new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D(), new Texture2D() }; });
        // Only the names of these clips are set; the clips hold no animation data.
        With<GorrilaAnimationSwitcher>(ape, s => s.RandomAnimationNames = new[] { new AnimationClip { name = "Idle Seating" }, new AnimationClip { name = "Chest Beat" } });
        GameObject weapon = Obj("Weapon", ape.transform, 0, 1, 1);
        // The weapon is a trigger 1 unit ahead of the ape at chest height, so it registers
        // overlaps without blocking movement.
        ApeBox(weapon, new Vector3(0.6f, 0.6f, 0.6f), Vector3.zero, true);
        With<WeaponCollider>(weapon);
        GameObject arrow = Obj("Arrow", ape.transform, 0, 3, 0);
        // The arrow is a small trigger 3 units above the ape.
        ApeBox(arrow, new Vector3(0.3f, 0.3f, 0.3f), Vector3.zero, true);
        With<ArrowCollisionDetection>(arrow);
        GameObject barHolder = Obj("PlayerHealthBar", ape.transform, 0, 2.5f, 0);
        GameObject playerHealth = SpriteObj("PlayerHealth", barHolder.transform).gameObject;
        GameObject healthBack = SpriteObj("HealthBarBack", barHolder.transform).gameObject;
        GameObject bullet = Obj("Bullet", null, 0, -50, 0);
        With<BulletScript>(bullet);
        // The bullet template's renderer starts off, so it stays hidden while parked below the
        // world.
        With<MeshRenderer>(bullet, r => r.enabled = false);

        // Where the ape starts on each level.
        GameObject starts = Obj("PlayerPositions");
        // Ten start points, Start1 to Start10, step 1 unit in x: i = 0 gives Start1 at (0, 0, -5),
        // the Player's own position, and i = 9 gives Start10 at (9, 0, -5).
        for (int i = 0; i < 10; i++) Obj("Start" + (i + 1), starts.transform, i, 0, -5);
        With<PlayerPositionController>(starts, p => p.player = player);

        // The map camera's height of 40 matches the height its follow script keeps above the
        // player.
        GameObject mapCamera = NewCamera("MapCamera", null, new Vector3(0, 40, 0), true).gameObject;
        With<SmoothFollowCSharp>(mapCamera, f => { f.target = player.transform; f.height = 40; });
        GameObject mapPlace = Obj("mapPlace", null, 0, 0, -40, "mapPlace");
        // mapPlace is a 4 by 2 by 4 trigger at z -40, tagged mapPlace.
        ApeBox(mapPlace, new Vector3(4, 2, 4), Vector3.zero, true);

        // The hunted animals walk their paths on the enemy layer.
        GameObject path = Obj("AnimalPath", null, -30, 0, 0);
        // The path root sits at x -30, so its nodes land at world (-30, 0, 0), (-30, 0, 30) and
        // (-30, 0, 60), the same spots where the three animals below stand.
        for (int i = 0; i < 3; i++) Obj("Node" + i, path.transform, 0, 0, i * 30);
        With<PathWay>(path);
        ApeAnimal("LION", -30, 0, "idle");
        ApeAnimal("Gorilla", -30, 30, "Idle Seating");
        ApeAnimal("Fox", -30, 60, "idle_eat");

        // HUD: score, pause, help, the objectives dialog, the input bridge, the dialogs.
        GameObject hudRoot = Obj("HUD", null, HudOrigin.x, 0, 0);
        Text scoreText = UiText("ScoreText", hudRoot.transform, "0");
        GameObject pauseButton = TapButton("PauseButton", hudRoot.transform, 7.5f, 4.2f).gameObject;
        // Help starts hidden. It is still passed to the soldiers, NewObjectiveScript and the
        // collision script as their help or hint button.
        GameObject helpButton = Inactive(TapButton("HelpButton", hudRoot.transform, 6f, 4.2f).gameObject);
        DialogButton upgradeHintButton = TapButton("UpgradeHintButton", hudRoot.transform, 4.5f, 4.2f);
        GameObject gameTimer = Inactive(Label("TimeDisplay", hudRoot.transform, -6, 4.2f, "").gameObject);
        GameObject indicator = Obj("DamageIndicator", hudRoot.transform, 0, 3);
        With<DamageIndicator>(indicator);
        SpriteObj("IndicatorSprite", indicator.transform);
        // The indicator is deactivated after its sprite child is added, so the sprite is hidden
        // along with it.
        indicator.SetActive(false);

        GameObject objectives = Obj("ObjectivesDialog", hudRoot.transform);
        Label("ObjectivesTitle", objectives.transform, 0, 3, "Objectives");
        var places = new GameObject[8];
        // Eight slots spaced 1.5 units apart: x runs -5, -3.5, -2, -0.5, 1, 2.5, 4, 5.5 at y 1.
        for (int i = 0; i < 8; i++) places[i] = Obj("Place" + (i + 1), objectives.transform, -5 + i * 1.5f, 1);
        // Each icon comes back hidden, with a count label under it; NewObjectiveScript receives
        // all five.
        GameObject soldierTarget = ApeTargetIcon("SoldierTarget", objectives.transform);
        GameObject ninjaTarget = ApeTargetIcon("NinjaTarget", objectives.transform);
        GameObject apeTarget = ApeTargetIcon("ApeTarget", objectives.transform);
        GameObject foxTarget = ApeTargetIcon("FoxTarget", objectives.transform);
        GameObject lionTarget = ApeTargetIcon("LionTarget", objectives.transform);
        GameObject playButton = TapButton("PlayButton", objectives.transform, 0, -2).gameObject;

        GameObject mobileUi = Obj("Mobile_ui", hudRoot.transform);
        GameObject stickBase = SpriteObj("JoystickBase", mobileUi.transform, -6, -3).gameObject;
        GameObject stick = SpriteObj("Joystick", stickBase.transform).gameObject;
        stick.tag = "Joystick";
        // The joystick gets the HUD camera object, the camera that renders the HUD layer it lives
        // on.
        With<JoyStick>(stick, j => j.cameraObject = hud.gameObject);
        GameObject attackButton = TapButton("AttackButton", mobileUi.transform, 6, -3).gameObject;
        GameObject powerButton = TapButton("PowerButton", mobileUi.transform, 4, -3).gameObject;
        With<fill_powerUp>(powerButton);
        GameObject touchPad = Obj("TouchPad", mobileUi.transform);
        With<mobileInputBridge>(mobileUi, m =>
        {
            // With returns the component it added, so the touch pad component is assigned straight
            // into the bridge.
            m.touchPad = With<UnityStandardAssets.CrossPlatformInput.TouchPad>(touchPad);
            m.btnAttackP = powerButton;
            m.careerModeButtons = new[] { attackButton, powerButton };
        });

        // The pause dialog sits at z -1, in front of the other HUD controls, and is built fully
        // before it is hidden.
        GameObject pauseDialog = Obj("PauseDialog", hudRoot.transform, 0, 0, -1);
        Label("PausedTitle", pauseDialog.transform, 0, 2, "Paused");
        GameObject restartButton = TapButton("RestartButton", pauseDialog.transform, -2.5f, 0).gameObject;
        GameObject resumeButton = TapButton("ResumeButton", pauseDialog.transform, 0, 0).gameObject;
        GameObject menuButton = TapButton("MainMenuButton", pauseDialog.transform, 2.5f, 0).gameObject;
        pauseDialog.SetActive(false);

        GameObject tutorial = SpriteObj("TutorialDialog", hudRoot.transform, 0, 1).gameObject;
        With<FlashText>(Label("TutorialText", tutorial.transform, 0, 0, "Move with the stick, hunt with the attack button").gameObject);
        // The tutorial text carries FlashText, and the whole dialog is hidden after that.
        tutorial.SetActive(false);

        GameObject achievementBg = SpriteObj("AchievementBg", hudRoot.transform, 0, 6).gameObject;
        TextMesh achievementLabel = Label("AchievementLabel", achievementBg.transform);

        // The upgrade hint and its not-enough-XP dialog; the in-game store is a placeholder screen here.
        GameObject hint = Obj("UpgradeHintDialog", hudRoot.transform, 0, 0, -2);
        // The store is an empty object that stays inactive; the hint script only gets a reference
        // to it.
        GameObject storeObject = Inactive(Obj("InGameStore", hudRoot.transform));
        GameObject notEnough = Obj("NotEnoughDialog", hint.transform);
        GameObject updateLabel = Label("UpdateLabel", hint.transform, 0, 2.5f, "Upgrade your ape").gameObject;
        // Five XP thresholds, from 0 to 10000, the same count as the five upgrade sprites given to
        // the hint script.
        With<XpPointScript>(hint, x => x.XpPoints = new float[] { 0, 1000, 3000, 6000, 10000 });
        With<UpgradeHintDialogScript>(hint, u =>
        {
            u.BuyButton = TapButton("BuyButton", hint.transform, -3, -2.5f);
            u.DismissButton = TapButton("NotNowButton", hint.transform, 3, -2.5f);
            u.EquipButton = TapButton("EquipButton", hint.transform, 0, -2.5f);
            u.XpText = Label("HintXpText", hint.transform, 0, 1);
            u.TotalXpText = Label("HintTotalXpText", hint.transform, 0, 0);
            u.UpdateLabelObject = updateLabel;
            u.ninjaSprites = Sprites("ape_upgrade_", 5, 0);
            u.selectedNinjaSprite = SpriteObj("UpgradeSprite", hint.transform, -3, 1).gameObject;
            // This works only because XpPointScript was added to the hint two lines earlier.
            u.xpPointScript = hint.GetComponent<XpPointScript>();
            // PlayerTextures was added to the ape above, so this lookup finds it.
            u.playerTextureScript = ape.GetComponent<PlayerTextures>();
            u.NotEnoughDialog = notEnough;
            u.dialog_dismissButton = TapButton("NotEnoughDismissButton", notEnough.transform, -2, -4);
            u.dialog_moreXpButton = TapButton("MoreXpButton", notEnough.transform, 2, -4);
            u.StoreSceneObject = storeObject;
        });
        // The hint is hidden only after all its buttons, labels and references exist.
        hint.SetActive(false);

        // Enemies: two soldiers, two enemy ninjas, a hunter (and the tiger that can strike him), a sniper.
        GameObject soldier1 = ApeSoldier("Soldier1", 30, 30, ape, mainCam, cam2, blood, popup, attackButton, helpButton, indicator);
        ApeSoldier("Soldier2", 60, 30, ape, mainCam, cam2, blood, popup, attackButton, helpButton, indicator);
        GameObject ninjas = Obj("EnemyNinjas");
        // Both enemy ninjas share one parent, and the collision script gets that parent's
        // transform.
        ApeEnemyNinja("EnemyNinja1", ninjas.transform, -60, 0, ape, blood, popup, scoreText);
        ApeEnemyNinja("EnemyNinja2", ninjas.transform, -60, 30, ape, blood, popup, scoreText);

        // The hunter is tagged hunt like the soldiers, but its waypoint script starts disabled,
        // unlike the animals' and soldiers'.
        GameObject hunter = Obj("Hunter", null, 60, 0, -30, "hunt");
        ApeBox(hunter, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
        ApeAnim(hunter, "Idle");
        With<Way_Points>(hunter, w => w.enabled = false);
        With<HunterScript>(hunter, h => { h.Gorrila_Object = ape; h.Cam2 = cam2; h.CamMain = mainCam; h.Blood = blood; });
        GameObject tiger = Obj("Tiger", null, 90, 0, -60);
        ApeBox(tiger, new Vector3(1, 1, 2), new Vector3(0, 0.5f, 0));
        // The tiger's body is kinematic, so physics does not move it and only code can.
        With<Rigidbody>(tiger, r => r.isKinematic = true);

        GameObject sniper = Obj("Sniper", null, 90, 0, 0);
        With<AudioSource>(sniper);
        ApeAnim(sniper, "Idle");
        GameObject muzzle = Obj("SniperMuzzle", sniper.transform, 0, 1.5f, 0.5f);
        GameObject sniperBullet = Obj("SniperBullet", null, 0, -50, 0);
        With<MeshRenderer>(sniperBullet, r => r.enabled = false);
        With<Soldier_Fire>(sniper, s =>
        {
            // Every target field of the sniper points at the ape or its mesh, and its bullet
            // starts parked and hidden below the world.
            s.actual_Bulet = sniperBullet; s.cube = muzzle; s.Wolf_Player = ape.transform; s.Wolf_ = ape; s.wolf_mesh = apeMesh.transform;
            s.player = player; s.cam1 = mainCam; s.cam2 = cam2; s.blood = blood; s.bulet_move_to = ape.transform;
        });

        // The life bar: it runs down with play time.
        GameObject lifeAndTime = Obj("life and time", hudRoot.transform, -5, 3.2f);
        GameObject blinking = Obj("BlinkingButton", hudRoot.transform, -5, 2.2f);
        TextMesh blink = Label("BlinkText", blinking.transform);
        // The blink sprite's renderer is off, and the whole blinking group is deactivated.
        SpriteObj("BlinkSprite", blink.transform).enabled = false;
        blinking.SetActive(false);
        GameObject lifeBar = SpriteObj("LifeBar", lifeAndTime.transform).gameObject;
        // HealthBar gets both the blinking group and its label.
        With<HealthBar>(lifeBar, h => { h.Blinking_Button = blinking; h.Blink = blink; });

        // The score object and the level controller.
        GameObject score = Obj("Score");
        With<ScoreScript>(score);
        GameObject controller = Obj("GameController", tag: "GameController");
        // The GamePlay component is kept in a variable because the collision script needs it as
        // gamePlayObjects.
        var gamePlay = With<GamePlay>(controller, g =>
        {
            g.goat = ape; g.scoreObject = score; g.timeObject = gameTimer; g.joyStick = stick; g.pauseButton = pauseButton;
            g.pauseDialouge = pauseDialog; g.tutorialDialouge = tutorial; g.camera = mainCam.gameObject; g.mapCamera = mapCamera;
            g.mapPlace = mapPlace; g.restartButton = restartButton; g.resumeButton = resumeButton; g.mainMenuButton = menuButton;
            g.wolfHitSound = Clip("hit"); g.hipoSound = Clip("hipo"); g.wolfSound = Clip("wolf"); g.beerSound = Clip("bear");
            g.deerSound = Clip("deer"); g.GorrilaSound = Clip("gorilla"); g.woodHit = Clip("wood"); g.lionSound = Clip("lion");
            g.zebraSound = Clip("zebra"); g.pantherSound = Clip("panther");
            g.BeetAnimationButton = attackButton; g.GorrilaObject = ape; g.MainCam = mainCam; g.cam2 = cam2;
            g.ObjectiveDialogue = objectives; g.player = player;
        });
        // NewObjectiveScript sits on the same controller object as GamePlay.
        With<NewObjectiveScript>(controller, n =>
        {
            n.Soldier = soldierTarget; n.Ninja = ninjaTarget; n.Fox = foxTarget; n.Lion = lionTarget; n.Ape = apeTarget;
            n.playButton = playButton; n.mapCamera = mapCamera; n.objectivesDialouge = objectives; n.gameTimer = gameTimer;
            n.player = player; n.ninjaObject = ape; n.helpButton = helpButton;
            n.place1 = places[0]; n.place2 = places[1]; n.place3 = places[2]; n.place4 = places[3];
            n.place5 = places[4]; n.place6 = places[5]; n.place7 = places[6]; n.place8 = places[7];
            n.pause_Dialog = pauseDialog; n.AchievementBg = achievementBg; n.AchivementLabelText = achievementLabel;
            // The hint object is inactive by now, but GetComponent still finds components on
            // inactive objects.
            n.upgradeHintDialog = hint.GetComponent<UpgradeHintDialogScript>(); n.upgradeHintButton = upgradeHintButton;
        });
        // The mover goes on Player, the parent, while the collision script goes on the ape child.
        With<Gorrila>(player, g =>
        {
            g.moveJoystickObject = stick; g.GorrilaObject = ape; g.cam1 = mainCam; g.cam2 = cam2; g.hunter = hunter;
            g.camera = mainCam.gameObject; g.clickSound = Clip("click");
        });
        With<GorrilaCollisionScript>(ape, c =>
        {
            c.gamePlayObjects = gamePlay; c.scoreObject = popup.gameObject; c.bullet = bullet; c.Blood = blood;
            c.cam1 = mainCam; c.cam2 = cam2; c.healthBarBack = healthBack; c.PlayerHealth = playerHealth;
            c.Health_Increasing_Animals_text = blink; c.Blinking_Button = blinking; c.fightButton = attackButton;
            c.AnimatedCam = animatedCam; c.FireSound = Clip("fire"); c.hintBtn = helpButton; c.scoretext2 = scoreText;
            c.Gorrilla_DeathSound = Clip("ape_death"); c.LionDeathSound = Clip("lion_death"); c.FoxDeathSound = Clip("fox_death");
            c.ApeDeathSound = Clip("gorilla_death"); c.NinjaAtackSound = Clip("ninja_attack");
            c.mapCamera = mapCamera; c.objectiveDialog = objectives; c.EnemyNinjaObject = ninjas.transform;
            c.TutorialTargetFollowObject1 = soldier1.transform;
        });
    }

    static GameObject ApeAnimal(string name, float x, float z, string idle)
    {
        // Animals are tagged Enemy, sit on ShipsLayer and get a 2-unit box raised 1 unit so it
        // rests on y 0.
        GameObject a = Obj(name, null, x, 0, z, "Enemy");
        ApeBox(a, new Vector3(2, 2, 2), new Vector3(0, 1, 0), false, "ShipsLayer");
        ApeAnim(a, idle);
        With<Way_Points>(a);
        return a;
    }

    static GameObject ApeTargetIcon(string name, Transform dialog)
    {
        GameObject icon = SpriteObj(name, dialog).gameObject;
        // The count label sits 0.8 units below its icon and is hidden along with it.
        Label(name + "Count", icon.transform, 0, -0.8f);
        icon.SetActive(false);
        return icon;
    }

    static GameObject ApeSoldier(string name, float x, float z, GameObject ape, Camera mainCam, Camera cam2, GameObject blood,
        TextMesh popup, GameObject attackButton, GameObject helpButton, GameObject indicator)
    {
        GameObject s = Obj(name, null, x, 0, z, "hunt");
        // A 180-degree turn about y makes the soldier face -z, toward the player's start at z -5.
        s.transform.rotation = Quaternion.Euler(0, 180, 0);
        GameObject bar = Obj("EnemyHealthbarObject", s.transform, 0, 2.5f, 0);
        SpriteObj("EnemyHealth", bar.transform);
        // The enemy health bar starts hidden.
        bar.SetActive(false);
        GameObject flash = Obj("MuzzleFlash", s.transform, 0, 1.5f, 0.5f);
        ApeBox(s, new Vector3(1, 2, 1), new Vector3(0, 1, 0));
        ApeAnim(s, "Pointing_standing");
        With<AudioSource>(s);
        With<Way_Points>(s);
        With<SoldierScript>(s, c =>
        {
            c.BeetAnimationButton = attackButton; c.MainCam = mainCam; c.cam2 = cam2; c.Blood = blood; c.GorrilaObject = ape;
            c.deadSound = Clip("soldier_death"); c.AttackSound = Clip("attack"); c.scoreObject = popup.gameObject;
            c.hintBtn = helpButton; c.scoretext = popup;
        });
        With<SoldierAI>(s, a =>
        {
            // The indicator transform is passed both as FireIndicator and as IndicatorObject.
            a.lookAtTarget = ape.transform; a.fireSound = Clip("gun_fire"); a.FireIndicator = indicator.transform;
            a.muzzleFlash = flash; a.IndicatorObject = indicator.transform;
        });
        return s;
    }

    static void ApeEnemyNinja(string name, Transform parent, float x, float z, GameObject ape, GameObject blood, TextMesh popup, Text scoreText)
    {
        // Enemy ninjas are tagged ENinja and get a 2-unit box on NinjaLayer, with a kinematic
        // body.
        GameObject n = Obj(name, parent, x, 0, z, "ENinja");
        GameObject bar = Obj("NinjaHealthBar", n.transform, 0, 2.5f, 0);
        GameObject health = SpriteObj("NinjaHealth", bar.transform).gameObject;
        GameObject sword = Obj("NinjaSword", n.transform, 0.8f, 1, 1.2f);
        // The sword is a thin trigger, and it is handed to ENinjaScript as the only entry in its
        // weapons array.
        ApeBox(sword, new Vector3(0.3f, 0.3f, 1f), Vector3.zero, true);
        ApeBox(n, new Vector3(2, 2, 2), new Vector3(0, 1, 0), false, "NinjaLayer");
        With<Rigidbody>(n, r => r.isKinematic = true);
        ApeAnim(n, "S_Idle");
        // The audio source is kept so the ninja script plays through this same component.
        AudioSource audio = With<AudioSource>(n);
        With<NinjaAreaHandler>(n, h => h.healthBar = bar);
        With<ENinjaScript>(n, e =>
        {
            e.PlayerNinja = ape; e.Enemyweapons = new[] { sword }; e.EnemyHealth = health; e.Blood = blood;
            e.scoreObject = popup.gameObject; e.scoretext = scoreText; e.audioScorceGmObj = audio;
            e.ninClip = new[] { Clip("ninja_shout1"), Clip("ninja_shout2") }; e.deathAudioClip = Clip("ninja_death");
        });
    }

    // ---- Game Over ----

    static void BuildApeGameOver()
    {
        Camera cam = MenuCamera();
        GameObject root = Obj("GameOverScreen", null, HudOrigin.x, 0, 0);
        // The three result panels and the loading label start hidden.
        GameObject crash = Inactive(Label("CrashPanel", root.transform, 0, 3, "Game over").gameObject);
        GameObject timeUp = Inactive(Label("TimeUpPanel", root.transform, 0, 3, "Time up").gameObject);
        GameObject complete = Inactive(Label("LevelCompletePanel", root.transform, 0, 3, "Level complete").gameObject);
        SpriteObj("LevelComplete", root.transform, 0, 2);
        GameObject loading = Inactive(Label("Loading", root.transform, 0, 0, "Loading...").gameObject);
        TextMesh xp = Label("XpText", root.transform, -3, 1, "0");
        TextMesh time = Label("TimeText", root.transform, 0, 1);
        TextMesh level = Label("LevelText", root.transform, 3, 1);

        GameObject buttons = Obj("Buttons", root.transform);
        GameObject restart = ApeGameOverButton("RestartButton", buttons.transform, -3, -3);
        GameObject menu = ApeGameOverButton("MainMenuButton", buttons.transform, 0, -3);
        GameObject next = ApeGameOverButton("NextButton", buttons.transform, 3, -3);
        // PlaceNext and PlaceRestart sit at the same positions as the Next and Restart buttons.
        GameObject placeNext = Obj("PlaceNext", buttons.transform, 3, -3);
        GameObject placeRestart = Obj("PlaceRestart", buttons.transform, -3, -3);
        DialogButton removeAds = TapButton("RemoveAdsButton", root.transform, 7, 4);

        GameObject rate = Obj("RateDialog", root.transform, 0, 0, -1);
        Label("RateText", rate.transform, 0, 1.5f, "Enjoying the hunt? Rate us!");
        GameObject yes = ApeGameOverButton("YesButton", rate.transform, -2, -1);
        GameObject no = ApeGameOverButton("NoButton", rate.transform, 2, -1);
        GameObject cross = ApeGameOverButton("CrossButton", rate.transform, 4, 2);
        // The rate dialog is hidden after its yes, no and cross buttons exist.
        rate.SetActive(false);

        GameObject alert = Obj("AlertDialog", root.transform, 0, 0, -1);
        Label("AlertText", alert.transform, 0, 2.5f, "Try a stronger weapon");
        SpriteRenderer icon = SpriteObj("WeaponIcon", alert.transform, 0, 1.5f);
        DialogButton notNow = TapButton("AlertNotNowButton", alert.transform, -2, 0.5f);
        DialogButton gotIt = TapButton("AlertGotItButton", alert.transform, 2, 0.5f);

        GameObject achievementBg = SpriteObj("AchievementBg", root.transform, -6, -1).gameObject;
        TextMesh achievementText = Label("AchievementText", achievementBg.transform);
        TextMesh rank = Label("RankLabel", achievementBg.transform, 0, -0.8f);

        With<GameOverScript>(Obj("GameOverManager"), g =>
        {
            g.crash = crash; g.timeUp = timeUp; g.levelComplete = complete; g.alertDialog = alert; g.iconRenderer = icon;
            // Five weapon icons are made from the weapon_icon_ prefix.
            g.alertNotNowButton = notNow; g.alertGotItButton = gotIt; g.weaponsIcons = Sprites("weapon_icon_", 5, 0);
            g.buttons = buttons; g.restartButton = restart; g.mainMenuButton = menu; g.nextButton = next; g.removeadsButton = removeAds;
            g.loading = loading; g.xpPointsText = xp; g.timeTxt = time.gameObject; g.levelTxt = level.gameObject;
            g.dialog = rate; g.dialogYesButton = yes; g.dialogNoButton = no; g.camera = cam.gameObject;
            g.levelCompleteClip = Clip("level_complete"); g.gameOverClip = Clip("game_over"); g.clciksound = Clip("click");
            g.AchievementBg = achievementBg; g.AchievementText = achievementText; g.RankLabel = rank;
            g.placeNext = placeNext; g.placeRestart = placeRestart; g.Cross_Btn = cross;
        });
    }

    /// <summary>A Game Over button: a sprite with a collider, which GameOverScript's own ray finds, and BtnScript.</summary>
    static GameObject ApeGameOverButton(string name, Transform parent, float x, float y)
    {
        GameObject b = SpriteObj(name, parent, x, y).gameObject;
        // The collider also gives the host's tap a target, since it aims at the collider's bounds
        // center.
        With<BoxCollider>(b);
        With<BtnScript>(b);
        return b;
    }

    // ---- the intro scenes ----

    static void BuildViewScene()
    {
        // The intro camera is tagged MainCamera and sits at (0, 2, -8), facing the tiger at the
        // origin.
        Camera cam = NewCamera("Main Camera", "MainCamera", new Vector3(0, 2, -8), false);
        With<AudioSource>(cam.gameObject);
        GameObject tiger = Obj("Tiger");
        // The tiger's single clip is given a length of 6 seconds.
        ApeAnim(tiger, "Walk_Stalk", 6f);
        With<ViewScene>(Obj("ViewScene"), v => { v.Tiger = tiger; v.pantherSound = Clip("panther"); });
    }

    static void BuildSkipText()
    {
        MenuCamera();
        GameObject root = Obj("Intro", null, HudOrigin.x, 0, 0);
        Label("Story", root.transform, 0, 2, "The hunters took the forest. The ape takes it back.");
        GameObject loading = Inactive(Label("Loading", root.transform, 0, 0, "Loading...").gameObject);
        TextMesh skip = Label("Skip", root.transform, 6, -4, "Skip");
        // The Skip label gets a box collider, so both ray hits and the host's tap have a shape to
        // find.
        With<BoxCollider>(skip.gameObject);
        With<Skip_Text>(skip.gameObject, s => s.loading = loading);
    }
}
