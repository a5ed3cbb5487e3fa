/*
 * Shows the reward dialog for the static achievementIndex, which achievementBar sets before
 * enabling it. On enable it picks the matching sprites and restarts the background animation. If
 * that reward is already flagged "true" in PlayerPrefs, it hides itself and shows the complete
 * screen. Claiming stores the flag, adds XP and does the same.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementDlg : MonoBehaviour {

	public NinjaGamePlayManager mGameManager;
	
	public Image imgTxt1,imgTxtVal;
	public Sprite[] imgTexts,imgTxtVals;
	public static int achievementIndex = 0;

	/// <summary>
	/// XP granted per achievement index: index 2 adds 700 to total_xp.
	/// </summary>
	private int[] values = {300,500,700,900,1100,1300,1500,1700,1900};
	private Transform bg;
	public AudioClip btnClickSound;
	public AudioSource gamePlaySource;

	// Use this for initialization
	void Start () {
		
		
	}
	
	void OnEnable(){

		if(!bg)bg = transform.GetChild(0);
		StartCoroutine(reStartAnimation());
		imgTxt1.overrideSprite = imgTexts[achievementIndex];
		imgTxtVal.overrideSprite = imgTxtVals[achievementIndex];

		if(PlayerPrefs.GetString("rawarded_"+achievementIndex, "false").Equals("true")){

			gameObject.SetActive(false);			
			mGameManager.ShowCompleteScreen();

			return;
		}
		
	}

	IEnumerator reStartAnimation(){

		// Clearing start and then setting it half a second later retriggers the animation each
		// time the dialog opens.
		bg.GetComponent<Animator>().SetBool("start",false);
		yield return new WaitForSeconds(0.5f);
		bg.GetComponent<Animator>().SetBool("start",true);
	}
	
	void Update(){

		
	}

	public void BtnClicked(string btnName){

		if (btnName.Equals("btnClaim")) {
			
			gamePlaySource.enabled = true;
			gamePlaySource.PlayOneShot(btnClickSound);
			
			PlayerPrefs.SetString("rawarded_"+achievementIndex,"true");
			PlayerPrefs.SetInt("total_xp",PlayerPrefs.GetInt("total_xp",0)+values[achievementIndex]);
			PlayerPrefs.Save();
			mGameManager.ShowCompleteScreen();
			gameObject.SetActive(false);

		} 

	}

}
