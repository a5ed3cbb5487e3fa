/*
 * Tracks per-level kill goals for a set of animal and hunter types, shows them on an objectives
 * dialog, and ends the level once every goal is met. Start reads the "Level" preference, loads
 * that level's goal counts and icon slots, and fills the dialog. The joystick stays disabled until
 * the play button hides the dialog. Hits reported through the static GoatCollisionWithObjectType_
 * event lower the count that matches the collided object's parent tag. Update polls the counts
 * each frame and, once all are met, stores the score and loads the "Game Over" scene.
 */
using UnityEngine;

using UnityEngine.UI;

public class Objectives : MonoBehaviour {

	/// <summary>
	/// Remaining hits per type for the current level. -1 marks a type that is not a goal here: its
	/// icon is not shown and it passes the completion check. 0 means the goal is met. Only counts
	/// above 0 are ever decremented, so a count never drops below its floor.
	/// </summary>
	private int elephantCount=-1;
	private int zebraCount=-1;
	private int lionCount=-1;
	private int deerCount=-1;
	private int hipoCount=-1;
	private int wolfCount=-1;
	private int beerCount=-1;
	private int pantherCount=-1;
	private int cheetahCount=-1;
	private int gorrilaCount=-1;
	private int HunterCount=-1;
	private int FoxCount=-1;
	private int SoldierCount=-1;
	
	/// <summary>
	/// Starting goal per type, copied from the counts once the level is set up. The help dialog
	/// uses them to show progress as hits made over total.
	/// </summary>
	private int totallionCount;
	private int totalzebraCount;
	private int totalelephantCount;
	private int totaldeerCount;
	private int totalhipoCount;
	private int totalwolfCount;
	private int totalbeerCount;
	private int totalPantherCount;
	private int totalCheetahCount;
	private int totalgorrilaCount;
	private int totalHunterCount;
	private int totalFoxCount;
	private int TotalSoldierCount;
	
	
	/// <summary>
	/// Dialog shown at level start listing the goals. The play button hides it and the help button
	/// shows it again.
	/// </summary>
	public GameObject objectivesDialouge;

	/// <summary>
	/// Icon objects for each goal type, each with a child TextMesh for its count. An icon is only
	/// activated when its count is 0 or more.
	/// </summary>
	public GameObject pantherObjective;
	public GameObject zebraObjective;
	public GameObject lionObjective;

	public GameObject elephantObjective;
	public GameObject cheetaObjective;
	public GameObject deerObjective;

	public GameObject hipoObjective;
	public GameObject wolfObjective;
	public GameObject beerObjective;

	public GameObject GorilaObjective;

	public GameObject HunterObjective;
	
	public GameObject FoxObjective;
	
	public GameObject SoldierObjective;

	
	public GameObject playButton;
	public GameObject helpButton;
	
	public GameObject gameTimer;

	private GamePlay gamePlayScript;
	
	/// <summary>
	/// True until the help button is first used. While true, the dialog shows each goal as "x" plus
	/// its count. After that it shows done/total.
	/// </summary>
	private bool firstDisplay=true;
	
	/// <summary>
	/// Empty anchor objects whose positions mark the dialog slots. Each level moves its goal icons
	/// into place1, place2 and so on, in order.
	/// </summary>
	public GameObject place1;
	public GameObject place2;
	public GameObject place3;
	public GameObject place4;
	public GameObject place5;
	public GameObject place6;
	public GameObject place7;
	public GameObject place8;
	
	/// <summary>
	/// Static flag set to 0 while the objectives dialog is up and 1 once play starts. Because it is
	/// static it outlives this component and keeps its value across scene loads, so Start resets it
	/// to 0.
	/// </summary>
	public static int objective_chek=0;

	public GameObject pause_Dialog;




	public GameObject BAr_Life, BAr_Life1, LifeImage;
	




