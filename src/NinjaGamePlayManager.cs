/*
 * Runs a single level. It reads the saved "Level" preference as a zero-based index and switches on
 * only that index's enemy and guard groups. Each physics step it checks whether every DoneEnemyAI
 * in both groups has its Animator "dead" flag set while the player's health is above zero. The
 * first time that holds, it saves the next level and the unlocked-level count, adds that level's
 * completion XP to the stored "total_xp", and shows either the achievement bar or the pause screen
 * in complete mode. Enemy queries, kill counts and XP figures all read the same per-level groups
 * and the "total_xp" preference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Invector.CharacterController;
using UnityEngine.Advertisements;

public class NinjaGamePlayManager : MonoBehaviour {
	public ReviveDlg dlg_revive;
	public LevelTime lvlTimer;

	[SerializeField]
	private bool enableTestMode;
	private bool isReviveDlgShownForThisLevelInThisSession;
	public GameObject playerNinja;

	public GameObject LevelStartactionCamera;
	public GameObject[] Enemies;
	public GameObject[] Guards;
	public GameObject[] Barriers;
	/// <summary>
	/// XP awarded for finishing each level, indexed by the zero-based LevelNumber, so it needs an
	/// entry for every level that Enemies covers.
	/// </summary>
	public int[] regionOneCompletionXP;
	/// <summary>
	/// Copy of the stored "total_xp" taken in OnEnable, so currentLevelXP reports only what was
	/// earned since this level started.
	/// </summary>
	private int prevLevelXP;
	public GameObject pauseScreen;
	public static string GA_SceneName = "Game Play";
	public int rewardQty = 250;
	/// <summary>
	/// Zero-based level index: the saved "Level" preference minus one, so a stored 1 selects
	/// Enemies[0] and Guards[0].
	/// </summary>
	public int LevelNumber = 1;
	/// <summary>
	/// Cameras that resetDeathAction destroys one at a time from the front of the list before
	/// handing control back to the player camera.
	/// </summary>
	private List<Transform> cameraList;
	/// <summary>
	/// Latch for the completion check in FixedUpdate, so the level save, XP award and end screen
	/// run only once even though the all-dead condition stays true on later steps.
	/// </summary>
	private bool levelCompleteCalled;
	public achievementBar _achievementBar;

	/// <summary>
	/// After the delay, restores player health for the current level index, revives the controller,
	/// then resets the level timer and sets it to virtual infinity.
	/// </summary>
	IEnumerator reviveRoutien(float delay) {
		yield return new WaitForSeconds(delay);
		playerNinja.transform.GetComponent<DonePlayerHealth>().updateNinjaHealth(LevelNumber);
		playerNinja.transform.GetComponent<NewControl>().revive();
		lvlTimer.setLevelTime();
		lvlTimer.setVirtualInfinity();
	}

	[SerializeField]
	private string UnitygameId = "YOUR_UNITY_GAME_ID";

	void Start() {
		if (Application.platform == RuntimePlatform.Android) {
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		GameConstants.Reset();
		// Unity calls OnEnable before Start, so this re-reads the same index OnEnable already set.
		LevelNumber = PlayerPrefs.GetInt("Level", 1) -1;
		ConsoliAds.Instance.HideBanner();
	}

	public GameObject getCurrentEnemy() {
		// Re-reads the level on each call. The result is the first DoneEnemyAI found under that
		// level's enemy group, with the group object itself searched first.
		LevelNumber = PlayerPrefs.GetInt("Level", 1) -1;
		return Enemies[LevelNumber].transform.GetComponentInChildren<DoneEnemyAI>().gameObject;
	}

	/// <summary>
	/// Gathers DoneEnemyAI components under the current enemy group and then the guard group,
	/// keeping those whose "dead" flag is false. By default GetComponentsInChildren skips inactive
	/// objects, so only active enemies are returned.
	/// </summary>
	public List<DoneEnemyAI> getAllLivingEnemies() {
		List<DoneEnemyAI> enemies = new List<DoneEnemyAI>();

		enemies.Clear();

		GameObject levelGroup = Enemies[LevelNumber];
		var lEnemies = levelGroup.GetComponentsInChildren<DoneEnemyAI>();

		if (lEnemies != null) {
			foreach (var lEnemy in lEnemies) {
				var lAnimator = lEnemy.GetComponent<Animator>();
				if (!lAnimator.GetBool("dead"))
					enemies.Add(lEnemy);
			}
		}

		levelGroup = Guards[LevelNumber];
		lEnemies = levelGroup.GetComponentsInChildren<DoneEnemyAI>();

		if (lEnemies != null) {
			foreach (var lEnemy in lEnemies) {
				var lAnimator = lEnemy.GetComponent<Animator>();
				if (!lAnimator.GetBool("dead"))
					enemies.Add(lEnemy);
			}
		}

		return enemies;
	}

	/// <summary>
	/// Returns the first living enemy in getAllLivingEnemies order that is under 8 units from the
	/// player, not the closest one; returns null when none is in range. For example, with enemies
	/// at 7 and 3 units in that order, it returns the one at 7.
	/// </summary>
	public Transform getNearestEnemy(Transform player) {
		List<DoneEnemyAI> lEnemies = getAllLivingEnemies();
		foreach (DoneEnemyAI lEnemy in lEnemies) {
			Vector3 playerToTargetVector = player.transform.position - this.transform.position;

			float dist = Vector3.Distance(lEnemy.transform.position, player.transform.position);
			if (dist < 8f) {
				return lEnemy.transform;
			}

		}
		return null;
	}

	public GameObject[] getCurrentGuards() {
		// Builds one GameObject entry per guard DoneEnemyAI, in the same order.
		DoneEnemyAI[] lGuards = Guards[LevelNumber].transform.GetComponentsInChildren<DoneEnemyAI>();
		GameObject[] returnGuards = new GameObject[lGuards.Length];

		for (int i = 0; i < lGuards.Length; i++) {
			returnGuards[i] = lGuards[i].gameObject;
		}

		return returnGuards;

	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so this delay does not run out while timeScale is 0.
	/// Afterwards it destroys every listed camera, restores time, and re-enables the player's
	/// TPCamera and Camera, pointing the ThirdPersonController back at that TPCamera.
	/// </summary>
	IEnumerator resetDeathAction(float time) {
		yield return new WaitForSeconds(time);
		while (cameraList.Count > 0) {
			Destroy(cameraList[0].gameObject);
			cameraList.RemoveAt(0);
		}

		Time.timeScale = 1;
		playerNinja.GetComponent<NewControl>().cam.transform.
		GetComponent<TPCamera>().enabled = true;
		playerNinja.GetComponent<ThirdPersonController>().tpCamera = playerNinja.GetComponent<NewControl>().cam.transform.
		GetComponent<TPCamera>();
		playerNinja.GetComponent<NewControl>().cam.transform.
		GetComponent<Camera>().enabled = true;
	}

	IEnumerator ActionCameragoBacktoPlayer(float time, Transform actionCamera) {
		yield return new WaitForSeconds(time);
	}

	void OnEnable() {
		LevelNumber = PlayerPrefs.GetInt("Level", 1) -1;
		// The intro camera takes the one-based level number, hence LevelNumber + 1.
		LevelStartactionCamera.GetComponent<animatedStartCam>().ShowForLevel(LevelNumber + 1, 
                                                                             playerNinja.GetComponent<NewControl>().cam);
		// The stored count takes precedence; the static value is only the fallback when no
		// "gameCount" key exists yet.
		GameConstants.gamePlayCount = PlayerPrefs.GetInt("gameCount", GameConstants.gamePlayCount);
		GameConstants.gamePlayCount++;
		PlayerPrefs.SetInt("gameCount", GameConstants.gamePlayCount);
		PlayerPrefs.Save();

		prevLevelXP = PlayerPrefs.GetInt("total_xp", 0);
		// Turn off all the enemies
		foreach (GameObject enemyGroup in Enemies)
			enemyGroup.SetActive(false);

		foreach (GameObject guardGroup in Guards)
			guardGroup.SetActive(false);
		//Turn on the current level enemies
		LevelNumber = PlayerPrefs.GetInt("Level", 1) -1;
		Enemies[LevelNumber].SetActive(true);
		Guards[LevelNumber].SetActive(true);
	}

	public int currentLevelXP {
		get {
			// Clamped at zero: with 1200 stored now and a baseline of 1000 it returns 200, and if
			// the stored total fell below the baseline it returns 0.
			int diff = PlayerPrefs.GetInt("total_xp", 0) - prevLevelXP;
			return (diff > 0) ? diff : 0;
		}
	}

	public int totalXP {
		get {
			return PlayerPrefs.GetInt("total_xp", 0);
		}
	}

	public int noOfGuardsKilled() {
		return getNumberOfKilled(Guards[LevelNumber]);
	}

	public int noOfEnemiesKilled() {
		return getNumberOfKilled(Enemies[LevelNumber]);
	}

	public void updateBonusXp(int xpVal) {
		// Saves immediately; totalXP and currentLevelXP read the value back from PlayerPrefs.
		PlayerPrefs.SetInt("total_xp", PlayerPrefs.GetInt("total_xp", 0) + xpVal);
		PlayerPrefs.Save();
	}

	void FixedUpdate() {
		if (!levelCompleteCalled && isGroupKilled(Enemies[LevelNumber]) && isGroupKilled(Guards[LevelNumber])
			&& playerNinja.GetComponent<DonePlayerHealth>().health > 0f) {
			levelCompleteCalled = true;
			// Only indices 0 to 3 advance progress. For LevelNumber 2, "Level" becomes 4, which
			// the next OnEnable reads as index 3. The same value is stored as the unlocked count
			// under a key built from the region index plus one, so region 0 gives
			// "mission1unlocked_levels".
			if (LevelNumber < 4) {
				PlayerPrefs.SetInt("Level", LevelNumber + 2);
				int regionIndex = PlayerPrefs.GetInt("saved_region_index", 0);
				PlayerPrefs.SetInt("mission" + (regionIndex + 1) + "unlocked_levels", LevelNumber + 2);
				PlayerPrefs.Save();
				Debug.Log("Gameover " + regionIndex);
			}
			// Completion XP is added for every level, including those past index 3.
			updateBonusXp(regionOneCompletionXP[LevelNumber]);
			// When the one-based level number is even, the achievement bar is shown instead of the
			// complete screen: index 3 is level 4, which gives achievement index 2. Odd levels, or
			// a missing bar, go straight to ShowCompleteScreen.
			if (_achievementBar && (LevelNumber + 1) % 2 == 0) {
				achievementBar.achievementIndex = (LevelNumber + 1) / 2;
				_achievementBar.gameObject.SetActive(true);
			} else {
				ShowCompleteScreen();
			}
		}
	}

	public void showPauseScreen() {
		pauseScreenNew.windowMode mScreenMode = pauseScreenNew.windowMode.PAUSE_WINDOW;
		GameConstants.isGamePaused = true;
		StartCoroutine(showPauseCompleteFailedScreen(mScreenMode, 0f));

		Debug.Log("Pause Screeen is True" + GameConstants.isGamePaused);
		// Freezes time right away; the coroutine sets 0 again for pause mode once its wait ends.
		Time.timeScale = 0f;
	}

	public void showFailedScreen() {
		continueToFailedScreen();
	}

	public void continueToFailedScreen() {
		StartCoroutine(showPauseCompleteFailedScreen(pauseScreenNew.windowMode.FAILED_WINDOW, 0f));
	}

	public void ShowCompleteScreen() {
		// Waits 1.5 seconds of scaled time before the completion window opens.
		StartCoroutine(showPauseCompleteFailedScreen(pauseScreenNew.windowMode.COMPLETE_WINDOW, 1.5f));
	}

	/// <summary>
	/// Shared by the pause, failed and complete screens. After the delay it clears the game-over-ad
	/// flag, writes the window mode onto pauseScreenNew, and only then activates the screen object.
	/// </summary>
	private IEnumerator showPauseCompleteFailedScreen(pauseScreenNew.windowMode mode, float sec) {
		yield return new WaitForSeconds(sec);

		if (Application.platform == RuntimePlatform.Android){ 
		} else if (Application.platform == RuntimePlatform.IPhonePlayer){
		}

		if(mode == pauseScreenNew.windowMode.PAUSE_WINDOW) {
			Time.timeScale = 0f;
		}

		Debug.Log("yaha");
		GameConstants.isGameOverAdShown = false;
		pauseScreen.GetComponent<pauseScreenNew>().mWindowMode = mode;
		pauseScreen.SetActive(true);
	}

	/// <summary>
	/// Counts dead members of a group. The group object is checked itself if it has a DoneEnemyAI,
	/// then every DoneEnemyAI that GetComponentsInChildren returns.
	/// </summary>
	private int getNumberOfKilled(GameObject parrent) {
		int res = 0;
		if (parrent.GetComponent<DoneEnemyAI>()) {
			var lAnimator = parrent.GetComponent<Animator>();

			if (lAnimator.GetBool("dead")) {
				res++;
			}
		}

		var lEnemies = parrent.GetComponentsInChildren<DoneEnemyAI>();
		if (lEnemies != null) {
			foreach (var lEnemy in lEnemies) {
				var lAnimator = lEnemy.GetComponent<Animator>();
				if (lAnimator.GetBool("dead")) {
					res++;
				}
			}
		}
		return res;
	}

	/// <summary>
	/// Returns true when no DoneEnemyAI in the group has a false "dead" flag, so a group with none
	/// counts as killed. It returns at the first living child found.
	/// </summary>
	private bool isGroupKilled(GameObject parrent) {
		bool res = true;
		if (parrent.GetComponent<DoneEnemyAI>()) {
			var lAnimator = parrent.GetComponent<Animator>();

			if (!lAnimator.GetBool("dead")) {
				res = false;
			}
		}

		var lEnemies = parrent.GetComponentsInChildren<DoneEnemyAI>();
		if (lEnemies != null) {
			foreach (var lEnemy in lEnemies) {
				var lAnimator = lEnemy.GetComponent<Animator>();
				if (!lAnimator.GetBool("dead")) {
					res = false;
					return res;
				}
			}
		}
		return res;
	}
}
