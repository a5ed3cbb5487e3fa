/*
 * Fills and runs the pause, level-complete and level-failed panel. When enabled, it reads the
 * saved level and the game manager's stats. It then sets the title, enemy picture, quote and
 * counters, and picks which buttons show from mWindowMode. mWindowMode must hold the wanted mode
 * before the object is enabled, since OnEnable reads it there. The complete and failed modes may
 * also open a rate prompt, a weapon alert or an interstitial ad, each gated by stored preferences
 * and static flags in GameConstants. Buttons report by name to onButtonClicked, and purchase
 * events record the remove-ads choice that every ad check here reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pauseScreenNew : MonoBehaviour
{
    public enum windowMode
    {
        PAUSE_WINDOW,
        COMPLETE_WINDOW,
        FAILED_WINDOW
    }

    /// <summary>
    /// Indexed by level number minus one, like the per-level sprite arrays below, so level 1 uses
    /// entry 0.
    /// </summary>
    string[] enemyNames = new string[] { "JUAN CAPONE", "STEERSPIKE", "COUNT CLADIUS", "HICTER BROTHERS", "CARLOS FALCONE" };

    /// <summary>
    /// Set by showAlertDialog; -1 means there is no next weapon to offer.
    /// </summary>
    private int nextWeaponIndex = -1;

    public NinjaGamePlayManager gameManager;

    /// <summary>
    /// Found by object name in Start and played by most button handlers.
    /// </summary>
    AudioSource buttonClickSoundObject;

    public windowMode mWindowMode;

    public GameObject miniMapObject;

    [Space(30)]
    public GameObject windowTitle;

    public GameObject xpValTotal;

    [Space(30)]
    public GameObject enemyPicture;

    public GameObject enemyPictureCross;

    public GameObject enemyName;

    [Space(30)]
    public GameObject quoteText;

    [Space(30)]
    public GameObject timeLapsedValue;
    public GameObject xpEarnedValue;
    public GameObject guardsKilledValue;

    public GameObject majorTargetsKilledValue;

    [Space(50)]
    public Sprite titlePause;
    public Sprite titleCompleted;
    public Sprite titleFailed;

    [Space(30)]
    public Sprite[] txtPausedQuote;
    public Sprite[] txtCompletedQuote;
    public Sprite[] txtFailedQuote;

    [Space(30)]
    public Sprite[] enemyPicturesColor;
    public Sprite[] enemyPicturesBW;

    [Space(30)]
    public GameObject btnMenu;

    public GameObject btnRestart;
    public GameObject btnResume;
    public GameObject btnNext;
    [Space(30)]
    public GameObject rateUsDlg;
    public GameObject alertDlg;

    [Space(20)]
    public GameObject StoreSceneObject;

    /// <summary>
    /// Saved level, adjusted and clamped to at least 1 in OnEnable; it indexes the name, picture
    /// and quote arrays.
    /// </summary>
    int levelNumber;

    void Start()
    {
        Time.timeScale = 1;
        // Needs an object with exactly this name in the scene, or GetComponent is called on null.
        buttonClickSoundObject = GameObject.Find("ButtonClickSoundObject").GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        // The minimap stays hidden while the panel is up; Resume turns it back on.
        miniMapObject.SetActive(false);

        // A level that was never saved reads as 1.
        levelNumber = PlayerPrefs.GetInt ("Level",1);
		// On the complete screen the stored level is one past the level just finished, unless that
		// was the last level, which does not advance it: step back to label the finished level.
		if (mWindowMode == windowMode.COMPLETE_WINDOW && levelNumber > gameManager.LevelNumber + 1) {
			levelNumber--;
		}
		if (levelNumber < 1)
			levelNumber = 1;

        // The stats are read from the manager found by the GameController tag, not through the
        // gameManager field.
        xpValTotal.GetComponent<Text>().text = "" + GameObject.FindGameObjectWithTag("GameController").GetComponent<NinjaGamePlayManager>().totalXP;
        enemyName.GetComponent<Text>().text = enemyNames[levelNumber - 1];

        // Shows minutes and two-digit seconds, e.g. 3 and 7 become "3:07".
        timeLapsedValue.GetComponent<Text>().text = "" + GameConstants.mm + ":" + GameConstants.ss.ToString("00");

        xpEarnedValue.GetComponent<Text>().text = "" + GameObject.FindGameObjectWithTag("GameController").GetComponent<NinjaGamePlayManager>().currentLevelXP;

        guardsKilledValue.GetComponent<Text>().text = "" + GameObject.FindGameObjectWithTag("GameController").GetComponent<NinjaGamePlayManager>().noOfGuardsKilled();

        majorTargetsKilledValue.GetComponent<Text>().text = "" + GameObject.FindGameObjectWithTag("GameController").GetComponent<NinjaGamePlayManager>().noOfEnemiesKilled();

        switch (mWindowMode)
        {
            case windowMode.PAUSE_WINDOW:
                windowTitle.GetComponent<Image>().sprite = titlePause;
                enemyPicture.GetComponent<Image>().sprite = enemyPicturesColor[levelNumber - 1];
                enemyPictureCross.SetActive(false);
                quoteText.GetComponent<Image>().sprite = txtPausedQuote[levelNumber - 1];

                // Sets the static paused flag that the Menu and Restart handlers test later when
                // deciding on an ad.
                GameConstants.isGamePaused = true;
				timeLapsedValue.transform.parent.gameObject.SetActive (true);
                btnMenu.SetActive(true);
                btnRestart.SetActive(true);
                btnResume.SetActive(true);
                btnNext.SetActive(false);
                break;
            case windowMode.COMPLETE_WINDOW:
                windowTitle.GetComponent<Image>().sprite = titleCompleted;
                enemyPicture.GetComponent<Image>().sprite = enemyPicturesBW[levelNumber - 1];
                enemyPictureCross.SetActive(true);
                quoteText.GetComponent<Image>().sprite = txtCompletedQuote[levelNumber - 1];
				// Hides the whole elapsed-time row, so only the pause view shows the time.
				timeLapsedValue.transform.parent.gameObject.SetActive (false);
                btnMenu.SetActive(true);
                btnRestart.SetActive(true);
                btnResume.SetActive(false);
                btnNext.SetActive(true);
                showRateUsDlg();
                // The interstitial shows at most once while isGameOverAdShown stays false, and
                // never once the remove-ads preference is 1.
                if (!GameConstants.isGameOverAdShown && PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
                {
                    ConsoliAds.Instance.ShowInterstitial(3);
                    GameConstants.isGameOverAdShown = true;
                }
                break;
            case windowMode.FAILED_WINDOW:
                windowTitle.GetComponent<Image>().sprite = titleFailed;
                enemyPicture.GetComponent<Image>().sprite = enemyPicturesColor[levelNumber - 1];
                enemyPictureCross.SetActive(false);
                // The failed quote is always the first entry, whatever the level.
                quoteText.GetComponent<Image>().sprite = txtFailedQuote[0];
				timeLapsedValue.transform.parent.gameObject.SetActive (false);
                btnMenu.SetActive(true);
                btnRestart.SetActive(true);
                btnResume.SetActive(false);
                btnNext.SetActive(false);
                // With Next hidden, Restart is moved into Next's spot on the panel.
                btnRestart.transform.localPosition = btnNext.transform.localPosition;
                showRateUsDlg();
                showAlertDialog();
                Debug.Log(GameConstants.isGameOverAdShown);
                if (!GameConstants.isGameOverAdShown && PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
                {
                    // In this branch the ad is skipped when no ad instance exists, but the shown
                    // flag is still set.
                    if(ConsoliAds.Instance!=null)
                        ConsoliAds.Instance.ShowInterstitial(2);
                    GameConstants.isGameOverAdShown = true;
                }
                break;
        }
    }

    /// <summary>
    /// Both success events route into OnSuccessfullMarketPurchase, so a restored purchase is
    /// handled the same as a new one.
    /// </summary>
    public void PurchaseSuccessfullEvent(string pid)
    {
        OnSuccessfullMarketPurchase(pid);
    }

    public void RestoreSuccessfullEvent(string pid)
    {
        PurchaseSuccessfullEvent(pid);
    }

    public void OnSuccessfullMarketPurchase(string pid)
    {
        // Only the remove-ads product id is acted on; other ids are ignored. Storing 1 turns off
        // every ad check in this class.
        if (pid == GameConstants.string_Tag_For_InApp_Remove_Ads_Preference)
        {
            PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
            PlayerPrefs.Save();
           Debug.Log("**** StoreScene: RemoveAds() Unlocked");
            
        }
    }

    void OnDisable()
    {
    }

    void showRateUsDlg()
    {
        // The prompt is considered only while the int "RateUs" is 0 and the string "rateUs" is not
        // "rated". It opens after at least three plays; for example, a count of 3 shows the dialog
        // and resets the count to 1, saved under "gameCount".
        if (PlayerPrefs.GetInt("RateUs") == 0)
        {
            if (PlayerPrefs.GetString("rateUs") == "rated")
            {
                rateUsDlg.SetActive(false);
            }
            else
            {
                if (GameConstants.gamePlayCount >= 3)
                {
                    rateUsDlg.SetActive(true);
                    GameConstants.gamePlayCount = 1;
                    PlayerPrefs.SetInt("gameCount", GameConstants.gamePlayCount);
                    PlayerPrefs.Save();
                }
            }
        }
    }

    /// <summary>
    /// Scans weapons from last to first to find the highest unlocked one, then offers the next one.
    /// With four weapons and index 1 as the highest unlocked, nextWeaponIndex becomes 2 and the
    /// alert opens. If index 3 is unlocked there is nothing further, and if none is unlocked the
    /// value stays -1; in both cases no alert opens.
    /// </summary>
    void showAlertDialog()
    {
        nextWeaponIndex = -1;
        for (int i = WeaponUpgradeScript.weaponStates.Length - 1; i >= 0; i--)
        {
            Debug.Log("Checking = " + i);
            // A weapon counts as unlocked only when its stored int is exactly 1; a missing key
            // reads as 0.
            bool unlockedState = 1 == PlayerPrefs.GetInt(WeaponUpgradeScript.weaponStates[i].ToString());
            if (unlockedState)
            {
                nextWeaponIndex = i + 1;
                if (nextWeaponIndex > WeaponUpgradeScript.weaponStates.Length - 1)
                {
                    nextWeaponIndex = -1;
                }
                break;
            }
        }
        if (nextWeaponIndex != -1)
        {
            // The index is handed to the alert component before activation, so it is in place when
            // the dialog enables.
            alertDlg.GetComponent<alert_dialog>().nextWeaponIndex = nextWeaponIndex;
            alertDlg.SetActive(true);
        }
    }

    /// <summary>
    /// Receives the button name as a string, and unknown names do nothing. Every branch that leaves
    /// the panel resets the time scale to 1 first.
    /// </summary>
    public void onButtonClicked(string btnName)
    {
        switch (btnName)
        {
            case "btnNext":
            case "btnMenu":
                buttonClickSoundObject.Play();
                Time.timeScale = 1;
                // The interstitial is tied to leaving from a paused game; leaving from complete or
                // failed shows none here.
                if (GameConstants.isGamePaused && PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
                {
                    ConsoliAds.Instance.ShowInterstitial(1);
                }
                GameConstants.isGamePaused = false;
                SceneManager.LoadScene("RegionSelection");
                break;

            case "btnResume":
                Time.timeScale = 1;
                GameConstants.isGamePaused = false;
                buttonClickSoundObject.Play();
                // Deactivating the panel ends its handling. It will run OnEnable again, and
                // rebuild, the next time it is shown.
                gameObject.SetActive(false);
                if (miniMapObject)
                {
                    miniMapObject.SetActive(true);
                }
                break;

            case "btnRestart":
                Time.timeScale = 1;
                // Clearing the paused flag here keeps a later press from showing the ad a second
                // time.
                if (GameConstants.isGamePaused)
                {
                    if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
                    {
                        ConsoliAds.Instance.ShowInterstitial(1);
                    }
                    GameConstants.isGamePaused = false;
                }
                buttonClickSoundObject.Play();
                // Undoes the level advance, where there was one, so the restart replays the level
                // just finished rather than the next one.
                if (mWindowMode == windowMode.COMPLETE_WINDOW)
                {
                    if (PlayerPrefs.GetInt("Level") > gameManager.LevelNumber + 1)
                    {
                        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") - 1);
                    }
                    // Saves even when no decrement happened, so any pending preference changes are
                    // written before the reload.
                    PlayerPrefs.Save();
                }
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;

            case "btnXpPlus":
                buttonClickSoundObject.Play();
                // Tells the store which screen it was opened from before showing it over this
                // panel.
                StoreScene.CallbackLevelName = "PauseScreen";
                StoreSceneObject.SetActive(true);
                break;

            case "btnRemoveAds":
                Time.timeScale = 1;
                buttonClickSoundObject.Play();
                // Only starts the purchase; the remove-ads preference is set in
                // OnSuccessfullMarketPurchase when a success event arrives.
                IAPPlugin.BuyProduct(GameConstants.string_Tag_For_InApp_Remove_Ads_Preference);
                break;
        }
    }
}