	// Use this for initialization
	void Start () {

		objective_chek=0;
		
		gamePlayScript=this.gameObject.GetComponent<GamePlay> ();
		
		// The joystick starts disabled so the player cannot move behind the dialog.
		// playGameButtonAction turns it back on.
		gamePlayScript.joyStick.GetComponent<JoyStick> ().joystickEnabled = false;
		// From here on, every hit reported by the collision script reaches
		// goatCollidedWithObjectType.
		GorrilaCollisionScript.GoatCollisionWithObjectType_ += goatCollidedWithObjectType;
		
		playButton.GetComponent<DialogButton> ().TouchDown_Click_Event += playGameButtonAction;
		helpButton.GetComponent<DialogButton> ().TouchDown_Click_Event += helpGameButtonAction;

		// Levels above 0 get goals and a dialog. For 0 or less every count stays -1, the dialog is
		// dismissed at once through the play action with a null sender, and the help button is
		// hidden.
		if (PlayerPrefs.GetInt ("Level") > 0) {
			initilizeValuesPerLevel ();
			setObjectiveIconsOnDialouge ();
		} else {
			playGameButtonAction (null);
			helpButton.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (checkLevelForComplete()) {
			// Runs on every frame where all counts are 0 or -1, storing the current ScoreScript
			// score as "Earning" before any scene change.
			PlayerPrefs.SetInt("Earning",gamePlayScript.scoreObject.GetComponent<ScoreScript>().score);;
			
			// With level 0 or less every count is -1, so the check above passes on every frame and
			// the score keeps being stored. The scene change only happens on levels above 0.
			if (PlayerPrefs.GetInt ("Level") > 0) {
				GameConstants.isGameOver = true;
				Application.LoadLevel ("Game Over");
			}
		}
	}
	
	/// <summary>
	/// Handler for the collision event. The goal type is read from the tag of the collided object's
	/// parent, not from the object itself. Hunters only count when SoldierScript.soldierHitCounts
	/// is exactly 1. Once a hunter is counted that counter goes back to 0, so each further hunter
	/// needs it to reach 1 again.
	/// </summary>
	public void goatCollidedWithObjectType(GameObject collisionObject)
	{
		string objectType = collisionObject.transform.parent.tag;
		if (objectType != "hunter_parent") {
			decreaseCountAccordingtoTag (objectType);
			collisionObject.transform.tag = "Untagged";	
		}else if(objectType.Equals("hunter_parent") && SoldierScript.soldierHitCounts == 1){
			decreaseCountAccordingtoTag (objectType);
			collisionObject.transform.tag = "Untagged";
			SoldierScript.soldierHitCounts = 0;
		}
	}

	//To initiliaze the objectives count according to current level number
	
	private void initilizeValuesPerLevel()
	{

		// Each case sets the goal counts for one level and moves that level's icons into slots in
		// order. A level outside 1 to 15 matches no case, which leaves every count at -1, so the
		// level completes on the first Update.
		int level = PlayerPrefs.GetInt ("Level");
		switch (level) {
		case 1:
			HunterCount = 2;
			// Level 1 only sets a hunter goal. The deer icon moved to the second slot is only shown
			// when its count is 0 or more, so it stays hidden.
			HunterObjective.transform.position=place1.transform.position;
			deerObjective.transform.position=place2.transform.position;
			break;
		case 2:
			gorrilaCount=1;
			zebraCount=1;
			GorilaObjective.transform.position=place1.transform.position;
			zebraObjective.transform.position=place2.transform.position;
			break;
		case 3:
			beerCount=1;
			wolfCount=1;
			beerObjective.transform.position=place1.transform.position;
			wolfObjective.transform.position=place2.transform.position;
			break;
		case 4:
			deerCount=1;
			FoxCount=1;
			deerObjective.transform.position=place1.transform.position;
			FoxObjective.transform.position=place2.transform.position;
			break;
		case 5:
			hipoCount=1;
			deerCount=1;
			zebraCount=1;
			hipoObjective.transform.position=place1.transform.position;
			deerObjective.transform.position=place2.transform.position;
			zebraObjective.transform.position=place3.transform.position;
			break;
		case 6:
			// Level 6, for example, sets zebraCount 1, wolfCount 2, beerCount 1 and lionCount 1,
			// with icons in slots 1 to 4 in that order.
			zebraCount=1;wolfCount=2;beerCount=1;lionCount=1;
			zebraObjective.transform.position=place1.transform.position;
			wolfObjective.transform.position=place2.transform.position;
			beerObjective.transform.position=place3.transform.position;
			lionObjective.transform.position=place4.transform.position;
			break;
		case 7:
			deerCount=2;
			elephantCount=1;
			gorrilaCount=1;
			deerObjective.transform.position=place1.transform.position;
			elephantObjective.transform.position=place2.transform.position;
			GorilaObjective.transform.position=place3.transform.position;
			break;
		case 8:
			beerCount=2;
			lionCount=2;
			hipoCount=1;
			wolfCount=1;
			beerObjective.transform.position=place1.transform.position;
			lionObjective.transform.position=place2.transform.position;
			hipoObjective.transform.position=place3.transform.position;
			wolfObjective.transform.position=place4.transform.position;
			break;
		case 9:
			lionCount=2;
			wolfCount=2;
			cheetahCount=2;
			pantherCount=1;
			FoxCount=1;
			lionObjective.transform.position=place1.transform.position;
			wolfObjective.transform.position=place2.transform.position;
			cheetaObjective.transform.position=place3.transform.position;
			pantherObjective.transform.position=place4.transform.position;
			FoxObjective.transform.position=place5.transform.position;
			break;
		case 10:
			pantherCount=2;
			cheetahCount=1;
			deerCount=2;
			hipoCount=1;
			FoxCount=1;
			pantherObjective.transform.position=place1.transform.position;
			cheetaObjective.transform.position=place2.transform.position;
			deerObjective.transform.position=place3.transform.position;
			hipoObjective.transform.position=place4.transform.position;
			FoxObjective.transform.position=place5.transform.position;
			break;
		case 11:
			lionCount=1;
			deerCount=2;
			wolfCount=2;
			zebraCount=2;
			cheetahCount=1;
			lionObjective.transform.position=place1.transform.position;
			deerObjective.transform.position=place2.transform.position;
			wolfObjective.transform.position=place3.transform.position;
			zebraObjective.transform.position=place4.transform.position;
			cheetaObjective.transform.position=place5.transform.position;
			break;
		case 12:
			zebraCount=3;gorrilaCount=2;beerCount=2;pantherCount=1;wolfCount=1;HunterCount=1;
			zebraObjective.transform.position=place1.transform.position;
			GorilaObjective.transform.position=place2.transform.position;
			beerObjective.transform.position=place3.transform.position;
			pantherObjective.transform.position=place4.transform.position;
			wolfObjective.transform.position=place5.transform.position;
			HunterObjective.transform.position=place6.transform.position;
			break;
		case 13:
			lionCount=1;
			deerCount=2;
			elephantCount=1;
			wolfCount=1;
			hipoCount=1;
			FoxCount=1;
			lionObjective.transform.position=place1.transform.position;
			deerObjective.transform.position=place2.transform.position;
			elephantObjective.transform.position=place3.transform.position;
			wolfObjective.transform.position=place4.transform.position;
			hipoObjective.transform.position=place5.transform.position;
			FoxObjective.transform.position=place6.transform.position;
			break;
		case 14:
			cheetahCount=1;
			lionCount=2;
			deerCount=1;
			beerCount=2;
			zebraCount=2;
			hipoCount=1;
			HunterCount=1;
			cheetaObjective.transform.position=place1.transform.position;
			lionObjective.transform.position=place2.transform.position;
			deerObjective.transform.position=place3.transform.position;
			beerObjective.transform.position=place4.transform.position;
			zebraObjective.transform.position=place5.transform.position;
			hipoObjective.transform.position=place6.transform.position;
			HunterObjective.transform.position=place7.transform.position;
			break;
		case 15:
			gorrilaCount=2;
			elephantCount=2;
			deerCount=1;
			beerCount=2;
			zebraCount=2;
			hipoCount=1;
			HunterCount=1;
			GorilaObjective.transform.position=place1.transform.position;
			elephantObjective.transform.position=place2.transform.position;
			deerObjective.transform.position=place3.transform.position;
			beerObjective.transform.position=place4.transform.position;
			zebraObjective.transform.position=place5.transform.position;
			hipoObjective.transform.position=place6.transform.position;
			HunterObjective.transform.position=place7.transform.position;
			break;
	
		}
		
		// The totals are copied after the switch, so they pick up both the level's goals and the
		// -1 of unused types. A -1 total is never displayed, because the icon for that type is not
		// activated.
		totalzebraCount=zebraCount;
		totallionCount=lionCount;
		totalelephantCount=elephantCount;
		totalPantherCount=pantherCount;
		totalCheetahCount=cheetahCount;
		totaldeerCount=deerCount;
		totalhipoCount=hipoCount;
		totalwolfCount=wolfCount;
		totalbeerCount=beerCount;
		totalgorrilaCount=gorrilaCount;
		totalHunterCount=HunterCount;
		totalFoxCount=FoxCount;
		TotalSoldierCount=SoldierCount;
	
	}

	//Decrease the objectives count according to current level each time character head hits with the objectives 
	private void decreaseCountAccordingtoTag(string tag){
		
		// The parent tag must match a case string exactly. An unlisted tag, or a type whose count
		// is 0 or -1, leaves every count unchanged, so extra hits after a goal is met do nothing.
		switch (tag) {
		case "zebra":
			if (zebraCount > 0){
				zebraCount--;}
			break;
			
		case "lion":
			if (lionCount > 0){
				lionCount--;}
			break;
			
		case "elephent":
			if (elephantCount > 0){
				elephantCount--;}
			break;

		case "panther":
			if (pantherCount > 0){
				pantherCount--;}
			break;

		case "cheetah":
			if (cheetahCount > 0){
				cheetahCount--;}
			
			break;

		case "hipo":
			if (hipoCount > 0){
				hipoCount--;}
			break;

		case "deer":
			if (deerCount > 0){
				deerCount--;}
			break;

		case "beer":
			if (beerCount > 0){
				beerCount--;}
			break;

		case "wolf":
			if (wolfCount > 0){
				wolfCount--;}
			break;

		case "gorila":
			if (gorrilaCount > 0){
				gorrilaCount--;}
			break;
			
		// A hunter is counted only when HunterCount is above 0 and soldierHitCounts equals 1. The
		// counter is then cleared so the same value cannot count a second hunter.
		case "hunter_parent":
			if (HunterCount > 0 && SoldierScript.soldierHitCounts == 1){
				HunterCount--;
				SoldierScript.soldierHitCounts = 0;
			}
			break;
			
		case "fox":
			if (FoxCount > 0){
				FoxCount--;}
			break;
		
		default:
			break;
		}
		
		
	}
	
	//Check level for complete; this function is called in update function
	private bool checkLevelForComplete(){
		// check level complete
		if (zebraCount == 0 || zebraCount==-1) {
			// Each nested test passes for a count of 0 (goal met) or -1 (no goal), so one positive
			// count anywhere makes the method return false. For level 3, beerCount and wolfCount
			// start at 1 and the rest at -1. After one beer hit and one wolf hit both are 0, and
			// the check succeeds.
			if (lionCount == 0 || lionCount==-1) {
				if (elephantCount == 0 || elephantCount==-1) {
					if (pantherCount == 0 || pantherCount==-1) {
						if (cheetahCount == 0 || cheetahCount==-1) {
							if (deerCount == 0 || deerCount==-1) {
								if (hipoCount == 0 || hipoCount==-1) {
									if (wolfCount == 0 || wolfCount==-1) {
										if (beerCount == 0 || beerCount==-1) {
											if (HunterCount ==  0 || HunterCount==-1) {
												if (FoxCount == 0 || FoxCount==-1) {
													if (gorrilaCount == 0 || gorrilaCount==-1) {
														if (SoldierCount == 0 || SoldierCount==-1) {
															//set this string value for score screen to know if level complete
															PlayerPrefs.SetString ("GameOver","LevelComplete");
															// Save writes the preferences out now instead of
															// when the application quits. It runs on every frame
															// the check succeeds.
															PlayerPrefs.Save();
															return true;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		return false;
	}
	
	// Set the icons count for each level onto Objectives dialouge box
	private void setObjectiveIconsOnDialouge()
	{
		// Each block activates an icon only when its count is 0 or more. Icons for types unused on
		// this level are never deactivated here, so they keep whatever active state the scene gave
		// them.
		if (zebraCount >= 0) {
			zebraObjective.SetActive(true);
			
			if(firstDisplay == true)
			{
				zebraObjective.GetComponentInChildren<TextMesh>().text="x"+zebraCount.ToString();
			}
			else
			{
				// Progress text is hits made over total. With totalzebraCount 3 and zebraCount 1
				// left, it reads "2/3".
				zebraObjective.GetComponentInChildren<TextMesh>().text=(totalzebraCount-zebraCount).ToString()+"/"+totalzebraCount.ToString();
			}
			
		}
		if (lionCount >= 0) {
			lionObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				lionObjective.GetComponentInChildren<TextMesh>().text="x"+lionCount.ToString();
				
			}
			else
			{
				lionObjective.GetComponentInChildren<TextMesh>().text=(totallionCount-lionCount).ToString()+"/"+totallionCount.ToString();
			}
		}
		if (cheetahCount >= 0) {
			cheetaObjective.SetActive(true);
			  if(firstDisplay == true)
			{
				
				cheetaObjective.GetComponentInChildren<TextMesh>().text="x"+cheetahCount.ToString();
				
			}
			else
			{
				cheetaObjective.GetComponentInChildren<TextMesh>().text=(totalCheetahCount-cheetahCount).ToString()+"/"+totalCheetahCount.ToString();
			}
		}
		if (pantherCount >= 0) {
			pantherObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				pantherObjective.GetComponentInChildren<TextMesh>().text="x"+pantherCount.ToString();
				
			}
			else
			{
				pantherObjective.GetComponentInChildren<TextMesh>().text=(totalPantherCount-pantherCount).ToString()+"/"+totalPantherCount.ToString();
			}
		}
		
		if (elephantCount >= 0) {
			elephantObjective.SetActive(true);
			if(firstDisplay == true)
			{
				elephantObjective.GetComponentInChildren<TextMesh>().text="x"+elephantCount.ToString();
			}
			else
			{
				elephantObjective.GetComponentInChildren<TextMesh>().text=(totalelephantCount-elephantCount).ToString()+"/"+totalelephantCount.ToString();
			}
		}
		
		if (deerCount >= 0) {
			deerObjective.SetActive(true);
			if(firstDisplay == true)
			{
				deerObjective.GetComponentInChildren<TextMesh>().text="x"+deerCount.ToString();
				
			}
			else
			{
				deerObjective.GetComponentInChildren<TextMesh>().text=(totaldeerCount-deerCount).ToString()+"/"+totaldeerCount.ToString();
			}
		}
		
		
		
		if (hipoCount >= 0) {
			hipoObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				hipoObjective.GetComponentInChildren<TextMesh>().text="x"+hipoCount.ToString();
				
			}
			else
			{
				hipoObjective.GetComponentInChildren<TextMesh>().text=(totalhipoCount-hipoCount).ToString()+"/"+totalhipoCount.ToString();
			}
		}
		if (wolfCount >= 0) {
			wolfObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				
				wolfObjective.GetComponentInChildren<TextMesh>().text="x"+wolfCount.ToString();
				
			}
			else
			{
				wolfObjective.GetComponentInChildren<TextMesh>().text=(totalwolfCount-wolfCount).ToString()+"/"+totalwolfCount.ToString();
			}
		}
		if (beerCount >= 0) {
			beerObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				beerObjective.GetComponentInChildren<TextMesh>().text="x"+beerCount.ToString();
			}
			else
			{
				beerObjective.GetComponentInChildren<TextMesh>().text=(totalbeerCount-beerCount).ToString()+"/"+totalbeerCount.ToString();
			}
		}
		if (gorrilaCount >= 0) {
			GorilaObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				GorilaObjective.GetComponentInChildren<TextMesh>().text="x"+gorrilaCount.ToString();
				
			}
			else
			{
				GorilaObjective.GetComponentInChildren<TextMesh>().text=(totalgorrilaCount-gorrilaCount).ToString()+"/"+totalgorrilaCount.ToString();
			}
		}
		if (HunterCount >= 0) {
			HunterObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				HunterObjective.GetComponentInChildren<TextMesh>().text="x"+HunterCount.ToString();
				
			}
			else
			{
				HunterObjective.GetComponentInChildren<TextMesh>().text=(totalHunterCount-HunterCount).ToString()+"/"+totalHunterCount.ToString();
				// Showing hunter progress also resets SoldierScript.soldierHitCounts to 0. The
				// next hunter is only counted after that value reaches 1 again.
				SoldierScript.soldierHitCounts = 0;
			}
		}
		if (FoxCount >= 0) {
			FoxObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				FoxObjective.GetComponentInChildren<TextMesh>().text="x"+FoxCount.ToString();
				
			}
			else
			{
				FoxObjective.GetComponentInChildren<TextMesh>().text=(totalFoxCount-FoxCount).ToString()+"/"+totalFoxCount.ToString();
			}
		}
		if (SoldierCount >= 0) {
			SoldierObjective.SetActive(true);
			if(firstDisplay == true)
			{
				
				SoldierObjective.GetComponentInChildren<TextMesh>().text="x"+SoldierCount.ToString();
				
			}
			else
			{
				SoldierObjective.GetComponentInChildren<TextMesh>().text=(TotalSoldierCount-SoldierCount).ToString()+"/"+TotalSoldierCount.ToString();
			}
		}
		
	}
	
	
	
	#region Button Actions
	
	/// <summary>
	/// Dismisses the dialog and starts play: it shows the timer and help button and re-enables the
	/// joystick. The GameObject argument is not read, which is why Start can call this with null.
	/// </summary>
	private void playGameButtonAction(GameObject obj)
	{
		helpButton.SetActive (true);
		objective_chek=1;
		gameTimer.SetActive(true);
		objectivesDialouge.SetActive(false);
		gamePlayScript.joyStick.GetComponent<JoyStick> ().joystickEnabled = true;
	}
	
	private void helpGameButtonAction(GameObject obj)
	{
		// Does nothing while the pause dialog is open. Otherwise it reopens the objectives dialog,
		// freezes the joystick and redraws the icons in done/total form. The play button then
		// closes the dialog again.
		if(pause_Dialog.activeInHierarchy == false)
		{
			objective_chek=0;
			firstDisplay=false;
			objectivesDialouge.SetActive(true);
			gamePlayScript.joyStick.GetComponent<JoyStick> ().joystickEnabled = false;
			setObjectiveIconsOnDialouge ();
		}
	}
	
	#endregion

	/// <summary>
	/// Removes the handler added in Start. Without this, the static event would keep a reference to
	/// this component and call it after it is disabled.
	/// </summary>
	void OnDisable(){
		
		GorrilaCollisionScript.GoatCollisionWithObjectType_ -= goatCollidedWithObjectType;
	}

}
