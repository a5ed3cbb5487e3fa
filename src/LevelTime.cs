/*
 * Counts down the saved level's time limit and shows the remaining time on this object's Text
 * while the game is neither over nor paused. When time runs out it saves a TimeUp reason, sets the
 * shared game-over flag and calls the game manager's failed screen. Remaining and starting minutes
 * and seconds are copied into GameConstants.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTime : MonoBehaviour {

	private float levelTime;
	private float minutes;
	private float seconds;
	private float hours;
	private Text timeText;
    public GameObject gameManager;
    private int level;

    // Use this for initialization
    void Start () {
		
		timeText = this.gameObject.GetComponent<Text> ();
        setLevelTime();
	}
    public void setVirtualInfinity() {
        // Scales the time still left, not the level's starting limit.
        levelTime = levelTime * 4;
    }
	// Update is called once per frame
	void Update () {
        if (GameConstants.isGameOver || level == 0) {
            if (level == 0) {
                timeText.text = " Infinite";
            }
            return;
        }
		if (!GameConstants.isGamePaused) {
			levelTime -= Time.deltaTime;
			if (levelTime <= 0.0f){
				PlayerPrefs.SetString("GameOver", "TimeUp");
				PlayerPrefs.Save();
				GameConstants.isGameOver = true;
                gameManager.GetComponent<NinjaGamePlayManager>().showFailedScreen();
            }
			calculateTimeValeus ();
            string timeValue = string.Empty;
            if (hours > 1)
            {
                timeValue = timeValue + (int)hours + ":";
            }
            if (minutes > 1)
            {
                timeValue = timeValue + (int)minutes + ":";
            }
            // With 200 seconds left, minutes is 3.33 and seconds 20, shown as 3:20; with 45 left
            // the minutes part is skipped and 45 is shown.
            timeValue = timeValue + ((int)seconds).ToString(minutes > 1 ? "00" : "0");
            timeText.text = timeValue;
		}

		// These are copied even while paused, from the last values calculated.
		GameConstants.mm = (int)minutes;
		GameConstants.ss = (int)seconds;
	

	}
	void calculateTimeValeus(){
		// Minutes and hours are fractional totals, not remainders; only seconds wraps at 60.
		minutes = levelTime / 60;
		hours = minutes / 60;
		seconds =  (levelTime % 60);
	}

	public void setLevelTime(){
		// A missing or zero Level is saved back as 1, so the first level's limit applies.
		level = PlayerPrefs.GetInt ("Level");
		if(level==0)
		{
			level =1;
		}	
		PlayerPrefs.SetInt ("Level", level);
		PlayerPrefs.Save ();

		switch (level)
		{
		case 0: levelTime = 20000;
			break;
		case 1: levelTime = 200;
			break;
		case 2: levelTime = 270;
			break;
		case 3: levelTime = 350;
			break;
		case 4: levelTime = 370;
			break;
		case 5: levelTime = 400;
			break;
		case 6: levelTime = 450;
			break;
		case 7: levelTime = 470;
			break;
		case 8: levelTime = 570;
			break;
		case 9: levelTime = 590;
			break;
		case 10: levelTime = 610;
			break;
		case 11: levelTime = 610;
			break;
		case 12: levelTime = 600;
			break;
		case 13: levelTime = 600;
			break;
		case 14: levelTime = 600;
			break;
		case 15: levelTime = 600;
			break;
		}
        calculateTimeValeus();
        GameConstants.mm_default = (int)minutes;
        GameConstants.ss_default = (int)seconds;

    }

 }
