/*
 * Runs a level's objective screen and tracks its kill goals. Start reads the saved "Level" number,
 * sets that level's target counts, shows and places the icon objects it uses, and hooks up the
 * play, help and upgrade-hint buttons. Each frame, Update counts soldier hits from the
 * SoldierScript.pressed flag and checks whether every target for the level is met. Once the play
 * button has set firstTime, Update also writes "done/target" on each icon. When all targets are
 * met, a coroutine awards XP, may unlock an achievement banner, and loads the "Game Over" scene
 * five seconds later.
 */
using UnityEngine;
using System.Collections;

public class NewObjectiveScript : MonoBehaviour 
{
    /// <summary>
    /// Per-level targets. Start sets only the ones the current level uses; the rest keep whatever
    /// value they already had.
    /// </summary>
    public int ObjectiveSoldierCount;
    public int ObjectiveNinjaCount;
    public int ObjectiveApeCount;
    public int ObjectiveFoxCount;
    public int ObjectiveLionCount;

    /// <summary>
    /// Static running totals, shared with any other script. Start sets them back to zero so counts
    /// from an earlier load do not carry over.
    /// </summary>
    public static int totalSoldierCount;
    public static int totalNinjaCount;
    public static int totalApeCount;
    public static int totalFoxCount;
    public static int totalLionCount;

    public GameObject Soldier;
    public GameObject Ninja;
    public GameObject Fox;
    public GameObject Lion;
    public GameObject Ape ;

    public GameObject playButton;
    public GameObject mapCamera;
    public GameObject objectivesDialouge;
    /// <summary>
    /// Set to 1 when play starts and back to 0 when the help dialog reopens the objectives.
    /// </summary>
    public static int objective_chek;
    public GameObject gameTimer;
    public GameObject player;
    public GameObject ninjaObject;
    public GameObject helpButton;
    
    /// <summary>
    /// Icon slots. The level setup places icons at place1 through place4 only, in the order the
    /// level lists its targets.
    /// </summary>
    public GameObject place1;
    public GameObject place2;
    public GameObject place3;
    public GameObject place4;
    public GameObject place5;
    public GameObject place6;
    public GameObject place7;
    public GameObject place8;

    public GameObject pause_Dialog;

    /// <summary>
    /// Stays false until the play button is pressed. Update writes live "done/target" progress text
    /// only while it is true.
    /// </summary>
    public bool firstTime;

    public GameObject AchievementBg;
    public TextMesh AchivementLabelText;

    private ArrayList table;

    /// <summary>
    /// Indexed by level minus one, so level 1 earns 50 XP and level 10 earns 20000 XP.
    /// </summary>
    public int[] LevelSuccessPointsArray = new int[] { 50, 100, 200, 400, 750, 1000, 2000, 5000, 10000, 20000 };
    /// <summary>
    /// Indexed by achievement number minus one, so it lines up with levels 1 to 10.
    /// </summary>
    public static string[] achievementNameArray = new string[] { "Beginner", "Kenin", "Genin", "Chunin", "Jonin", "Kaga", "Rogue", "Samurai", "Raikage", "Head" };

    public GameObject joyStickObject;

    public UpgradeHintDialogScript upgradeHintDialog ;
    public DialogButton upgradeHintButton ;


    public mobileInputBridge inputBridge;

    
    void Awake() 
    {
        // Done in Awake so that both references exist before Start and the button handlers use
        // them.
        joyStickObject = GameObject.FindGameObjectWithTag("Joystick");
        inputBridge = GameObject.Find("Mobile_ui").GetComponent<mobileInputBridge>();
    }

    public void PopulateTable()
    {
        table = new ArrayList();
    }

