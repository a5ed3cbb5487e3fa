/*
 * Dialog that shows the ninja upgrade the current level requires and lets the player buy it with
 * XP or equip it. ShowCurrentUpgradeHint must run before any button is used, because it sets the
 * required level and the hint button reference that the listeners read. Buying deducts XP, marks
 * upgrade_levelN as owned and then equips through EquipButtonClickListener, which saves
 * selected_upgrade_level, refreshes the textures and closes the dialog. When XP is short, a
 * not-enough dialog opens, and its more-XP button shows the store as an overlay by setting
 * StoreScene.CallbackLevelName. The "Mobile_ui" object is hidden while the dialog is open and
 * shown again on equip or dismiss.
 */
using System;
using UnityEngine;
using SoltadexUtils;

public class UpgradeHintDialogScript : MonoBehaviour 
{
    public DialogButton BuyButton;
    public DialogButton DismissButton;
    public DialogButton EquipButton;
    public TextMesh XpText;
    public TextMesh TotalXpText;
    public GameObject UpdateLabelObject;
    
	public Sprite[] ninjaSprites;
    public GameObject selectedNinjaSprite;
    public XpPointScript xpPointScript;
    public PlayerTextures playerTextureScript;

    public GameObject NotEnoughDialog;
    public DialogButton dialog_dismissButton;
    public DialogButton dialog_moreXpButton;
    public GameObject StoreSceneObject;
    

    private int requiredNinjaUpgradeLevel;
    /// <summary>
    /// Indexed by Level - 1: levels 1–2 need upgrade 0, levels 3–4 need 1, and so on up to levels
    /// 9–10, which need 4; only levels 1 through 10 have an entry.
    /// </summary>
    private int[] requiredNinjaArray = { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };
    private GameObject mobileUIObject;
    private int currentNinjaUpgradeLevel;
    private bool isRequiredNinjaUnlocked;
    private GameObject UpgradeHintButton;

