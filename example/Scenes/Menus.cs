// The menu screens' scenes: ninja upgrade, weapon selection, mission (region) selection, store, main
// menu (daily reward, rate us, native ads), ranks and level selection. Prices, sprites and the product
// catalog are placeholders set once here; art is blank.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Registers seven menu scenes by name; each builder sets up a menu camera, creates its objects
    /// under one root, and fills one screen script's fields inside the setup action it passes to
    /// With. The upgrade and weapon screens share the not-enough-XP dialog and the full-upgrade
    /// button helpers, built before the script so the same instances reach its fields. StoreUi
    /// refills the billing plugin's catalog through FillCatalog and then reads that catalog back to
    /// make one button per XP pack, so the fill must come first. StoreUi is public because the
    /// mission scene reuses it for its in-game store.
    /// </summary>
    static partial void RegisterMenus()
    {
        Add("NinjaUpgradeScene", NinjaUpgradeScene);
        Add("weaponSelect", WeaponSelect);
        Add("RegionSelection", RegionSelection);
        // The store has no builder method: camera, then a canvas object, then StoreUi puts the
        // StoreScene component and its buttons on that same canvas.
        Add("StoreScene", () => { MenuCamera(); GameObject canvas = Obj("StoreCanvas"); With<Canvas>(canvas); StoreUi(canvas); });
        Add("Mainmenu2", Mainmenu2);
        Add("RankManager", RankScene);
        // Level selection is only a camera and one object carrying LevelSelectionScript, with no
        // fields set here.
        Add("Level Selection", () => { MenuCamera(); With<LevelSelectionScript>(Obj("LevelSelection")); });
    }

    /// <summary>The not-enough-XP dialog with its Buy more XP and Dismiss buttons.</summary>
    static GameObject NotEnoughDialog(Transform screen, out DialogButton buyMore, out DialogButton dismiss)
    {
        // The dialog sprite is placed at (0, 1.5) under the screen, and its text and buttons are
        // its children, so they move and hide with it.
        GameObject dialog = SpriteObj("NotEnoughDialog", screen, 0, 1.5f).gameObject;
        // The z offset is added after SpriteObj places the dialog, which keeps its x and y and
        // shifts only its depth by 2 along -z.
        dialog.transform.localPosition += new Vector3(0, 0, -2);
        Label("NotEnoughText", dialog.transform, 0, 0.5f, "Not enough XP");
        // Both buttons go back through out parameters, so the caller can hand these exact
        // instances to its screen script.
        buyMore = TapButton("BuyMoreXpButton", dialog.transform, -1.5f, -1);
        dismiss = TapButton("DismissButton", dialog.transform, 1.5f, -1);
        return dialog;
    }

    /// <summary>A full-upgrade button with the glow child that the screens fade.</summary>
    static DialogButton FullUpgrade(Transform screen, float x, float y)
    {
        // Each call creates a fresh button, so each screen gets its own full-upgrade button and
        // glow.
        DialogButton b = TapButton("FullUpgradeButton", screen, x, y);
        // The glow is a child of the button's transform, so it follows the button's position and
        // active state.
        SpriteObj("FullUpgradeGlow", b.transform);
        return b;
    }

    /// <summary>
    /// Builds the ninja upgrade screen: the ninja preview with six hand weapons and six textures,
    /// the price labels, the navigation and buy buttons, the stat bars and the not-enough-XP
    /// dialog, all handed to one NinjaUpgradeScript.
    /// </summary>
    static void NinjaUpgradeScene()
    {
        MenuCamera();
        // The in-app object is created before the screen, at the scene root, and carries the tag
        // InappConsoli.
        With<InAppConsoli>(Obj("InAppConsoli", tag: "InappConsoli"));
        GameObject screen = Obj("NinjaUpgrade", null, HudOrigin.x, HudOrigin.y);
        Transform t = screen.transform;
        // Six XP thresholds starting at 0; they line up with the six hand weapons, six textures
        // and six level sprites built below, so adding a level means growing all of these
        // together.
        With<XpPointScript>(screen, x => x.XpPoints = new float[] { 0, 1000, 2500, 5000, 8000, 12000 });

        GameObject ninja = Obj("Ninja", t, -4, -1, 5);
        // The same two-element array is stored on the script at s.NinjaMeshRenderers, so the body
        // is index 0 and the head index 1.
        var renderers = new[] { Obj("NinjaBody", ninja.transform), Obj("NinjaHead", ninja.transform) };
        foreach (GameObject r in renderers) With<SkinnedMeshRenderer>(r);
        var hands = new GameObject[6];
        // Hand weapon names are 1-based: index 0 is HandWeapon1 and index 5 is HandWeapon6.
        for (int i = 0; i < 6; i++) With<MeshRenderer>(hands[i] = Obj("HandWeapon" + (i + 1), ninja.transform));
        var textures = new Texture2D[6];
        // The textures carry only names, NinjaTexture1 to NinjaTexture6, in the same order as the
        // hand weapons.
        for (int i = 0; i < 6; i++) textures[i] = new Texture2D { name = "NinjaTexture" + (i + 1) };

        DialogButton buyMore, dismiss;
        // Built before the script's setup action so the dialog and its two buttons can be assigned
        // to the script's fields below.
        GameObject dialog = NotEnoughDialog(t, out buyMore, out dismiss);
        // Created outside the setup action so the same deactivated button is the one stored in
        // CashButton.
        DialogButton cash = TapButton("CashButton", t, 6, -3.5f);
        cash.gameObject.SetActive(false); // the cash price is not sold in this version: the button is off in the scene

        // Every label and button is created inside this action and parented to t, so the script's
        // fields and the scene objects are set in one pass.
        With<NinjaUpgradeScript>(screen, s =>
        {
            s.NinjaAnim = With<Animation>(ninja);
            s.NinjaMeshRenderers = renderers;
            s.weaponsInHand = hands;
            s.ninjaTextures = textures;
            s.xptext = Label("XpPrice", t, 5, -1);
            s.cashtext = Label("CashPrice", t, 6, -2.8f);
            s.text_total_xp = Label("TotalXp", t, 4, 4.5f);
            s.RightButton = TapButton("RightButton", t, -2, 0);
            s.LeftButton = TapButton("LeftButton", t, -6, 0);
            s.BackButton = TapButton("BackButton", t, -7.5f, 4.2f);
            s.NextButton = TapButton("NextButton", t, 7.5f, -4.2f);
            s.EquipButton = TapButton("EquipButton", t, 3, -2.5f);
            s.XPButton = TapButton("XPButton", t, 5, -2.5f);
            s.CashButton = cash;
            s.FullUpgradeButton = FullUpgrade(t, 4, 2);
            s.BuyOfferButton1 = TapButton("Offer1Button", t, 2, 3.5f);
            s.BuyOfferButton2 = TapButton("Offer2Button", t, 6, 3.5f);
            s.EquippedLabel = SpriteObj("Equipped", t, 3, -1.5f).transform;
            s.AttackBar = SpriteObj("AttackBar", t, 4, 0.8f).transform;
            s.DamageBar = SpriteObj("DamageBar", t, 4, 0.3f).transform;
            s.DefenceBar = SpriteObj("DefenceBar", t, 4, -0.2f).transform;
            // All three bars get the same 3 by 0.2 scale; they share x 4 and sit 0.5 apart in y
            // (0.8, 0.3, -0.2).
            foreach (Transform bar in new[] { s.AttackBar, s.DamageBar, s.DefenceBar }) bar.localScale = new Vector3(3, 0.2f, 1);
            // Six level sprites, one for each XP threshold set at the top of this method.
            s.sprites = Sprites("UpgradeLevel", 6);
            // The level number sprite sits above the ninja preview at (-4, 3), and the ninja is at
            // (-4, -1).
            s.levelNoSprite = SpriteObj("LevelNo", t, -4, 3);
            s.clickSound = Clip("click");
            s.NotEnoughDialog = dialog;
            s.BuyMoreXpButton = buyMore;
            s.DismissButton = dismiss;
        });
    }

    /// <summary>
    /// Builds the weapon selection screen. It follows the ninja upgrade screen's layout, with five
    /// weapon sprites instead of a 3D ninja, a damage bar only, and no XP threshold object.
    /// </summary>
    static void WeaponSelect()
    {
        MenuCamera();
        GameObject screen = Obj("WeaponSelect", null, HudOrigin.x, HudOrigin.y);
        Transform t = screen.transform;
        string[] names = { "Kamas", "Sword", "Stars", "TwoSwords", "Bow" }; // in WeaponUpgradeScript.weaponStates' order
        var weapons = new GameObject[5];
        // All five weapon sprites are created at the same spot (-4, 0), stacked on top of each
        // other rather than laid out side by side.
        for (int i = 0; i < 5; i++) weapons[i] = SpriteObj(names[i], t, -4, 0).gameObject;
        DialogButton buyMore, dismiss;
        // The dialog comes from the same helper as on the ninja screen, so both screens share its
        // layout and button positions.
        GameObject dialog = NotEnoughDialog(t, out buyMore, out dismiss);
        With<WeaponUpgradeScript>(screen, s =>
        {
            s.allWeapons = weapons;
            s.xptext = Label("XpPrice", t, 5, -1);
            s.text_total_xp = Label("TotalXp", t, 4, 4.5f);
            s.RightButton = TapButton("RightButton", t, -2, 0);
            s.LeftButton = TapButton("LeftButton", t, -6, 0);
            s.BackButton = TapButton("BackButton", t, -7.5f, 4.2f);
            s.NextButton = TapButton("NextButton", t, 7.5f, -4.2f);
            s.XPButton = TapButton("XPButton", t, 5, -2.5f);
            s.FullUpgradeButton = FullUpgrade(t, 4, 2);
            s.EquippedLabel = SpriteObj("Equipped", t, 3, -1.5f).transform;
            s.DamageBar = SpriteObj("DamageBar", t, 4, 0.3f).transform;
            // Only the damage bar is scaled here; it gets the same 3 by 0.2 size as the ninja
            // screen's bars.
            s.DamageBar.localScale = new Vector3(3, 0.2f, 1);
            // Five level sprites here, against six on the ninja upgrade screen.
            s.sprites = Sprites("WeaponLevel", 5);
            s.levelNoSprite = SpriteObj("LevelNo", t, -4, 3);
            s.clickSound = Clip("click");
            s.NotEnoughDialog = dialog;
            s.BuyMoreXpButton = buyMore;
            s.DismissButton = dismiss;
        });
    }

    /// <summary>
    /// Builds the mission map: five region panels, each with five numbered level pins, plus the
    /// unlocked and locked side panels. All of it is wired into RegionSelectionScript.
    /// </summary>
    static void RegionSelection()
    {
        MenuCamera();
        // The click sound source is a separate root object and is not assigned to the script here.
        With<AudioSource>(Obj("ButtonClickAudioSource"));
        GameObject screen = Obj("RegionSelection", null, HudOrigin.x, HudOrigin.y);
        Transform t = screen.transform;

        // The region strip is its own root object, not a child of the screen, so it can be moved
        // without moving the side panels and buttons.
        GameObject regions = Obj("Regions", null, HudOrigin.x, HudOrigin.y);
        for (int i = 0; i < 5; i++)
        {
            // Regions are 20 units apart on x: Region1 at 0, Region3 at 40, Region5 at 80. Each
            // 16-wide collider leaves a 4-unit gap to the next region.
            SpriteRenderer region = SpriteObj("Region" + (i + 1), regions.transform, 20 * i, 0.5f);
            // Regions sit 2 units further along +z than their placed position, while the level
            // buttons move 1 unit along -z, so they are at different depths.
            region.transform.localPosition += new Vector3(0, 0, 2);
            // The 16 by 7 box gives each region a clickable area that covers its five level
            // buttons, which span x -6 to 6.
            With<BoxCollider>(region.gameObject, c => c.size = new Vector3(16, 7, 1));
            With<Region>(region.gameObject);
            for (int j = 0; j < 5; j++)
            {
                // Level buttons are 3 units apart from x -6, so j = 0..4 gives -6, -3, 0, 3, 6.
                // The names combine both indices, for example Region2Level3 for i = 1, j = 2.
                DialogButton level = TapButton("Region" + (i + 1) + "Level" + (j + 1), region.transform, -6 + 3 * j, -2.5f);
                level.transform.localPosition += new Vector3(0, 0, -1);
                // The label shows the 1-based level number, for example "3" for j = 2.
                Label("Number", level.transform, 0, 0, (j + 1) + "");
                // The pin sits 0.6 above the button's centre and is a child of the button, so it
                // moves with it.
                SpriteObj("Pin", level.transform, 0, 0.6f);
            }
        }

        GameObject panel = Obj("UnlockedPanel", t, 4.5f, 0);
        GameObject images = Obj("ObjectiveImages", panel.transform, 0, 2);
        // The five objective images start inactive under ObjectiveImages.
        for (int i = 0; i < 5; i++) SpriteObj("Target" + (i + 1), images.transform).gameObject.SetActive(false);
        // The locked panel is placed at the same (4.5, 0) as the unlocked panel; they overlap.
        GameObject locked = Obj("LockedPanel", t, 4.5f, 0);
        Label("LockedText", locked.transform, 0, 0, "Locked");

        With<RegionSelectionScript>(screen, s =>
        {
            s.totalXpPointsText = Label("TotalXp", t, 4, 4.5f);
            s.StartMissionButton = TapButton("StartButton", t, 6.5f, -4.2f);
            s.BackButton = TapButton("BackButton", t, -7.5f, 4.2f);
            s.StoreButton = TapButton("StoreButton", t, 7.5f, 4.2f);
            s.RightPanelLayer = panel.transform;
            s.RightPanelLayerLocked = locked.transform;
            s.RegionsParentObject = regions;
            s.missionText = Label("MissionText", panel.transform, 0, 3.5f);
            // Three pin sprites in the order open, done, locked.
            s.pinPointSprites = new[] { NewSprite("PinOpen"), NewSprite("PinDone"), NewSprite("PinLocked") };
            // Four sets of five recommendation sprites: weapon, weapon OK, ninja and ninja OK.
            s.recommendedWeaponSpriteArray = Sprites("Weapon", 5);
            s.recommendedWeaponSpriteOkArray = Sprites("WeaponOk", 5);
            s.recommendedNinjaSpriteArray = Sprites("Ninja", 5);
            s.recommendedNinjaSpriteOkArray = Sprites("NinjaOk", 5);
            s.recommendedWeaponSprite = SpriteObj("RecommendedWeapon", panel.transform, -1, -3);
            s.recommendedNinjaSprite = SpriteObj("RecommendedNinja", panel.transform, 1, -3);
            s.mainObjectiveImageList = images.transform;
            s.mainObjectiveMessageText = Label("MainObjective", panel.transform, 0, 0.5f);
            s.subObjectiveMessageText = Label("SubObjective", panel.transform, 0, -1);
        });
    }

    /// <summary>The billing plugin's product catalog, as set on its scene object: the XP packs
    /// (the fourth and fifth also remove ads), then the other products.</summary>
    static void FillCatalog()
    {
        // The catalog is four parallel lists on the plugin instance, and entry i in each list
        // describes the same product.
        IAPPlugin p = IAPPlugin.GetInstance();
        // All four lists are cleared together, so each StoreUi call rebuilds the same 14 entries
        // instead of appending duplicates.
        p.skuListAndroid.Clear(); p.CategoryNameAndroid.Clear(); p.purchaseTypeAndroid.Clear(); p.amountAndroid.Clear();
        // Adding through this one action keeps the four lists the same length and in the same
        // order.
        Action<string, string, IAPPlugin.PurchaseTypeEnum, float> add = (sku, category, type, amount) =>
        {
            p.skuListAndroid.Add(sku); p.CategoryNameAndroid.Add(category); p.purchaseTypeAndroid.Add(type); p.amountAndroid.Add(amount);
        };
        string[] packs = { "one", "two", "three", "four", "five" };
        float[] xp = { 1000, 2500, 5000, 10000, 20000 };
        // Pack names are joined onto a fixed prefix: i = 3 gives the SKU ending in xp_pack_four,
        // with amount 10000, category Cash and type Consumable.
        for (int i = 0; i < 5; i++) add("com.ape.revenge.xp_pack_" + packs[i], "Cash", IAPPlugin.PurchaseTypeEnum.Consumable, xp[i]);
        // Non-consumable products carry amount 0, so only Cash and Ammo entries have a meaningful
        // amount.
        add(GameConstants.string_Tag_For_InApp_Remove_Ads_Preference, "RemoveAds", IAPPlugin.PurchaseTypeEnum.NonConsumable, 0);
        add(GameConstants.string_Tag_For_InApp_Full_Ninja_Upgrade, "Upgrade", IAPPlugin.PurchaseTypeEnum.NonConsumable, 0);
        add(GameConstants.string_Tag_For_InApp_Full_Weapon_Upgrade, "Upgrade", IAPPlugin.PurchaseTypeEnum.NonConsumable, 0);
        add(GameConstants.string_Tag_For_InApp_Offer1, "Offer", IAPPlugin.PurchaseTypeEnum.NonConsumable, 0);
        add(GameConstants.string_Tag_For_InApp_Offer2, "Offer", IAPPlugin.PurchaseTypeEnum.NonConsumable, 0);
        // Ammo packs are consumable, and their amount is the count: 30 or 60 arrows, 50 or 100
        // shurikens.
        add(GameConstants.string_Tag_For_InApp_Buy_30_Arrows, "Ammo", IAPPlugin.PurchaseTypeEnum.Consumable, 30);
        add(GameConstants.string_Tag_For_InApp_Buy_60_Arrows, "Ammo", IAPPlugin.PurchaseTypeEnum.Consumable, 60);
        add(GameConstants.string_Tag_For_InApp_Buy_50_Shurikens, "Ammo", IAPPlugin.PurchaseTypeEnum.Consumable, 50);
        add(GameConstants.string_Tag_For_InApp_Buy_100_Shurikens, "Ammo", IAPPlugin.PurchaseTypeEnum.Consumable, 100);
    }

    /// <summary>The store's screen on root (a uGUI canvas): total XP, one button a product bound to
    /// OnScrollViewItemClickEvent, and StoreBackButton bound to BackButtonClickListener. The StoreScene
    /// scene builds it on its canvas; the in-game store of GamePlayNew2 can build it on its own root
    /// (Back hides the root there) and set mobileUIObject.</summary>
    public static StoreScene StoreUi(GameObject root)
    {
        // Must run before the XP button loop below, which reads the lists this fills.
        FillCatalog();
        Transform t = root.transform;
        // The XP text is created before the StoreScene component so it can be passed in during
        // setup.
        Text xp = UiText("XpText", t);
        AudioSource click = With<AudioSource>(Obj("ButtonClickAudio", t));
        // The returned StoreScene is captured by every button action below, and the caller gets it
        // back.
        StoreScene store = With<StoreScene>(root, s => { s.XpText = xp; s.buttonClickAudio = click; });
        string[] names = { "RemoveAds", "FullNinjaUpgrade", "Offer1", "Offer2" };
        string[] ids = { GameConstants.string_Tag_For_InApp_Remove_Ads_Preference, GameConstants.string_Tag_For_InApp_Full_Ninja_Upgrade,
            GameConstants.string_Tag_For_InApp_Offer1, GameConstants.string_Tag_For_InApp_Offer2 };
        // Four fixed product buttons, named BuyRemoveAds, BuyFullNinjaUpgrade, BuyOffer1 and
        // BuyOffer2, each sending its SKU from ids at the same index.
        for (int i = 0; i < names.Length; i++)
        {
            // Copying ids[i] into a per-iteration local makes each action keep its own SKU.
            // Capturing i would read it after the loop, when it equals 4 and is out of range.
            string id = ids[i];
            UiButton("Buy" + names[i], t, () => store.OnScrollViewItemClickEvent(id));
        }
        IAPPlugin p = IAPPlugin.GetInstance();
        // Walks the catalog FillCatalog just built, so there is one XP button for each of the five
        // Cash entries.
        for (int i = 0; i < p.skuListAndroid.Count; i++)
        {
            // Only Cash entries get a button here; the other products are covered by the fixed
            // buttons above or not shown.
            if (p.CategoryNameAndroid[i] != "Cash") continue;
            string id = p.skuListAndroid[i];
            // The button name uses the amount, for example BuyXp2500 for the second pack, and the
            // action sends that entry's SKU.
            Button b = UiButton("BuyXp" + p.amountAndroid[i], t, () => store.OnScrollViewItemClickEvent(id));
            // The label reads the same amount, for example "2500 XP".
            UiText("Amount", b.transform, p.amountAndroid[i] + " XP");
        }
        // Created last, so the back button follows all product buttons under root.
        UiButton("StoreBackButton", t, store.BackButtonClickListener);
        return store;
    }

    /// <summary>The daily reward's test switch, which the host sets through the environment variable
    /// DAILY_REWARD_TEST_DATE (a day of the test month): without it the dialog looks for the network.</summary>
    static void SetDailyRewardTestMode(DailyReward reward)
    {
        // TryParse fails on a missing variable (null) or non-numeric text, and then the reward
        // stays in its normal mode.
        int date;
        if (!int.TryParse(Environment.GetEnvironmentVariable("DAILY_REWARD_TEST_DATE"), out date)) return;
        // With DAILY_REWARD_TEST_DATE=12, test mode turns on with testingDate 12.
        reward.enableTestMode = true;
        reward.testingDate = date;
    }

    /// <summary>
    /// Builds the main menu on one canvas: the seven-day daily reward, the rate-us dialog, and two
    /// native ad panels.
    /// </summary>
    static void Mainmenu2()
    {
        // The camera is kept because its AudioSource is passed to the rate-us dialog below.
        Camera cam = MenuCamera();
        GameObject canvas = Obj("Canvas");
        With<Canvas>(canvas);
        Transform c = canvas.transform;

        GameObject rewardObj = Obj("DailyReward", c);
        DailyReward reward = rewardObj.AddComponent<DailyReward>();
        // Test mode is applied right after the component is added, before its sprites and day
        // buttons are set.
        SetDailyRewardTestMode(reward);
        var days = new Sprite[7][];
        for (int d = 0; d < 7; d++)
            days[d] = new[] { NewSprite("Day" + (d + 1) + "Claim"), NewSprite("Day" + (d + 1) + "Claimed"), NewSprite("Day" + (d + 1) + "Waiting") };
        reward.day1Sprites = days[0]; reward.day2Sprites = days[1]; reward.day3Sprites = days[2]; reward.day4Sprites = days[3];
        reward.day5Sprites = days[4]; reward.day6Sprites = days[5]; reward.day7Sprites = days[6];
        // The Image array is sized to seven here and filled by the loop, one entry per day button.
        reward.img_days = new Image[7];
        for (int d = 0; d < 7; d++)
        {
            // info is declared before the button because the click action captures the variable.
            // It is assigned on the next line, so a click passes the real TaggingInfo, not null.
            TaggingInfo info = null;
            Button day = UiButton("Day" + (d + 1), rewardObj.transform, () => reward.claimReward(info));
            info = With<TaggingInfo>(day.gameObject);
            // The same Image is stored on the tag and in img_days, so both point at the button's
            // own image.
            info.image = reward.img_days[d] = day.GetComponent<Image>();
            // The index is 0-based: Day1 has zbIndex 0 and Day7 has 6.
            info.zbIndex = d;
        }

        // The dialog uses the camera's AudioSource and the click clip, with the prompt text given
        // here.
        RateUsDialog(Obj("RateUsDialog", c), cam.GetComponent<AudioSource>(), "click", "Enjoying the game? Rate us!");

        GameObject admob = Obj("AdmobNativeAd", c);
        // RectTransform and CanvasRenderer are added before the ad component, so the ad object is
        // a UI element on the canvas when it is added.
        With<RectTransform>(admob); With<CanvasRenderer>(admob);
        With<AdmobNativeAd>(admob);

        GameObject fb = Obj("FacebookNativeAd", c);
        With<RectTransform>(fb); With<CanvasRenderer>(fb);
        Transform f = fb.transform;
        With<FacebookNativeAd>(fb, a =>
        {
            a.advertiserName = UiText("AdvertiserName", f); a.socialContext = UiText("SocialContext", f);
            a.body = UiText("Body", f); a.sponsored = UiText("Sponsored", f); a.status = UiText("Status", f);
            a.mediaView = UiImage("MediaView", f).gameObject; a.iconImage = UiImage("IconImage", f).gameObject;
            // The call-to-action button is created with a null click action; nothing is bound to
            // it here.
            a.callToActionButton = UiButton("CallToAction", f, null);
        });
    }

    /// <summary>
    /// Builds the rank screen: ten rank sprites in two rows of five, each with a title and a
    /// description, driven by RankManager.
    /// </summary>
    static void RankScene()
    {
        MenuCamera();
        GameObject ranks = Obj("Ranks", null, HudOrigin.x, HudOrigin.y);
        for (int i = 0; i < 10; i++)
        {
            // Rank i goes to x = -6 + 3 * (i % 5) and to row y 2 for i < 5, otherwise -1.5. For
            // example i = 7 is at (0, -1.5). Every rank starts with the RankLocked sprite.
            SpriteRenderer rank = SpriteObj("Rank" + (i + 1), ranks.transform, -6 + 3 * (i % 5), i < 5 ? 2 : -1.5f, "RankLocked");
            SpriteObj("Rank" + (i + 1) + "Title", rank.transform, 0, -0.8f);
            GameObject text = Label("Rank" + (i + 1) + "Description", rank.transform, 0, -1.3f).gameObject;
            // The MeshRenderer is put on the description label's object.
            With<MeshRenderer>(text);
        }
        // The back button has no parent, so its x is offset from HudOrigin.x here, unlike the
        // other screens, which place buttons relative to their screen's transform.
        DialogButton back = TapButton("BackButton", null, HudOrigin.x - 7.5f, 4.2f);
        With<RankManager>(ranks, r =>
        {
            r.BackButton = back;
            r.clickSound = Clip("click");
            r.selectedSprite = NewSprite("RankSelected");
            // The locked colour is a dark grey (0.4, 0.4, 0.4), and the unlocked colour a gold (1,
            // 0.8, 0.2).
            r.lockedColor = new Color(0.4f, 0.4f, 0.4f);
            r.unlockedColor = new Color(1f, 0.8f, 0.2f);
        });
    }
}
