/*
 * Builds the end-of-round screen from the outcome string stored under the "GameOver" preference.
 * "TimeUp", "Crash"/"over" and "LevelComplete" each choose which banners, sounds, buttons and
 * analytics events appear. Start also finds the weapon after the highest owned one to suggest,
 * counts plays to decide when to offer the rating dialog, unlocks the next level and achievement,
 * and starts the XP count-up coroutine. Update raycasts from the pointer each frame and sends a
 * release over a collider to buttonFunctions, while the rating dialog's visibility blocks the main
 * buttons through chek. A store purchase event, subscribed only while enabled, records the
 * ad-removal purchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOverScript : MonoBehaviour {
    public GameObject crash;
    public GameObject timeUp;
    public GameObject levelComplete;
	public GameObject alertDialog;
	public SpriteRenderer iconRenderer;
	public DialogButton alertNotNowButton;
	public DialogButton alertGotItButton;
    public Sprite[] weaponsIcons;
    public GameObject buttons, restartButton, mainMenuButton;
    public GameObject nextButton;
    public DialogButton removeadsButton;
    public GameObject loading;
    public TextMesh xpPointsText;
    public GameObject timeTxt;
    public GameObject levelTxt;
    public GameObject dialog;
    public GameObject dialogYesButton;
    public GameObject dialogNoButton;
    public GameObject camera;
    public AudioClip levelCompleteClip;
    public AudioClip gameOverClip;
    AudioSource mAudioSource1;
    AudioSource mAudioSource2;
    public AudioClip clciksound;

    public int totalEarning = 0;
    /// <summary>
    /// Amount added to shownXp on each tick of loadScore; it grows by 1 per tick, so the count-up
    /// speeds up over time.
    /// </summary>
    private float xpStep = 1f;

    private RaycastHit hit;
    private Ray myRay;

    public GameObject LevelCompleteObject;
    public GameObject AchievementBg;
    public TextMesh AchievementText;

    public TextMesh RankLabel;

    public GameObject placeNext;
    public GameObject placeRestart;

    public GameObject Cross_Btn;

    private float prevPosX;

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the handler is attached only while this object
        // is enabled and is not added twice after re-enabling.
        Soomla.Store.StoreEvents.OnMarketPurchase +=new System.Action<Soomla.Store.PurchasableVirtualItem, string, System.Collections.Generic.Dictionary<string, string>>( OnMarketPurchase);
    }
    void OnDisable()
    {
        Soomla.Store.StoreEvents.OnMarketPurchase -=new System.Action<Soomla.Store.PurchasableVirtualItem, string, System.Collections.Generic.Dictionary<string, string>>( OnMarketPurchase);
    }	
    void OnApplicationQuit()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
            AGameUtils.closeAnalytics();
        }
    }
    /// <summary>
    /// On mobile only, the analytics session is closed when the app goes to the background and
    /// opened again when it returns.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (pauseStatus)
            {
                AGameUtils.closeAnalytics();
            }
            else
            {
                AGameUtils.initAnalytics();
            }
        }
    }
    IEnumerator showAchievementAnimation()
    {
        // Slides the badge to local x 0.34 while spinning it three full turns (1080 degrees) over
        // one second; the 1.5 s wait lets both tweens finish before the text appears.
        iTween.MoveTo(AchievementBg.gameObject, iTween.Hash("x", 0.34f,"islocal",true,
            "time", 1f, "easetype", iTween.EaseType.easeInOutExpo));

        iTween.RotateTo(AchievementBg.gameObject, iTween.Hash("z", 1080,
         "time", 1f, "easetype", iTween.EaseType.easeInOutExpo));
        yield return new WaitForSeconds(1.5f);

        AchievementText.gameObject.SetActive(true);
        // Shrinks the text to half its current scale, starting after a 0.2 s delay and lasting 0.2
        // s.
        iTween.ScaleTo(AchievementText.gameObject, iTween.Hash("scale", AchievementText.transform.localScale * 0.5f, "delay", 0.2f,
		 "time", 0.2f, "easetype", iTween.EaseType.easeInOutExpo));
    }
    public void RemoveadsButtonOnClickEventListener(GameObject sender)
    {
        // Only starts the purchase; the preference is written in OnSuccessfullPurchaseListener
        // once the store reports success through OnMarketPurchase.
        Soomla.Store.StoreInventory.BuyItem(GameConstants.string_Tag_For_InApp_Remove_Ads_Preference);
    }
    void OnMarketPurchase(Soomla.Store.PurchasableVirtualItem pvi, string payLoad, Dictionary<string, string> extras)
    {
        Debug.Log("**** StoreScene: StoreSuccessfullEventListener *** " + pvi.ID);
        OnSuccessfullPurchaseListener(pvi.ID);
    }
    /// <summary>
    /// Ignores every product except ad removal. For that product it stores flag 1, which Start
    /// checks before showing banners or requesting the interstitial.
    /// </summary>
    public void OnSuccessfullPurchaseListener(string pid)
    {
        if (pid == GameConstants.string_Tag_For_InApp_Remove_Ads_Preference)
        {
            PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
            MoPubAds.destroyBanner();
            FlurryAgent.Instance.logEvent("Purchased_Remove_Ads");
            PlayerPrefs.Save();
            Debug.Log("**** StoreScene: RemoveAds() Unlocked");
        }
    }
    /// <summary>
    /// Index into WeaponUpgradeScript.weaponStates of the weapon after the highest-index owned one,
    /// or -1 when nothing is owned or the last weapon is already owned.
    /// </summary>
    int nextWeaponIndex;
    void Start()
    {
        // WaitForSeconds in the coroutines below runs on scaled time, so a timeScale of 0 carried
        // over from another scene would stall them.
        Time.timeScale = 1;

        nextWeaponIndex = -1;
        // Scans from the last weapon down and stops at the first one whose preference is 1.
        // Example with 5 weapons and indices 0 and 2 owned: i=4 and i=3 fail, i=2 matches, so next
        // is 3. If index 4 is owned, next would be 5, past the end, so it is reset to -1.
        for (int i = WeaponUpgradeScript.weaponStates.Length -1  ; i >= 0  ; i--) {
	        Debug.Log ("Checking = "+i);
	        bool owned = 1 == PlayerPrefs.GetInt (WeaponUpgradeScript.weaponStates [i].ToString ());
	        if (owned) {
		        nextWeaponIndex = i+1;
		        Debug.Log ("NExtWeaponIndex = "+nextWeaponIndex);
		        if (nextWeaponIndex > WeaponUpgradeScript.weaponStates.Length - 1) {
			        Debug.Log ("RESET");
			        nextWeaponIndex = -1;
		        }
		        break;
	        }
        }

        // Hidden by default; only the loss branches below show it.
        alertDialog.SetActive (false);
        alertGotItButton.TouchDown_Click_Event += AlertGotItButton_TouchDown_Click_Event;
        alertNotNowButton.TouchDown_Click_Event += AlertNotNowButton_TouchDown_Click_Event;
        removeadsButton.TouchDown_Click_Event += RemoveadsButtonOnClickEventListener;
        ShowTimeText();
        AchievementText.gameObject.gameObject.SetActive(false);

        // The play counter is loaded, incremented and saved on every visit to this screen,
        // whatever the outcome.
        GameConstants.gamePlayCount = PlayerPrefs.GetInt("gameCount",GameConstants.gamePlayCount);
        GameConstants.gamePlayCount++;
        PlayerPrefs.SetInt ("gameCount",GameConstants.gamePlayCount);
        PlayerPrefs.Save ();

        // The rating dialog is considered only after a win and while RateUs is not 1. After it is
        // shown, the counter goes back to 1, so it reaches 3 again two visits later and the next
        // win at that point shows it again.
        if (PlayerPrefs.GetInt("RateUs") == 0 && PlayerPrefs.GetString("GameOver") == "LevelComplete")
        {
            if (PlayerPrefs.GetString("rateUs") == "rated")
            {
                dialog.SetActive(false);
            }
            else if(GameConstants.gamePlayCount >= 3)
            {
                dialog.SetActive(true);
                GameConstants.gamePlayCount = 1;
                PlayerPrefs.SetInt ("gameCount",GameConstants.gamePlayCount);
                PlayerPrefs.Save ();
            }
        }

        if (PlayerPrefs.GetInt (GameConstants.remove_Ads_Preference_Tag) != 1) {
            MoPubAds.hideBanner (false);
            MoPubAds.requestInterstitalAd (MoPubAds._interstitialOnGpEndId);
        }

        // Looked up by name in the scene, replacing the Inspector value; each outcome branch below
        // calls SetActive on it.
        LevelCompleteObject = GameObject.Find("LevelComplete");     
        
        if (PlayerPrefs.GetString("GameOver") == "TimeUp")
        {
            // The icon array is one index lower than the weapon list, so weaponsIcons[0] belongs
            // to weapon index 1, and index 0 never triggers the alert.
            if (nextWeaponIndex > 0) {
		        alertDialog.SetActive (true);
		        iconRenderer.sprite = weaponsIcons [nextWeaponIndex - 1];
	        }

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.logEvent("Level_" + PlayerPrefs.GetInt("Level") + " Failed_TimeUp");
            }
            mAudioSource1 = gameObject.AddComponent<AudioSource>();
            mAudioSource1.clip = gameOverClip;
            mAudioSource1.Play();
            timeUp.SetActive(true);
            nextButton.SetActive(false);

            // Next is hidden on a loss, so Restart moves into its screen position.
            restartButton.transform.position = nextButton.transform.position;
            LevelCompleteObject.SetActive(false);           

        }
        // Crash and "over" share one branch. Unlike time-up, it also shows the crash banner and
        // explicitly hides the time-up banner.
        if (PlayerPrefs.GetString("GameOver") == "Crash" || PlayerPrefs.GetString("GameOver") == "over")
        {
	        
	        if (nextWeaponIndex > 0) {
		        alertDialog.SetActive (true);
		        iconRenderer.sprite = weaponsIcons [nextWeaponIndex - 1];
	        }

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.logEvent("Level_" + PlayerPrefs.GetInt("Level") + " Failed_Over");
            }
            mAudioSource1 = gameObject.AddComponent<AudioSource>();
            mAudioSource1.clip = gameOverClip;
            mAudioSource1.Play();
            nextButton.SetActive(false);

            restartButton.transform.position = nextButton.transform.position;

            LevelCompleteObject.SetActive(false);
            crash.SetActive(true);
            timeUp.SetActive(false);
        }
        if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
        {

            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FlurryAgent.Instance.logEvent("Level_" + PlayerPrefs.GetInt("Level") + " Completed");
            }

            // Advances the unlock only when the finished level is the newest unlocked one, so
            // replaying an earlier level does not move the unlock forward.
            if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
            }
            mAudioSource2 = gameObject.AddComponent<AudioSource>();
            mAudioSource2.clip = levelCompleteClip;
            mAudioSource2.Play();
            // Levels 1 to 9 unlock the achievement and show the objective name at index Level-1;
            // level 0 skips both and only shows the banner.
            if (PlayerPrefs.GetInt("Level") < 10)
            {
                if (PlayerPrefs.GetInt("Level") != 0 && GooglePlayCenterWrapper.achievementList.Count>= PlayerPrefs.GetInt("Level")-1)
                {
                        GooglePlayCenterWrapper.unlockAchievement(GooglePlayCenterWrapper.achievementList[PlayerPrefs.GetInt("Level") - 1].ToString());
                }

                levelComplete.SetActive(true);
                if (PlayerPrefs.GetInt("Level") != 0 && GooglePlayCenterWrapper.achievementList.Count >= PlayerPrefs.GetInt("Level") - 1)
                {
                    AchievementText.text = NewObjectiveScript.achievementNameArray[PlayerPrefs.GetInt("Level") - 1] + string.Empty;
                }
            }
            // From level 10 up, Next is hidden, the achievement and name at index 9 are always
            // used, and Restart takes the place reserved for Next.
            if (PlayerPrefs.GetInt("Level") >= 10)
            {
                levelComplete.SetActive(true);
                nextButton.SetActive(false);
                AchievementText.text = NewObjectiveScript.achievementNameArray[9] + string.Empty;
                GooglePlayCenterWrapper.unlockAchievement(GooglePlayCenterWrapper.achievementList[9].ToString());
                restartButton.transform.position = placeNext.transform.position;
            }
            else
            {
                restartButton.transform.position = placeRestart.transform.position;
            }
            LevelCompleteObject.SetActive(true);

            // The achievement animation plays only when show_achivement is 1; otherwise
            // AchievementText stays hidden, as Start set it.
            if (PlayerPrefs.GetInt("show_achivement") == 1)
            {
                StartCoroutine(showAchievementAnimation());
            }
        }

        // Sets the XP label to the full total. The loadScore coroutine started just below
        // overwrites it with the counting value on its first tick.
        ShowTimeText();

        PlayerPrefs.Save();
        // The XP counter restarts from the value of shownXp, not from the displayed total.
        StartCoroutine(loadScore());
    }
	void AlertNotNowButton_TouchDown_Click_Event (GameObject obj)
	{
		alertDialog.SetActive (false);
	}

     
    /// <summary>
    /// Shows the level number, the elapsed time as mm:ss and the total XP. Elapsed time is the
    /// default clock minus the remaining clock, borrowing a minute when seconds go negative.
    /// Example: default 2:10 and remaining 0:40 give mm 2 and ss -30, which becomes mm 1 and ss 30,
    /// shown as "01:30". Minutes are clamped at 0 only on a borrow. Each part gets a leading zero
    /// below 10.
    /// </summary>
    public void ShowTimeText()
    {
        levelTxt.transform.GetComponent<TextMesh>().text = string.Empty + PlayerPrefs.GetInt("Level");

        var mm = GameConstants.mm_default - GameConstants.mm;
        var ss = GameConstants.ss_default - GameConstants.ss;
        if (ss < 0)
        {
            mm--;
            if(mm < 0)
            {
                mm = 0;
            }
            ss = 60 + ss;
        }

        string strMM = string.Empty + mm;
        string strSS = string.Empty + ss;

        if (mm < 10)
            strMM = "0" + strMM;
        if (ss < 10)
            strSS = "0" + strSS;

        timeTxt.transform.GetComponent<TextMesh>().text = strMM + ":" + strSS;

        xpPointsText.text = PlayerPrefs.GetInt("total_xp").ToString();
            }

	/// <summary>
	/// Hands the suggested weapon state to LevelSelectionScript through a static and loads the
	/// weapon-select scene. It indexes weaponStates with nextWeaponIndex as Start left it.
	/// </summary>
	void AlertGotItButton_TouchDown_Click_Event (GameObject obj)
	{
		Debug.Log ("RequiredWeapon "  + WeaponUpgradeScript.weaponStates [nextWeaponIndex] + "   "+nextWeaponIndex);
		LevelSelectionScript.requiredWeaponState = WeaponUpgradeScript.weaponStates [nextWeaponIndex];
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("weaponSelect");                           
	}



    
    /// <summary>
    /// Value the XP label currently shows; as an int field it starts at 0.
    /// </summary>
    int shownXp;

    /// <summary>
    /// Counts the label up every 0.01 s with a step of 1, 2, 3 and so on, so after n ticks shownXp
    /// is n(n+1)/2. For a total of 100 the label reads 1, 3, 6 up to 91 on tick 13; tick 14 reaches
    /// 105, so the exact total is shown and the loop ends. A total of 0 or less ends on the first
    /// tick.
    /// </summary>
    IEnumerator loadScore()
    {
        for (var i = 0; ; i++)
        {
            shownXp += (int)xpStep;
            if (shownXp < PlayerPrefs.GetInt("total_xp"))
            {
                xpPointsText.text = shownXp.ToString();
            }
            else
            {
                xpPointsText.text = string.Concat(PlayerPrefs.GetInt("total_xp"), string.Empty);
                break;
            }
            yield return new WaitForSeconds(0.01f);
            xpStep = xpStep + 1f;
        }
    }
    /// <summary>
    /// 1 while the rating dialog is active, 0 otherwise. Update and the three dialog buttons set
    /// it, and buttonFunctions tests it to block Restart, Main Menu and Next.
    /// </summary>
    int chek;

    // Update is called once per frame
    void Update()
    {

        // buttonFunctions runs before the dialog check below, so a click is judged against chek as
        // left by the previous frame or by earlier handling.
        myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(myRay, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {
                buttonFunctions(hit);
            }
        }
        // While the rating dialog is visible, the BtnScript components on the three main buttons
        // are switched off every frame.
        if (dialog.activeInHierarchy)
        {
            restartButton.GetComponent<BtnScript>().enabled = false;
            nextButton.GetComponent<BtnScript>().enabled = false;
            mainMenuButton.GetComponent<BtnScript>().enabled = false;
            chek = 1;
        }
        else
        {
            restartButton.GetComponent<BtnScript>().enabled = true;
            nextButton.GetComponent<BtnScript>().enabled = true;
            mainMenuButton.GetComponent<BtnScript>().enabled = true;
            chek = 0;
        }

    }

    /// <summary>
    /// Compares the hit object with each known button using separate ifs, not else-if, so every
    /// test runs. The dialog's Yes, No and Cross buttons are not blocked by chek.
    /// </summary>
    void buttonFunctions(RaycastHit mhit)
    {
        if (mhit.collider.gameObject == restartButton.gameObject && chek != 1)
        {          
            crash.SetActive(false);
            loading.SetActive(true);
            Application.LoadLevel("GamePlay");
        }
        if (mhit.collider.gameObject == mainMenuButton.gameObject && chek != 1)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
            Application.LoadLevel("Level Selection");
            
        }
        // Next works only below level 10. It saves Level+1 before reloading gameplay, so the new
        // scene reads the next level.
        if (mhit.collider.gameObject == nextButton.gameObject && chek != 1 &&  PlayerPrefs.GetInt("Level") < 10)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
            crash.SetActive(false);
            loading.SetActive(true);
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level")+1);
            PlayerPrefs.Save();
            Application.LoadLevel("GamePlay");
        }

        // Yes opens the rating link and sets RateUs to 1, which stops Start from offering the
        // dialog again. Next is shown again unless the level is 0.
        if (mhit.collider.gameObject == dialogYesButton.gameObject)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
            mainMenuButton.SetActive(true);
            restartButton.SetActive(true);
            if (PlayerPrefs.GetInt("Level") != 0)
            {
                nextButton.SetActive(true);
            }
            AGameUtils.rateUsLink();
            PlayerPrefs.SetInt("RateUs", 1);
            PlayerPrefs.Save();
            dialog.SetActive(false);
            restartButton.GetComponent<BtnScript>().enabled = true;
            nextButton.GetComponent<BtnScript>().enabled = true;
            mainMenuButton.GetComponent<BtnScript>().enabled = true;
            chek = 0;

        }
        // No sends feedback mail but leaves RateUs unchanged, so the dialog can come back after
        // later wins.
        if (mhit.collider.gameObject == dialogNoButton.gameObject)
        {

            Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
            mainMenuButton.SetActive(true);
            restartButton.SetActive(true);
            AGameUtils.SendFeedbackMail();
            restartButton.GetComponent<BtnScript>().enabled = true;
            nextButton.GetComponent<BtnScript>().enabled = true;
            mainMenuButton.GetComponent<BtnScript>().enabled = true;
            dialog.SetActive(false);
            chek = 0;


        }
        // Cross only closes the dialog and re-enables the buttons; no preference is changed.
        if (mhit.collider.gameObject == Cross_Btn.gameObject)
        {
            Camera.main.GetComponent<AudioSource>().PlayOneShot(clciksound);
            mainMenuButton.SetActive(true);
            restartButton.SetActive(true);
            restartButton.GetComponent<BtnScript>().enabled = true;
            nextButton.GetComponent<BtnScript>().enabled = true;
            mainMenuButton.GetComponent<BtnScript>().enabled = true;
            dialog.SetActive(false);
            chek = 0;

        }
    }
}
