using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class mobileInputBridge : MonoBehaviour {
	public TouchPad touchPad;
	public GameObject btnAttackP;
	// The buttons used only in career mode, set on the scene object.
	public GameObject[] careerModeButtons;

	public void ShowButtonsForCareerMode () {
		foreach (GameObject button in careerModeButtons) {
			button.SetActive(true);
		}
	}

	public IEnumerator NextTutorial (float delay) {
		yield return new WaitForSeconds(delay);
		GameConstants.SetTutorialIndex(GameConstants.GetTutorialIndex() + 1);
	}
}
