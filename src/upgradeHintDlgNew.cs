/*
 * Upgrade prompt that, on Start, works out the upgrade required for the saved level, hides itself
 * if that upgrade is already equipped, surpassed or owned, and fills the ninja image and XP texts.
 * onButtonClick dispatches on button name strings: "btnUpgrade" spends XP, unlocks and selects the
 * upgrade, then refreshes the player's textures; "btnNotNow" simply closes the prompt.
 */
using UnityEngine;
using UnityEngine.UI;



public class upgradeHintDlgNew : MonoBehaviour
{
    
	public NinjaGamePlayManager gameManager;
	public  GameObject NotEnoughDialog;
	public Sprite[] ninjaSprites;
    public XpPointScript xpPointScript;
    /// <summary>
    /// Same level-to-upgrade mapping as the other upgrade dialog; public static, so it is shared
    /// and visible to other classes.
    /// </summary>
    public static int[] upgradeRequiredInLevelArray = { 0, 0, 1, 1, 2, 2, 3, 3, 4, 4 };
    
    private int requiredNinjaUpgradeLevel;
    private int currentNinjaUpgradeLevel;
    private bool isRequiredNinjaUnlocked;
    private GameObject UpgradeHintButton;

    public Image ninjaImg;
    public Text textBtnXpText;
	public Text totalXP;
	public GameObject PLayer;
	// Use this for initialization
	void Start ()
	{
		ShowCurrentUpgradeHint();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    public void onButtonClick(string btnName)
    {
        // Any other name falls through the switch and does nothing.
        switch (btnName)
        {
            case "btnUpgrade":
				Debug.Log (PlayerPrefs.GetInt ("total_xp") + "    " + xpPointScript.XpPoints [requiredNinjaUpgradeLevel]);
				if (PlayerPrefs.GetInt ("total_xp") >= xpPointScript.XpPoints [requiredNinjaUpgradeLevel]) {
					PlayerPrefs.SetInt ("total_xp", PlayerPrefs.GetInt ("total_xp") - (int)xpPointScript.XpPoints [requiredNinjaUpgradeLevel]);
					PlayerPrefs.SetInt ("upgrade_level" + requiredNinjaUpgradeLevel, 1);
					// Buying here also equips the upgrade directly, without a separate equip step.
					PlayerPrefs.SetInt ("selected_upgrade_level", requiredNinjaUpgradeLevel);
					PlayerPrefs.Save ();
					PLayer.GetComponent<PlayerTextures> ().UpdateNinjaTextures ();
					this.gameObject.SetActive (false);
				} else {
					// Insufficient XP leaves the prompt open and only shows the not-enough dialog.
					NotEnoughDialog.SetActive (true);
				}
                break;
            case "btnNotNow":
                this.gameObject.SetActive(false);
                break;
        }
    }
    public void ShowCurrentUpgradeHint()
    {
        if (PlayerPrefs.GetInt("Level") > 0)
        {
            requiredNinjaUpgradeLevel = upgradeRequiredInLevelArray[PlayerPrefs.GetInt("Level") - 1];
            currentNinjaUpgradeLevel = PlayerPrefs.GetInt("selected_upgrade_level");
            isRequiredNinjaUnlocked = PlayerPrefs.GetInt("upgrade_level" + requiredNinjaUpgradeLevel) == 1 ? true : false;

            if (currentNinjaUpgradeLevel >= requiredNinjaUpgradeLevel || isRequiredNinjaUnlocked)
            {
                // Deactivating does not return early, so the image and texts below are still
                // filled in.
                this.gameObject.SetActive(false);
            }
            ninjaImg.overrideSprite = ninjaSprites[requiredNinjaUpgradeLevel];
            textBtnXpText.text = "" + xpPointScript.XpPoints[requiredNinjaUpgradeLevel];
			totalXP.text = "" + PlayerPrefs.GetInt("total_xp");
        }
    }
}