    void Start()
    {
        firstTime = false;
        objective_chek = 0;
        totalSoldierCount = 0;
        totalNinjaCount = 0;
        totalApeCount = 0;
        totalFoxCount = 0;
        totalLionCount = 0; 
        
        PopulateTable();

        // Level 0 sets no targets. ChekLevelComplete has no case for it, so this script never ends
        // that level.
        switch(PlayerPrefs.GetInt("Level"))
        {
            case 0:            
                if(upgradeHintButton)
                {
                    upgradeHintButton.gameObject.SetActive(false);
                }

                //Show only career mode specific buttons
                inputBridge.ShowButtonsForCareerMode();
                break;
            case 1:
                // Each level case sets its targets, turns on the matching icons, and moves them to
                // consecutive places. Level 1, for example, asks for 2 soldiers, and the soldier
                // icon sits at place1.
                ObjectiveSoldierCount = 2;
                Soldier.SetActive(true);
                Soldier.transform.position = place1.transform.position;
                break;
            case 2:
                ObjectiveSoldierCount = 2;
                Soldier.SetActive(true);
                ObjectiveLionCount = 1; ;
                Lion.SetActive(true);
                Soldier.transform.position = place1.transform.position;
                Lion.transform.position = place2.transform.position;

                break;
            case 3:

                ObjectiveNinjaCount = 1;
                Ninja.SetActive(true);
                ObjectiveApeCount = 1;

                Ape.SetActive(true);

                Ninja.transform.position = place1.transform.position;
                Ape.transform.position = place2.transform.position;

                break;
            case 4:

                ObjectiveNinjaCount = 2;

                Ninja.SetActive(true);
                ObjectiveFoxCount = 1;
                Fox.SetActive(true);

                Ninja.transform.position = place1.transform.position;
                Fox.transform.position = place2.transform.position;

                break;
            case 5:

                ObjectiveSoldierCount = 2;
                Soldier.SetActive(true);
                ObjectiveNinjaCount = 2;
                Ninja.SetActive(true);
                ObjectiveLionCount = 1;
                Lion.SetActive(true);

                Soldier.transform.position = place1.transform.position;
                Ninja.transform.position = place2.transform.position;
                Lion.transform.position = place3.transform.position;

                break;
            case 6:
                ObjectiveSoldierCount = 2;
                Soldier.SetActive(true);
                ObjectiveLionCount = 1;
                Lion.SetActive(true);
                ObjectiveApeCount = 1;
                Ape.SetActive(true);

                Soldier.transform.position = place1.transform.position;
                Lion.transform.position = place2.transform.position;
                Ape.transform.position = place3.transform.position;
                break;
            case 7:
                ObjectiveSoldierCount = 3;
                Soldier.SetActive(true);
                ObjectiveApeCount = 2;
                Ape.SetActive(true);

                Soldier.transform.position = place1.transform.position;
                Ape.transform.position = place2.transform.position;
                break;
            case 8:
                ObjectiveSoldierCount = 3;
                Soldier.SetActive(true);
                ObjectiveNinjaCount = 2;
                Ninja.SetActive(true);
                ObjectiveLionCount = 1;
                Lion.SetActive(true);
                ObjectiveApeCount = 1;
                Ape.SetActive(true);

                
                Soldier.transform.position = place1.transform.position;
                Ninja.transform.position = place2.transform.position;
                Lion.transform.position = place3.transform.position;
                Ape.transform.position = place4.transform.position;
                break;
            case 9:
                ObjectiveSoldierCount = 4;
                Soldier.SetActive(true);
                ObjectiveNinjaCount = 2;
                Ninja.SetActive(true);
                ObjectiveFoxCount = 2;
                Fox.SetActive(true);

                
                Soldier.transform.position = place1.transform.position;
                Ninja.transform.position = place2.transform.position;
                Fox.transform.position = place3.transform.position;
                break;

            case 10:
                ObjectiveNinjaCount = 3;
                Ninja.SetActive(true);
                ObjectiveApeCount = 1;
                Ape.SetActive(true);
                ObjectiveLionCount = 1;
                Lion.SetActive(true);
                ObjectiveFoxCount = 1;
                Fox.SetActive(true);

                
                Ninja.transform.position = place1.transform.position;
                Ape.transform.position = place2.transform.position;
                Lion.transform.position = place3.transform.position;
                Fox.transform.position = place4.transform.position;
                break;
        }

        // Runs after the switch because it checks activeInHierarchy, which is true only for the
        // icons the level just turned on.
        SetObjectiveIcons();

        playButton.GetComponent<DialogButton>().TouchDown_Click_Event += playGameButtonAction;
        helpButton.GetComponent<DialogButton>().TouchDown_Click_Event += helpGameButtonAction;
        // The dialog is hidden at first and is shown later through UpgradeHintButtonClickListener.
        upgradeHintButton.TouchDown_Click_Event += UpgradeHintButtonClickListener;
        upgradeHintDialog.gameObject.SetActive(false);
    }


