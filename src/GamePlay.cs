/*
 * Runs the gameplay scene's controls around the player. At Start it subscribes to the collision
 * event, wires the pause, resume, restart and main-menu buttons, and chooses between the map, the
 * objective dialog and direct play from the "mapPlace" and "Level" preferences. Each collision
 * reported by GorrilaCollisionScript plays a fixed hit sound on the camera's audio source and, for
 * recognised object names, an extra clip on the goat's source. Pausing and resuming switch static
 * flags shared with other scripts, the joystick and the input-bridge UI. The collision
 * subscription is removed in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class GamePlay : MonoBehaviour {
    private mobileInputBridge inputBridge;
	public GameObject goat;
	
	public GameObject scoreObject;
	public GameObject timeObject;
	public GameObject joyStick;
	public GameObject pauseButton;
	public  GameObject pauseDialouge;

    public GameObject tutorialDialouge;

	public GameObject camera;
	public GameObject mapCamera;
	public GameObject mapPlace;
    
    public GameObject restartButton;
    public GameObject resumeButton;
    public GameObject mainMenuButton;
    public AudioClip wolfHitSound;
    public AudioClip hipoSound;   
    public AudioClip wolfSound;
    public AudioClip beerSound;
    
    public AudioClip deerSound;
    public AudioClip GorrilaSound;
    public AudioClip woodHit;
    public AudioClip lionSound;
    public AudioClip zebraSound;
    public AudioClip pantherSound;
	AudioSource mainAudioSource;
	AudioSource secondaryAudioSource;

    /// <summary>
    /// Categories returned by getObjectType from a parent object's tag.
    /// </summary>
    enum CollisionObjectType
    {
        livingObjects,
        poles,
        fences,
        vehicals,
        animals
    }
    /// <summary>
    /// Read by pauseButtonAction to decide whether a press pauses or resumes. It is set true only
    /// when pauseGame actually opens the pause dialog.
    /// </summary>
    bool gamePaused;
	/// <summary>
	/// Static so other scripts can read it: 1 while the pause dialog is open, 0 otherwise, and
	/// reset to 0 in Start.
	/// </summary>
	public static int time_chek;

	public GameObject BeetAnimationButton;
	public GameObject GorrilaObject;
    public Camera MainCam;
    public Camera cam2;

	public static int chek = 0;
	public GameObject ObjectiveDialogue;
    public GameObject player;

	void OnApplicationQuit()
	{
						if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
										Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
										AGameUtils.closeAnalytics ();
								}
	}
	void OnApplicationPause(bool pauseStatus)
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {	
			
		
		if (pauseStatus) {
						AGameUtils.closeAnalytics ();
				} else {
						AGameUtils.initAnalytics ();
				}
		}
	}

    private void Awake()
    {
        // Needs an object named "Mobile_ui" with a mobileInputBridge; if Find returns null, the
        // GetComponent call throws. Doing this in Awake makes inputBridge available before Start
        // uses it.
        inputBridge = GameObject.Find("Mobile_ui").GetComponent<mobileInputBridge>();
    }
    void Start()
    {
        // Hides the banner during play; mainMenuButtonAction shows it again when leaving.
        MoPubAds.hideBanner(true);
        time_chek = 0;
		// A static event, so the matching removal in OnDisable keeps the destroyed scene from
		// still receiving callbacks.
		GorrilaCollisionScript.GoatCollisionWithObjectType_ += goatCollidedWithObjectType;

        pauseButton.GetComponent<DialogButton>().TouchDown_Click_Event += pauseButtonAction;


        mainAudioSource = camera.GetComponent<AudioSource>();
        secondaryAudioSource = goat.GetComponent<AudioSource>();
        


        restartButton.GetComponent<DialogButton>().TouchDown_Click_Event += restartButtonAction;
        resumeButton.GetComponent<DialogButton>().TouchDown_Click_Event += resumeButtonAction;
        mainMenuButton.GetComponent<DialogButton>().TouchDown_Click_Event += mainMenuButtonAction;

        
        // Unless mapPlace is 1, the map view is shown and the map camera and objective dialog are
        // hidden.
        if (PlayerPrefs.GetInt("mapPlace",0) != 1)
        {
            mapCamera.SetActive(false);
			ObjectiveDialogue.SetActive(false);
            mapPlace.SetActive(true);
            
        }

        // Level 0 overrides the map setup: no map and no objective, and the player's Gorrila
        // component is enabled at once. Other levels show the objective dialog and hide the input
        // bridge, which checkTutorialOnGamePlayStart or ShowUIElements turn back on.
        if (PlayerPrefs.GetInt("Level") == 0)
        {
            mapPlace.SetActive(false);
            mapCamera.SetActive(false);
			ObjectiveDialogue.SetActive(false);
			player.GetComponent<Gorrila>().enabled =true;

        }
        else
        {
		ObjectiveDialogue.SetActive(true);
		inputBridge.gameObject.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Every collision plays wolfHitSound on the camera source. A second, name-based clip overlaps
    /// it on the goat's source when returnClipForCollisionObject finds one.
    /// </summary>
    public void goatCollidedWithObjectType(GameObject collisionObject)
    {
        mainAudioSource.clip = wolfHitSound;
        mainAudioSource.PlayOneShot(wolfHitSound);
      
        AudioClip clipTOPlay = returnClipForCollisionObject(collisionObject);
		if (clipTOPlay != null)
        {
                secondaryAudioSource.PlayOneShot(clipTOPlay, 1.0f);
        }

    }

    /// <summary>
    /// Turns the input UI back on. The first time only (tutorial preference not 1) it hides the
    /// joystick's parent for 5 s, shows the tutorial dialog, destroys it after 5 s and saves the
    /// flag. It returns true only on that first run.
    /// </summary>
    public bool checkTutorialOnGamePlayStart()
    {
        
        inputBridge.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("tutorial") != 1)
        {
            joyStick.transform.parent.gameObject.SetActive(false);
            tutorialDialouge.SetActive(true);
            Destroy(tutorialDialouge,5.0f);
            StartCoroutine(HideTutorialDialog());
            PlayerPrefs.SetInt("tutorial", 1);
            PlayerPrefs.Save();
            return true;
        }
        return false;
    }

    IEnumerator HideTutorialDialog()
    {
        yield return new WaitForSeconds(5.0f);
        joyStick.transform.parent.gameObject.SetActive(true);
    }

    void pauseButtonAction(GameObject obj)
    {
        if(gamePaused)
        {
            resumeGame();
        }
        else
        {
            pauseGame();
        }
    }

    public void HideUIElements()
    {
        inputBridge.gameObject.SetActive(false);
    }

    public void ShowUIElements()
    {
        inputBridge.gameObject.SetActive(true);

    }



    /// <summary>
    /// Hides the UI and sets the shared pause flags every time. The dialog opens and the joystick
    /// is disabled only on level 0 or when NewObjectiveScript.objective_chek is 1. Otherwise
    /// gamePaused stays false, so the next press calls pauseGame again rather than resumeGame.
    /// </summary>
    void pauseGame()
    {
        HideUIElements();

        GameConstants.isGamePaused = true;
        ENinjaScript.pausCheck = true;
        if (PlayerPrefs.GetInt("mapPlace",0) == 1)
        {
            mapCamera.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level") == 0)
        {
            time_chek = 1;
            JoyStick joystickObj = joyStick.GetComponent<JoyStick>();
            joystickObj.joystickEnabled = false;

            pauseDialouge.SetActive(true);
            gamePaused = true;
            pauseButton.SetActive(false);
        }
        else
        {
            if (NewObjectiveScript.objective_chek == 1)
            {
                time_chek = 1;
                JoyStick joystickObj = joyStick.GetComponent<JoyStick>();
                joystickObj.joystickEnabled = false;

                pauseDialouge.SetActive(true);
                gamePaused = true;
                pauseButton.SetActive(false);
            }
        }


		
    }

    /// <summary>
    /// Restores everything without conditions, bringing back the map camera when mapPlace is 1.
    /// </summary>
    void resumeGame()
    {

        ShowUIElements();

        GameConstants.isGamePaused = false;
        ENinjaScript.pausCheck = false;
        if (PlayerPrefs.GetInt("mapPlace",0) == 1)
        {
            mapCamera.SetActive(true);
        }
        time_chek = 0;
        JoyStick joystickObj = joyStick.GetComponent<JoyStick>();
        joystickObj.joystickEnabled = true;
        pauseDialouge.SetActive(false);
        gamePaused = false;
        pauseButton.SetActive(true);
    }

    /// <summary>
    /// Classifies by the parent's tag, so checkObject must have a parent or the tag access throws.
    /// Unmatched tags fall back to poles, and many tags map to animals.
    /// </summary>
    CollisionObjectType getObjectType(GameObject checkObject)
    {
        CollisionObjectType objType = CollisionObjectType.poles;

        string objTag = checkObject.transform.parent.tag;

        switch (objTag)
        {
            case "Poles":
                objType = CollisionObjectType.poles;
                break;
            case "Fence":
                objType = CollisionObjectType.fences;
                break;
            case "Living":
                objType = CollisionObjectType.livingObjects;
                break;
            case "Vehicals":
                objType = CollisionObjectType.vehicals;
                break;
            case "animal":
                objType = CollisionObjectType.animals;
                break;
            case "horse":
                objType = CollisionObjectType.animals;
                break;
            case "cow":
                objType = CollisionObjectType.animals;
                break;
            case "elephant":
                objType = CollisionObjectType.animals;
                break;
            case "lion":
                objType = CollisionObjectType.animals;
                break;
            case "goat":
                objType = CollisionObjectType.animals;
                break;
            case "container":
                objType = CollisionObjectType.animals;
                break;
            case "deer":
                objType = CollisionObjectType.animals;
                break;
            case "beer":
                objType = CollisionObjectType.animals;
                break;
            case "hipo":
                objType = CollisionObjectType.animals;
                break;
            case "wolf":
                objType = CollisionObjectType.animals;
                break;
            default:
                break;
        }
        return objType;
    }

    int getScore()
    {
        return scoreObject.GetComponent<ScoreScript>().score;
    }

    /// <summary>
    /// Matches the object's exact name. Unknown names return null, which goatCollidedWithObjectType
    /// skips. Some names share a clip: ZEBRA and Fox, panther and cheetahh, and the two Gorilla
    /// names.
    /// </summary>
    AudioClip returnClipForCollisionObject(GameObject obj)
    {
        string objname = obj.transform.name;

        AudioClip clip = null;
        {
            switch (objname)
            {
                case "Deer":
                    clip = deerSound;
                    break;
			
                case "Wolf":
                    clip = wolfSound;
                    break;
			
                case "HIPPOPOTAMUS":
                    clip = hipoSound;
                    break;
			
                case "Coffin_Box":
                    clip = woodHit;
                    break;
			
                case "BEAR":
                    clip = beerSound;
                    break;
			
                case "LION":
                    clip = lionSound;
                    Debug.Log ("lioooooooooooooooooooooooooooooo");
                    break;
			
                case "ZEBRA":
				case "Fox":
                    clip = zebraSound;
                    break;
			
                case "panther":
                case "cheetahh":
                    clip = pantherSound;
                    break;
                case "GOAT":
                    clip = wolfHitSound;
                    break;
                case "Gorilla2":
			case "Gorilla":
                    clip = GorrilaSound;
                    break;
            }
        }

      

        return clip;
    }

    /// <summary>
    /// Clears the static pause flag before reloading, because static fields keep their values
    /// across scene loads.
    /// </summary>
    void restartButtonAction(GameObject obj)
    {
        ENinjaScript.pausCheck = false;
        Application.LoadLevel("GamePlay");
    }

    /// <summary>
    /// Goes through pauseButtonAction, which resumes because gamePaused is true while the pause
    /// dialog is open.
    /// </summary>
    void resumeButtonAction(GameObject obj)
    {
        pauseButtonAction(null);
    }

    void mainMenuButtonAction(GameObject obj)
    {
        ENinjaScript.pausCheck = false;
        MoPubAds.hideBanner(false);
        Application.LoadLevel("Mainmenu2");
    }

    void OnDisable()
    {
        GorrilaCollisionScript.GoatCollisionWithObjectType_ -= goatCollidedWithObjectType;
    }


	/// <summary>
	/// Plays the gorilla sound, waits 5 s, then switches back from cam2 to MainCam and re-enables
	/// the Gorrila component and the animation button.
	/// </summary>
	IEnumerator AnimationButtonDelay()
	{

		secondaryAudioSource.PlayOneShot(GorrilaSound);
		yield return new WaitForSeconds(5.0f); 

		MainCam.enabled = true;
		cam2.enabled = false;
		GorrilaObject.GetComponentInParent<Gorrila>().enabled = true;
		BeetAnimationButton.GetComponent<DialogButton>().enabled = true;



	}

}
