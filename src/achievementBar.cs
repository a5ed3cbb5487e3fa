/*
 * Shows a timed rank banner for the static achievementIndex, then passes that index to
 * AchievementDlg and opens it. Start skips to the complete screen if the reward was already
 * claimed. Otherwise it mutes the gameplay music, hides each part and reveals them through
 * staggered coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class achievementBar : MonoBehaviour {

	public NinjaGamePlayManager mGameManager;
	
	public GameObject bg, title, bar, rank;

	public GameObject Achievment_DLG;

	public static int achievementIndex=0;
	public Image _rank;
	public Sprite[] ranksImgs;
	private float StartTime;
	public AudioSource gamePlayMusic;
	public float TimeToDiplay = 5f;

	// Use this for initialization
	void Start () {

		if(PlayerPrefs.GetString("rawarded_"+achievementIndex, "false").Equals("true")){

			gameObject.SetActive(false);			
			mGameManager.ShowCompleteScreen();

			return;
		}

		gamePlayMusic.enabled = false;
		
		bg.SetActive(false);
		title.SetActive(false);
		bar.SetActive(false);
		rank.SetActive(false);

		_rank.overrideSprite = ranksImgs[achievementIndex];

		StartCoroutine(showObject(bg, 0.3f));
		StartCoroutine(showObject(bar, 0.3f));
		StartCoroutine(showObject(title, 0.9f));
		StartCoroutine(showObject(rank, 1.2f));

		// Real time is used here, so the display delay is not affected by Time.timeScale.
		StartTime = Time.realtimeSinceStartup;
		
	}

	IEnumerator showObject(GameObject obj,float delay){

		yield return new WaitForSeconds(delay);
		obj.SetActive(true);

	}

	void Update(){

		
		if(Time.realtimeSinceStartup - StartTime >= TimeToDiplay) {
			gameObject.SetActive(false);

			AchievementDlg.achievementIndex = achievementIndex;
			Achievment_DLG.SetActive(true);

		} 


	}
	
}