    /// <summary>
    /// Also called with a null sender from playGameButtonAction. The active check comes after
    /// ShowCurrentUpgradeHint, so it reads the button's state as that call leaves it.
    /// </summary>
    public void UpgradeHintButtonClickListener(GameObject sender)
    {
        upgradeHintDialog.ShowCurrentUpgradeHint(upgradeHintButton.gameObject);

        if (upgradeHintButton.gameObject.activeSelf)
        {
            upgradeHintDialog.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Writes the target as "xN" (for example "x2") on each visible icon before play starts. Update
    /// later replaces this with "done/target" progress text.
    /// </summary>
    private void SetObjectiveIcons()
    {
        if (Soldier.activeInHierarchy)
        {
            Soldier.GetComponentInChildren<TextMesh>().text = "x" + ObjectiveSoldierCount;
        }
        if (Ninja.activeInHierarchy)
        {
            Ninja.GetComponentInChildren<TextMesh>().text = "x" + ObjectiveNinjaCount;
        }
        if (Ape.activeInHierarchy)
        {
            Ape.GetComponentInChildren<TextMesh>().text = "x" + ObjectiveApeCount;
        }
        if (Fox.activeInHierarchy)
        {
            Fox.GetComponentInChildren<TextMesh>().text = "x" + ObjectiveFoxCount;
        }
        if (Lion.activeInHierarchy)
        {
            Lion.GetComponentInChildren<TextMesh>().text = "x" + ObjectiveLionCount;
        }
    }

    void Update()
    {
        // Once showAchievement sets the success flag, completion checks stop, so the end sequence
        // is started only once.
        if(!GameConstants.isMissionSuccess)
        {
              ChekLevelComplete();
        }
        // Runs every frame, whether or not the mission has succeeded.
        Increment();
        if (firstTime == true)
        {


            if (Soldier.activeInHierarchy)
            {
                // Text is only rewritten while the total is at or below the target. With a target
                // of 2, the label reads "2/2" and stays that way even if the total climbs to 3.
                if (totalSoldierCount <= ObjectiveSoldierCount)
                {
                    
                    Soldier.GetComponentInChildren<TextMesh>().text = totalSoldierCount + "/" + ObjectiveSoldierCount;
                    
                }
            }
            if (Ninja.activeInHierarchy)
            {
                if (totalNinjaCount <= ObjectiveNinjaCount)
                {
                    
                    Ninja.GetComponentInChildren<TextMesh>().text = totalNinjaCount + "/" + ObjectiveNinjaCount;
                    
                }
            }
            if (Ape.activeInHierarchy)
            {
                if (totalApeCount <= ObjectiveApeCount)
                {
                    
                    Ape.GetComponentInChildren<TextMesh>().text = totalApeCount + "/" + ObjectiveApeCount;
                    
                }
            }
            if (Fox.activeInHierarchy)
            {
                if (totalFoxCount <= ObjectiveFoxCount)
                {
                    
                    Fox.GetComponentInChildren<TextMesh>().text = totalFoxCount + "/" + ObjectiveFoxCount;
                    
                }
            }
            if (Lion.activeInHierarchy)
            {
                if (totalLionCount <= ObjectiveLionCount)
                {
                    
                    Lion.GetComponentInChildren<TextMesh>().text = totalLionCount + "/" + ObjectiveLionCount;
                    
                }
            }

        }
    }

    /// <summary>
    /// Consumes the SoldierScript.pressed flag. Each frame it is found set, the soldier total goes
    /// up by one and the flag is cleared. That means a press is counted once, and several presses
    /// in one frame count as one. No other total is raised in this file.
    /// </summary>
    void Increment()
    {


        if (SoldierScript.pressed == true)
        {
            totalSoldierCount++;
            
            SoldierScript.pressed = false;
        }
    }
    /// <summary>
    /// Each level case requires every one of that level's totals to reach its target. For level 5,
    /// that means 2 soldiers, 2 ninjas and 1 lion. The level number is passed on as the achievement
    /// index.
    /// </summary>
    void ChekLevelComplete()
    {
         
        switch(PlayerPrefs.GetInt("Level"))
        {
            case 1:
                if (totalSoldierCount >= ObjectiveSoldierCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 2:
                if (totalSoldierCount >= ObjectiveSoldierCount && totalLionCount >= ObjectiveLionCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 3:
                if (totalNinjaCount >= ObjectiveNinjaCount && totalApeCount >= ObjectiveApeCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 4:
                
                if (totalNinjaCount >= ObjectiveNinjaCount && totalFoxCount >= ObjectiveFoxCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 5:
                if (totalSoldierCount >= ObjectiveSoldierCount && totalNinjaCount >= ObjectiveNinjaCount && totalLionCount >= ObjectiveLionCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 6:
                if (totalSoldierCount >= ObjectiveSoldierCount && totalApeCount >= ObjectiveApeCount && totalLionCount >= ObjectiveLionCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 7:
                if (totalSoldierCount >= ObjectiveSoldierCount && totalApeCount >= ObjectiveApeCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 8:
                 if (totalSoldierCount >= ObjectiveSoldierCount && totalNinjaCount >= ObjectiveNinjaCount && totalLionCount >= ObjectiveLionCount && totalApeCount >= ObjectiveApeCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 9:
                if (totalSoldierCount >= ObjectiveSoldierCount && totalNinjaCount >= ObjectiveNinjaCount && totalFoxCount >= ObjectiveFoxCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;
            case 10:
                if (totalNinjaCount >= ObjectiveNinjaCount && totalApeCount >= ObjectiveApeCount && totalLionCount >= ObjectiveLionCount && totalFoxCount >= ObjectiveFoxCount)
                {
                    StartCoroutine(showAchievement(PlayerPrefs.GetInt("Level")));
                }
                break;

        }
    }
    
    /// <summary>
    /// Unity runs a coroutine up to its first yield as soon as StartCoroutine is called. So the
    /// success flag is set inside the same ChekLevelComplete call, and a second start the next
    /// frame is blocked.
    /// </summary>
    IEnumerator showAchievement(int achievementIndex)
    {
        GameConstants.isMissionSuccess = true;
        PlayerPrefs.SetString("GameOver", "LevelComplete");

        // Adds this level's reward to the stored XP total. For level 3, a stored 100 becomes 100 +
        // 200 = 300.
        PlayerPrefs.SetInt("total_xp", PlayerPrefs.GetInt("total_xp") + LevelSuccessPointsArray[PlayerPrefs.GetInt("Level") - 1]);

        // Only a level higher than the highest one already unlocked shows the banner. Replaying
        // level 2 after unlocking 4 sets show_achivement to 0 instead.
        if (PlayerPrefs.GetInt("unlocked_achievements") < achievementIndex)
        {
            PlayerPrefs.SetInt("unlocked_achievements", achievementIndex);
            PlayerPrefs.SetInt("show_achivement", 1);
            AchivementLabelText.text = achievementNameArray[achievementIndex - 1];
            // Slides the banner to local y 0 over one second after a one-second delay. The next
            // tween, delayed four seconds, slides it back to y 3, so it is visible from about
            // second 2 to second 4.
            iTween.MoveTo(AchievementBg, iTween.Hash("y", 0, "time", 1, "delay", 1, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
            iTween.MoveTo(AchievementBg, iTween.Hash("y", 3, "delay", 4, "time", 1, "islocal", true, "easetype", iTween.EaseType.easeInBack));
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("show_achivement", 0);
        }

        // The five-second wait covers the banner's slide-in and slide-out before the scene
        // changes.
        yield return new WaitForSeconds(5);
        Application.LoadLevel("Game Over");
        
    }

    /// <summary>
    /// Moves from the objectives screen into play: it starts the tutorial, shows the controls,
    /// starts the timer, enables the player script, and sets firstTime so Update begins showing
    /// progress.
    /// </summary>
    void playGameButtonAction(GameObject obj)
    {
        ninjaObject.GetComponent<GorrilaCollisionScript>().StartBasicTutorial();
        // The analytics event is logged only on iPhone and Android builds.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            FlurryAgent.Instance.logEvent("Level_" + PlayerPrefs.GetInt("Level") + " Started");
        }
        joyStickObject.transform.parent.gameObject.SetActive(true);
        

        // The map camera is turned on only when the mapPlace preference is 1.
        if (PlayerPrefs.GetInt("mapPlace", 0) == 1)
        {
            mapCamera.SetActive(true);
        }

        objective_chek = 1;
        gameTimer.SetActive(true);
        objectivesDialouge.SetActive(false);
        player.GetComponent<Gorrila>().enabled = true;
        helpButton.SetActive(true);
        firstTime = true;

        // Shows the upgrade hint dialog right away at game start, if its button is active.
        UpgradeHintButtonClickListener(null);
    }

     /// <summary>
     /// Reopens the objectives screen and freezes input by turning off the joystick, the player
     /// script and the mobile input object. It does nothing while the pause dialog is showing.
     /// firstTime is left set, so the progress text keeps updating.
     /// </summary>
     void helpGameButtonAction(GameObject obj)
    {
        if (pause_Dialog.activeInHierarchy == false)
        {
            //Disable the joy stick here
            joyStickObject.transform.parent.gameObject.SetActive(false);
            

            if (PlayerPrefs.GetInt("mapPlace", 0) == 1)
            {
                mapCamera.SetActive(false);
            }
            objective_chek = 0;            
            objectivesDialouge.SetActive(true);
            player.GetComponent<Gorrila>().enabled = false;
            inputBridge.gameObject.SetActive(false);
        }
        
    }
}
