/*
 * Drives the ninja upgrade screen. currentUpgradeLevel chooses the sprite, skin texture, weapon
 * mesh, XP price and stat bars on display, and the left and right buttons move it within the
 * number of textures. Unlocks are stored as "upgrade_levelN" keys set to 1, and the equipped level
 * as "selected_upgrade_level"; Toggle and ShowHideButtons read these to show the XP button, the
 * equip button or the equipped label. Levels are unlocked by spending stored "total_xp", by the
 * cash button, or by purchase callbacks that set several keys at once and then equip and redraw.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NinjaUpgradeScript : MonoBehaviour {

	public static string GA_SceneName = "Ninja Selection";
	/// <summary>
	/// Health multiplier per upgrade level, rising from 1 at level 0 to 2 at level 5.
	/// </summary>
	public static float[] PlayerUpgradeHealthMultiplier = {1,1.2f,1.4f,1.6f,1.8f,2f};
	public static float[][] HealthEffectWeaponValues = {
		new float[] {10,20,30,40,50,60,70,80,90,100},
		new float[] {10,20,30,40,50,60,70,80,90,100},
		new float[] {10,20,30,40,50,60,70,80,90,100},
		new float[] {10,20,30,40,50,60,70,80,90,100},
		new float[] {10,20,30,40,50,60,70,80,90,100}
	};
	public InAppConsoli inappconsoliObject;
	public AnimationClip[] NinjaAnimations;

	public Animation NinjaAnim;
	XpPointScript xpPointScript;
	public GameObject[] NinjaMeshRenderers;
	/// <summary>
	/// Stat values per upgrade level on a 0 to 100 scale, valid for indices 0 to 5. Toggle
	/// multiplies them by percentage to get each bar's target x scale.
	/// </summary>
	int[] Attack = {10,25,35,50,60,72};
	int[] Damage = {15,20,35,45,65,80};
	int[] Defence = {10,20,35,45,60,82};

	public TextMesh xptext,cashtext,text_total_xp;
	public DialogButton RightButton;
	public DialogButton LeftButton;
	public DialogButton BackButton;

	/// <summary>
	/// Replaced in Start by the number of ninja textures; it is the exclusive upper bound when
	/// browsing levels.
	/// </summary>
	public int totalUpgradeLevels = 5;
	public int currentUpgradeLevel;
	public DialogButton FullUpgradeButton;
	public DialogButton EquipButton;
	public DialogButton XPButton;
	public DialogButton CashButton;
	public DialogButton NextButton;
	public DialogButton BuyOfferButton1;
	public DialogButton BuyOfferButton2;

	public Transform EquippedLabel;
	public Texture2D[] ninjaTextures;
	public Transform AttackBar;
	public Transform DamageBar;
	public Transform DefenceBar;
	public static float PlayerHealth;

	public Sprite[] sprites;
	public SpriteRenderer levelNoSprite;
	public AudioClip clickSound;
	/// <summary>
	/// Bar x scale per stat point: one hundredth of DamageBar's starting x scale. If that scale is
	/// 2, this is 0.02, and a stat of 100 restores the full width of 2.
	/// </summary>
	float percentage;
	public GameObject NotEnoughDialog;
	public DialogButton BuyMoreXpButton;
	public DialogButton DismissButton;
	public GameObject[] weaponsInHand;


	void OnEnable()
	{
		// Subscribed only while enabled and removed in OnDisable, so purchase results reach this
		// screen only while it is active.
		InAppConsoli.InappSuccess += OnSuccessfullMarketPurchase;
		text_total_xp.text = PlayerPrefs.GetInt("total_xp") + "";
	}

	void OnDisable()
	{
		InAppConsoli.InappSuccess -= OnSuccessfullMarketPurchase;
	}

	// Use this for initialization
	void Start () {

		inappconsoliObject = GameObject.FindGameObjectWithTag ("InappConsoli").GetComponent<InAppConsoli> ();
		// Browsing starts at the equipped level. Level 0 is marked unlocked on every start so the
		// base ninja can always be equipped.
		currentUpgradeLevel = PlayerPrefs.GetInt("selected_upgrade_level",0);
		PlayerPrefs.SetInt("upgrade_level" + 0, 1);
		PlayerPrefs.Save();
		NotEnoughDialog.SetActive(false);
		xpPointScript = transform.GetComponent<XpPointScript> ();
		RightButton.TouchDown_Click_Event += RightButtonClickEvent;
		LeftButton.TouchDown_Click_Event += LeftButtonClickEvent;
		BackButton.TouchDown_Click_Event += BackButtonClickEvent;
		EquipButton.TouchDown_Click_Event += EquipButtonClickEvent;
		NextButton.TouchDown_Click_Event += NextButtonClickEvent;
		FullUpgradeButton.TouchDown_Click_Event += FullUpgradeButtonClickListener;
		BuyOfferButton1.TouchDown_Click_Event += BuyOfferButton1_ClickEventListener;
		BuyOfferButton2.TouchDown_Click_Event += BuyOfferButton2_ClickEventListener;
		BuyMoreXpButton.TouchDown_Click_Event += BuyMoreXpButtonClickListener;
		DismissButton.TouchDown_Click_Event += DismissButtonClickListener;
		XPButton.TouchDown_Click_Event += XPButtonClickEventListener;
		CashButton.TouchDown_Click_Event += CashButtonClickEventListener;
		totalUpgradeLevels = ninjaTextures.Length;
		percentage = DamageBar.transform.localScale.x/100;
		// Toggle needs xpPointScript and percentage, so it must run after both are set.
		Toggle ();
		// Loops the full-upgrade button's first child between its current alpha and 0 over 0.4
		// seconds in a ping-pong.
		iTween.FadeTo (FullUpgradeButton.transform.GetChild(0).gameObject, iTween.Hash ("alpha", 0, "time", 0.4f, "looptype", iTween.LoopType.pingPong));
	}

	/// <summary>
	/// Applies unlocks for a finished purchase according to the product id, then equips and
	/// redraws. Ids that match none of the three constants are ignored.
	/// </summary>
	public void OnSuccessfullMarketPurchase(string pid) {
		if (Application.platform == RuntimePlatform.Android){
			
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}

		if(pid == GameConstants.string_Tag_For_InApp_Full_Ninja_Upgrade)
		{
			Debug.Log("****FUll Ninjaaaa Upgrade******");

			// Unlock keys 0 through 9 are all set, along with the remove-ads flag.
			for(int i=0;i<10;i++)
			{
				PlayerPrefs.SetInt("upgrade_level" + i , 1);
			}
			PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
			PlayerPrefs.Save();

			Debug.Log("* ******** NinjaUpgradeScene: FullNinjaUpgrade() and RemoveAds() Unlocked: " + pid);

			// Passing null is fine because the equip handler does not use its sender. It saves
			// level 5 as selected and redraws.
			currentUpgradeLevel = 5;
			EquipButtonClickEvent (null);
			Toggle();
		}
		else if(pid == GameConstants.string_Tag_For_InApp_Offer1) {
			PlayerPrefs.SetInt("upgrade_level" + 1, 1);
			PlayerPrefs.SetInt("upgrade_level" + 2, 1);
			// Offer 1 also unlocks the star weapon, stored under the enum value's name. This
			// branch has no Save call of its own; EquipButtonClickEvent saves right after.
			PlayerPrefs.SetInt(NewControl.WeaponState.star.ToString(), 1);

			currentUpgradeLevel = 2;
			EquipButtonClickEvent (null);
			Toggle();
			Debug.Log("**** StoreScene *****    Purchasing Offer 1 ");
		}
        else if (pid == GameConstants.string_Tag_For_InApp_Offer2)
		{
			PlayerPrefs.SetInt("upgrade_level" + 1, 1);
			PlayerPrefs.SetInt("upgrade_level" + 2, 1);
			PlayerPrefs.SetInt("upgrade_level" + 3, 1);
			PlayerPrefs.SetInt(NewControl.WeaponState.Bow.ToString(), 1);
			PlayerPrefs.SetInt(NewControl.WeaponState.two_handed_swords.ToString(), 1);

			currentUpgradeLevel = 3;
			EquipButtonClickEvent (null);
			Debug.Log("**** StoreScene *****    Purchased_Offer_2_NinjaUpgradeScene ");
			Toggle();
		}
	}

	/// <summary>
	/// Purchase and restore go through the same handler, so a restore applies the same unlocks
	/// again.
	/// </summary>
	public void PurchaseSuccessfullEvent(string pid) {
		OnSuccessfullMarketPurchase(pid);
	}

	public void RestoreSuccessfullEvent(string pid) {
		PurchaseSuccessfullEvent(pid);
	}

	public void BuyMoreXpButtonClickListener(GameObject sender){
		if (Application.platform == RuntimePlatform.Android){
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}
		// Tells the store which scene to return to, before loading it.
		StoreScene.CallbackLevelName="Mainmenu2";
		SceneManager.LoadScene("StoreScene");
	}

	public void DismissButtonClickListener(GameObject sender){
		if (Application.platform == RuntimePlatform.Android){
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}
		NotEnoughDialog.SetActive(false);
	}

	public void RightButtonClickEvent(GameObject sender)
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		currentUpgradeLevel++;
		// Keeps the index within 0 to totalUpgradeLevels - 1; with 6 textures, pressing right at 5
		// stays at 5.
		currentUpgradeLevel = Mathf.Clamp (currentUpgradeLevel, 0, totalUpgradeLevels - 1);
		Toggle ();
	}

	public void LeftButtonClickEvent(GameObject sender)
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		currentUpgradeLevel--;
		currentUpgradeLevel = Mathf.Clamp (currentUpgradeLevel, 0, totalUpgradeLevels - 1);
		Toggle ();
	}
	public void NextButtonClickEvent(GameObject sender)
	{
		if (Application.platform == RuntimePlatform.Android){
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);

		SceneManager.LoadScene("weaponSelect");
	}


	/// <summary>
	/// Redraws the screen for currentUpgradeLevel. ShowHideButtons runs first and hides the
	/// equipped label, so the check after it can switch to the label when this level is the one
	/// equipped.
	/// </summary>
	private void Toggle ()
	{
		levelNoSprite.sprite = sprites[currentUpgradeLevel];
		EquipButton.gameObject.SetActive(true);
		ShowHideButtons ();
		xptext.text = xpPointScript.XpPoints [currentUpgradeLevel] + "";
		if (currentUpgradeLevel == PlayerPrefs.GetInt("selected_upgrade_level"))
		{
			EquippedLabel.gameObject.SetActive(true);
			EquipButton.gameObject.SetActive(false);
		}

		for (int i = 0; i < NinjaMeshRenderers.Length; i++)
		NinjaMeshRenderers[i].GetComponent<Renderer>().material.mainTexture = ninjaTextures[currentUpgradeLevel];
		// Hides the first six weapon meshes, using the skinned renderer if there is one and the
		// plain MeshRenderer otherwise, then shows only the current level's mesh. weaponsInHand
		// needs at least six entries.
		for(int i = 0; i < 6; i++)
		{
			SkinnedMeshRenderer rend = weaponsInHand[i].GetComponent<SkinnedMeshRenderer>();
			if(rend != null)
				rend.enabled = false;
			else
				weaponsInHand[i].GetComponent<MeshRenderer>().enabled = false;
		}

		SkinnedMeshRenderer skin = weaponsInHand[currentUpgradeLevel].GetComponent<SkinnedMeshRenderer>();
		if(skin != null)
			skin.enabled = true;
		else
			weaponsInHand[currentUpgradeLevel].GetComponent<MeshRenderer>().enabled = true;

		// Tweens each bar's x scale over 0.5 seconds; with percentage 0.02, an Attack of 50 ends
		// at 1.0.
		iTween.ScaleTo (AttackBar.gameObject, iTween.Hash ("x", Attack [currentUpgradeLevel] * percentage,
			"time", 0.5, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (DamageBar.gameObject, iTween.Hash ("x", Damage [currentUpgradeLevel] * percentage,
			"time", 0.5, "easetype", iTween.EaseType.linear));
		iTween.ScaleTo (DefenceBar.gameObject, iTween.Hash ("x", Defence [currentUpgradeLevel] * percentage,
			"time", 0.5, "easetype", iTween.EaseType.linear));

	}

	private void ShowHideButtons ()
	{
		text_total_xp.text = PlayerPrefs.GetInt("total_xp") + "";
		// Only a stored value of exactly 1 counts as unlocked; a missing key reads as 0.
		bool isUnlocked = PlayerPrefs.GetInt("upgrade_level" + currentUpgradeLevel) == 1;
		XPButton.gameObject.SetActive(!isUnlocked);
		EquippedLabel.gameObject.SetActive(false);
		EquipButton.gameObject.SetActive(isUnlocked);
	}

	public void BackButtonClickEvent(GameObject sender)
	{
		if (Application.platform == RuntimePlatform.Android){
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		SceneManager.LoadScene("Mainmenu2");
	}

	public void EquipButtonClickEvent(GameObject sender)
	{
		if (Application.platform == RuntimePlatform.Android){
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		PlayerPrefs.SetInt("selected_upgrade_level",currentUpgradeLevel);
		PlayerPrefs.Save();
		Toggle ();
	}

	public void XPButtonClickEventListener(GameObject sender)
	{
		if (Application.platform == RuntimePlatform.Android){
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
		// Buys only when the price is no more than the stored total; a price of 300 against 300
		// stored succeeds and leaves 0.
		if (xpPointScript.XpPoints [currentUpgradeLevel] > PlayerPrefs.GetInt("total_xp"))
		{
			if (Application.platform == RuntimePlatform.Android){
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
			}
			NotEnoughDialog.SetActive(true);
		}
		else
		{
			if (Application.platform == RuntimePlatform.Android){
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer){
			}
			// Deducts the price, unlocks and equips under one Save, then sets the label and
			// buttons directly without redrawing the skin or bars.
			PlayerPrefs.SetInt("total_xp",PlayerPrefs.GetInt("total_xp") - (int)xpPointScript.XpPoints [currentUpgradeLevel]);
			PlayerPrefs.SetInt ("upgrade_level" + currentUpgradeLevel, 1);
			PlayerPrefs.SetInt ("selected_upgrade_level", currentUpgradeLevel);
			PlayerPrefs.Save ();
			ShowHideButtons ();
			EquippedLabel.gameObject.SetActive (true);
			EquipButton.gameObject.SetActive (false);
		}
	}

	public void CashButtonClickEventListener(GameObject sender)
	{
		// Unlocks and equips the current level with no currency check or deduction, then updates
		// the buttons the same way the XP path does.
		PlayerPrefs.SetInt("upgrade_level" + currentUpgradeLevel,1);
		PlayerPrefs.SetInt("selected_upgrade_level",currentUpgradeLevel);
		PlayerPrefs.Save();
		ShowHideButtons ();
		EquippedLabel.gameObject.SetActive(true);
		EquipButton.gameObject.SetActive(false);
	}

	public void FullUpgradeButtonClickListener(GameObject sender)
	{
		if (Application.platform == RuntimePlatform.Android){
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}
		Debug.Log("****FUllUpgrade******");
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        // Only starts the purchase. The unlocks are applied in OnSuccessfullMarketPurchase when
        // the success event arrives.
        IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Full_Ninja_Upgrade);
	}

	public void BuyOfferButton1_ClickEventListener(GameObject sender){
        if (Application.platform == RuntimePlatform.Android){
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer){
        }
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Offer1);
		Debug.Log("offer1 BUyProduct***********");
	}

	public void BuyOfferButton2_ClickEventListener (GameObject sender)
	{
		if (Application.platform == RuntimePlatform.Android){
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}
		Camera.main.GetComponent<AudioSource>().PlayOneShot(clickSound);
        IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Offer2);
	
	}
}
