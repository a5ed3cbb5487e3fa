/*
 * Shows and hides the parts of an on-screen tutorial hint: a text panel with its background, a
 * hand image with its caption, and a joystick marker placed at a given position. Each ShowTutorial
 * overload turns the background on and the hand hint off, while HideTutorial turns the text,
 * background and hand off. The joystick marker is shown and hidden only through its own two
 * methods. iTween drives the animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial : MonoBehaviour {
    public Transform tutorialBackground;
    public Transform hintIcon;
    public Transform hintHandTexture;
    public Transform hintJoystickObject;
    public Text tutorialText;
    public Text hintHandText;
    // Use this for initialization
    void Start() {
        // Rotating to z 720 over 2 seconds with a linear looping ease spins the icon twice per
        // cycle with no easing pause between cycles.
        iTween.RotateTo(hintIcon.gameObject, iTween.Hash("z", 720, "time", 2, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
    }
    public void ShowTutorialHand() {
        tutorialBackground.gameObject.SetActive(false);
        hintHandTexture.gameObject.SetActive(true);
        hintHandText.gameObject.SetActive(true);
    }
    public void SetTutorialText(string text_) {
        tutorialText.text = text_;
    }
    public void ShowTutorial(string text) {
        tutorialText.gameObject.SetActive(true);
        tutorialText.text = text;
        tutorialBackground.gameObject.SetActive(true);
        HideHandTutorial();
    }
    public void ShowTutorial(string text_, Vector3 position_) {
        tutorialText.gameObject.SetActive(true);
        tutorialText.text = text_;
        tutorialBackground.gameObject.SetActive(true);
        tutorialBackground.position = position_;
        HideHandTutorial();
        // Turns this object back to z 0 with an overshooting ease, then pulses the background
        // between its current scale and 1.05 in a ping-pong loop.
        iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(tutorialBackground.gameObject, iTween.Hash("x", 1.05f, "y", 1.05f, "time", 0.5f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    public void HideTutorial() {
        tutorialText.gameObject.SetActive(false);
        tutorialBackground.gameObject.SetActive(false);
        HideHandTutorial();
    }

    public void ShowTutorial( bool isTextEnabled) {
        tutorialText.gameObject.SetActive(isTextEnabled);
        tutorialBackground.gameObject.SetActive(true);
        HideHandTutorial();
    }

    public void ShowTutorialWithClearText() {
        // Clears the text but leaves the text object's active state and the hand hint as they
        // were.
        tutorialText.text = string.Empty;
        tutorialBackground.gameObject.SetActive(true);
    }

    public void HideHandTutorial() {
        hintHandTexture.gameObject.SetActive(false);
        hintHandText.gameObject.SetActive(false);
    }

    public void ShowTutorialWithJoystickObject(Vector3 position) {
        hintJoystickObject.gameObject.SetActive(true);
        hintJoystickObject.transform.position = position;
    }

    public void HideJoystickTutorial() {
        hintJoystickObject.gameObject.SetActive(false);
    }
}