    private void OnEnable()
    {
        
        if (mobileUIObject) {
            mobileUIObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
    }

    void OnBecameVisible() {
        Debug.Log("OnApplication Focus Changed ");
        // Reruns OnEnable so the mobile UI is hidden again whenever the renderer becomes visible.
        OnEnable(); 
    }

    private void Awake()
    {
        NotEnoughDialog.SetActive(false);
        StoreSceneObject.SetActive(false);
        // If no active object has this name, the field stays null and every later null check skips
        // it.
        mobileUIObject = GameObject.Find("Mobile_ui");    
    }

    private void Start()
    {
        // Subscribed in Start, which runs once, so the handlers are not added twice.
        BuyButton.TouchDown_Click_Event += new Action<GameObject>(BuyButtonClickListener);
        DismissButton.TouchDown_Click_Event += new Action<GameObject>(DismissButtonClickListener);
        EquipButton.TouchDown_Click_Event += new Action<GameObject>(EquipButtonClickListener);
        dialog_dismissButton.TouchDown_Click_Event += new Action<GameObject>(Dialog_DismissButtonClickListerner);
        dialog_moreXpButton.TouchDown_Click_Event += new Action<GameObject>(Dialog_MoreButtonClickListerner);
    }

    public void Dialog_MoreButtonClickListerner(GameObject sender)
    {
        // "GamePlayNew2" makes the store's back button hide the store root instead of loading a
        // scene.
        StoreScene.CallbackLevelName = "GamePlayNew2";
        NotEnoughDialog.SetActive(false);
        UpgradeHintButton.SetActive(true);
        StoreSceneObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    public void Dialog_DismissButtonClickListerner(GameObject sender)
    {
        NotEnoughDialog.SetActive(false);
    }

    void Update()
    {
        // Rewritten every frame so that XP bought in the store overlay shows up without reopening
        // the dialog.
        TotalXpText.text = PlayerPrefs.GetInt("total_xp") + "";
    }

    public void ShowCurrentUpgradeHint(GameObject selected)
    {
        if (PlayerPrefs.GetInt("Level") > 0)
        {
            // Example: Level 3 gives index 2, so the required upgrade is 1 and the owned flag is
            // read from "upgrade_level1".
            requiredNinjaUpgradeLevel = requiredNinjaArray[PlayerPrefs.GetInt("Level") - 1];
            currentNinjaUpgradeLevel = PlayerPrefs.GetInt("selected_upgrade_level");
            isRequiredNinjaUnlocked = PlayerPrefs.GetInt("upgrade_level" + requiredNinjaUpgradeLevel) == 1 ? true : false;

            UpgradeHintButton = selected;
            selectedNinjaSprite.GetComponent<SpriteRenderer>().sprite = ninjaSprites[requiredNinjaUpgradeLevel];
            XpText.text = "" + xpPointScript.XpPoints[requiredNinjaUpgradeLevel];

            // The equipped upgrade is below the requirement: owned upgrades offer Equip, and the
            // rest offer Buy.
            if (currentNinjaUpgradeLevel < requiredNinjaUpgradeLevel)
            {
                UpgradeHintButton.SetActive(true);
                if (isRequiredNinjaUnlocked)
                {
                    BuyButton.gameObject.SetActive(false);
                    EquipButton.gameObject.SetActive(true);
                    EquipButton.Normal();
                }
                else
                {
                    EquipButton.gameObject.SetActive(false);
                    BuyButton.gameObject.SetActive(true);
                }
            }
            else // if currentNinjaUpgradeLevel >= requiredNinjaUpgradeLevel
            {
                BuyButton.gameObject.SetActive(false);
                EquipButton.gameObject.SetActive(true);

                // Equal means the required ninja is already equipped; a higher equipped level
                // leaves Equip in its normal state, so the player can switch down to it.
                if (currentNinjaUpgradeLevel == requiredNinjaUpgradeLevel)
                {
                    UpdateLabelObject.SetActive(false);
                    EquipButton.Selected();
                }
                else
                {
                    EquipButton.Normal();
                }

                UpgradeHintButton.SetActive(false);
            }
        }
    }

    public void EquipButtonClickListener(GameObject sender)
    {
        PlayerPrefs.SetInt("selected_upgrade_level", requiredNinjaUpgradeLevel);
        PlayerPrefs.Save();
        playerTextureScript.UpdateNinjaTextures();
        
        if (EquipButton) {
            EquipButton.gameObject.SetActive(true);
            EquipButton.Selected();
        }
        if (UpgradeHintButton) {
            UpgradeHintButton.SetActive(false);
        }
        if (mobileUIObject) {
            mobileUIObject.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }

    public void BuyButtonClickListener(GameObject sender)
    {
        Debug.Log(PlayerPrefs.GetInt("total_xp") + "    " + xpPointScript.XpPoints[requiredNinjaUpgradeLevel]);
        if (PlayerPrefs.GetInt("total_xp") >= xpPointScript.XpPoints[requiredNinjaUpgradeLevel])
        {
            // XP is spent and ownership recorded before equipping, and both are saved together.
            PlayerPrefs.SetInt("total_xp", PlayerPrefs.GetInt("total_xp") - (int)xpPointScript.XpPoints[requiredNinjaUpgradeLevel]);
            PlayerPrefs.SetInt("upgrade_level" + requiredNinjaUpgradeLevel, 1);
            PlayerPrefs.Save();
            // Re-hides the mobile UI, but the equip call that follows shows it again and
            // deactivates this dialog.
            OnEnable();
            BuyButton.gameObject.SetActive(false);
            // Passing null is accepted because the listener never reads its sender.
            EquipButtonClickListener(null);
            UpdateLabelObject.SetActive(false);
        }
        else
        {
            NotEnoughDialog.SetActive(true);
        }
    }

    public void DismissButtonClickListener(GameObject sender)
    {
        if (mobileUIObject) {
            mobileUIObject.SetActive(true);
        }
        this.gameObject.SetActive(false);
    }
}
