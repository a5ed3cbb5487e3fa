/*
 * Toggles the third-person camera between a locked "OldFollowCamera" state and the "Default" state
 * from a UI button. GameConstants.isLockedFollowCamera holds the current mode, and each switch
 * also flips the controller's olDFollowCam, shows either the camera triggers or the touchpad, and
 * swaps the button sprite. Start forces the locked mode.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;

public class switchCamera : MonoBehaviour
{
    public TPCamera tpCamera;
    public GameObject cameraTriggers;
    public GameObject touchpad;
    public ThirdPersonController playerTPConroller;
    public Sprite img_farCamera;
    public Sprite img_oldNearCamera;
    Image image;
    public TutorialStatesHandler tutorialHandler;
    public Text cameraSwitchTutorialText;
    bool camSwitchedOnceInTutorial = false;

    // Start is called before the first frame update
    void Start()
    {
        if(playerTPConroller)
        {
            // Gives the controller a reference to this button's GameObject.
            playerTPConroller.cameraSwitchBtn = this.gameObject;
        }

        image = GetComponent<Image>();

        // mouseY is zeroed before the state change and set to 9.8 after it, the same value
        // BtnClicked uses when returning to the locked mode.
        tpCamera.mouseY = 0;
        GameConstants.isLockedFollowCamera = true;
        tpCamera.ChangeState("OldFollowCamera", true);
        cameraTriggers.gameObject.SetActive(false);
        touchpad.gameObject.SetActive(true);
        playerTPConroller.olDFollowCam = true;
        tpCamera.mouseY = 9.8f;
        image.overrideSprite = img_oldNearCamera;
    }

    private void Update()
    {
        // Turns the touchpad back on if it was hidden while the locked follow camera is active.
        if(playerTPConroller.olDFollowCam && !touchpad.gameObject.activeSelf)
        {
            touchpad.gameObject.SetActive(true);
        }
    }

    public void BtnClicked()
    {
        // Clicks do nothing while the camera is in the "Aim" state.
        if (!tpCamera.currentState.Name.Equals("Aim"))
        {
            camSwitchedOnceInTutorial = true;

            // The first switch moves the tutorial from step 0 to step 1; other indices are left
            // unchanged.
            if (tutorialHandler.TuTorialIndex == 0)
            {
                tutorialHandler.TuTorialIndex = 1;
            }

            if (GameConstants.isLockedFollowCamera)
            {
                GameConstants.isLockedFollowCamera = false;
                tpCamera.ChangeState("Default", true);
                cameraTriggers.gameObject.SetActive(true);
                touchpad.gameObject.SetActive(false);
                playerTPConroller.olDFollowCam = false;
                image.overrideSprite = img_farCamera;
            }
            else
            {
                GameConstants.isLockedFollowCamera = true;
                tpCamera.ChangeState("OldFollowCamera", true);
                cameraTriggers.gameObject.SetActive(false);
                touchpad.gameObject.SetActive(true);
                playerTPConroller.olDFollowCam = true;
                tpCamera.mouseY = 9.8f;
                image.overrideSprite = img_oldNearCamera;
            }
        }
    }
}
