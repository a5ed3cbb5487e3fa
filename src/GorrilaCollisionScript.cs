/*
 * Handles the player's health, hits, trigger contacts and kill scoring. Start resets game
 * constants and zeroes the saved score. It also detaches the enemy ninjas and works out how much
 * of the health bar one hit removes. Trigger helpers elsewhere pass each contact in through
 * TriggerEnter, TriggerStay and TriggerExit with the caller's name. That name is stored in
 * triggerCallerObject, and OnObjectCollisionEnter and Collision_Cam_Delay later choose a camera by
 * it. Hit and HitByNinja shrink the bar, and at zero they kill the hero and start GameOver, which
 * loads the "Game Over" scene. Update keeps the score text in line with PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;

public class GorrilaCollisionScript : MonoBehaviour {
    public static int col_chek = 0;
    public GamePlay gamePlayObjects;
    public static event Action<GameObject> GoatCollisionWithObjectType_;

    public GameObject scoreObject;
    Gorrila goatScript;
    public Transform hint1;
    public GameObject bullet;
    public GameObject Blood;
    public Camera cam1;
    public Camera cam2;
    public GameObject healthBarBack;
    public TextMesh Health_Increasing_Animals_text;
    public GameObject Blinking_Button;
    public GameObject fightButton;
    public static int HomeEntranceChek;
    public static int BuletChek;
    public Camera AnimatedCam;
    public AudioClip FireSound;
    public GameObject hintBtn;
    public UnityEngine.UI.Text   scoretext2;
    public AudioClip Gorrilla_DeathSound;
    public AudioClip LionDeathSound;
    public AudioClip FoxDeathSound;
    public AudioClip ApeDeathSound;
    public AudioClip NinjaAtackSound;

    public static bool  waterCheck;
    public GameObject PlayerHealth;
    public GameObject mapCamera;
   

    public GameObject objectiveDialog;
    public GameObject[] EnemyNinja;
    public Transform EnemyNinjaObject;
    HeroCtrl heroControl;

    private mobileInputBridge inputBridge;
    public Transform TutorialTargetFollowObject1;

    /// <summary>
    /// The share of the health bar's x scale removed per hit. For example, a scale of 1 and
    /// PlayerHealth 25 give 0.25. The bar then goes 1, 0.75, 0.5, 0.25, about 0, and the fourth hit
    /// kills.
    /// </summary>
    float playerHealthOffset;
    RaycastHit hit;
    public float GetPlayerHealthOffset()
    {
        return playerHealthOffset;
    }
    /// <summary>
    /// An active object named "Mobile_ui" carrying mobileInputBridge must exist when this runs, or
    /// the GetComponent call fails.
    /// </summary>
    private void Awake()
    {
         inputBridge = GameObject.Find("Mobile_ui").GetComponent<mobileInputBridge>();
    }

    void Start()
    {

        GameConstants.Reset();
        // The children are copied out before any is detached. Detaching inside this loop would
        // shrink childCount and shift the indices of the children still left.
        EnemyNinja = new GameObject[EnemyNinjaObject.childCount];
        for (int i = 0; i < EnemyNinjaObject.childCount; i++)
        {
            EnemyNinja[i] = EnemyNinjaObject.GetChild(i).gameObject;
        }
         for (int i = 0; i < EnemyNinja.Length; i++)
        {
            EnemyNinja[i].transform.parent = null;
    
        }
        heroControl = transform.GetComponent<HeroCtrl>();
        // timeScale carries over between scenes, so a pause left from before is cleared here.
        Time.timeScale = 1;
        // The score is saved as 0 and then read back, so the label starts at 0.
        PlayerPrefs.SetInt("scoreValue", 0);
        PlayerPrefs.Save();
        scoretext2.text = (PlayerPrefs.GetInt("scoreValue")).ToString();
        HomeEntranceChek = 0;
        BuletChek = 0;
        goatScript = transform.GetComponentInParent<Gorrila>();
        // Looks up the hero's health for the selected upgrade level. The level is 0 when that key
        // was never saved.
        NinjaUpgradeScript.PlayerHealth = NinjaUpgradeScript.HealthEffectWeaponValues[0][PlayerPrefs.GetInt("selected_upgrade_level")];
        playerHealthOffset = PlayerHealth.transform.localScale.x * (NinjaUpgradeScript.PlayerHealth / 100f);

        
    }

    /// <summary>
    /// Waits 5 seconds before the next tutorial step if gamePlayObjects asks for a tutorial at
    /// start, and 0 seconds otherwise.
    /// </summary>
    public void StartBasicTutorial()
    {
        if (gamePlayObjects.checkTutorialOnGamePlayStart())
        {
            StartCoroutine(StartLiveTutorial(5));
        }
        else
            StartCoroutine(StartLiveTutorial(0));
    }
    IEnumerator StartLiveTutorial(float afterDelay)
    {
        yield return new WaitForSeconds(afterDelay);
        StartCoroutine(inputBridge.NextTutorial(0.4f));
    }

  

    /// <summary>
    /// Has no effect once dead. The bar loses one playerHealthOffset only while its x scale is at
    /// least 0.01. When it reaches 0.01 or less, the bar is hidden, the hero dies and any firing
    /// soldier is stopped. The scene changes three seconds later.
    /// </summary>
    public void Hit ( float offset, SoldierAI soldier)
    {
        if (isDead)
            return;
        if (PlayerHealth.transform.localScale.x >= 0.01f)
        {
            // The blood effect is removed 0.1 seconds after it appears.
            GameObject bld = Instantiate(Blood, gameObject.transform.position, gameObject.transform.rotation);

            PlayerHealth.transform.localScale = new Vector3(PlayerHealth.transform.localScale.x - (playerHealthOffset), PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
            Destroy(bld, 0.1f);
       }
        if (PlayerHealth.transform.localScale.x <= 0.01f)
        {
            // This must run before isDead is set, because SetHealthActive ignores calls once the
            // player is dead.
            SetHealthActive(false);
            // soldier may be absent; then only the player side of the death runs.
            if (soldier)
            {
                soldier.StopFiring();
                soldier.isDestroyed = true;
            }
            isDead = true;
            fightButton.GetComponent<DialogButton>().enabled = false;
            transform.GetComponent<HeroCtrl>().Die();
            
            StartCoroutine(GameOver(3));
        }
       
    }

    /// <summary>
    /// Takes damage the same way as Hit. On death it makes the attacking ninja's root bow and loads
    /// the Game Over scene after one second.
    /// </summary>
    public void HitByNinja( Transform otherNinja)
    {
        if (isDead)
            return;
        if (PlayerHealth.transform.localScale.x >= 0.01f)
        {
            GameObject bld = Instantiate(Blood, gameObject.transform.position, gameObject.transform.rotation);

            PlayerHealth.transform.localScale = new Vector3(PlayerHealth.transform.localScale.x - (playerHealthOffset), PlayerHealth.transform.localScale.y, PlayerHealth.transform.localScale.z);
            Destroy(bld, 0.1f);
        }


        if (PlayerHealth.transform.localScale.x <= 0.01f)
        {
            SetHealthActive(false);
            isDead = true;
            fightButton.GetComponent<DialogButton>().enabled = false;
            gameObject.GetComponent<HeroCtrl>().Die();
            otherNinja.root.GetComponent<Animation>().Play("S_Bowing");
            StartCoroutine(GameOver(1));
        }
    }

    /// <summary>
    /// Once isDead is set, the bar keeps whatever visibility it last had.
    /// </summary>
    public void SetHealthActive(bool isActive)
    {
        if (isDead)
            return;
        PlayerHealth.SetActive(isActive);
        healthBarBack.SetActive(isActive);
    }

    public bool isDead;

    string triggerCallerObject;

    public void TriggerEnter (Collider other, string triggerCaller)
    {
        // Stored first, because OnObjectCollisionEnter reads it to choose the camera for a kill.
        triggerCallerObject = triggerCaller;
        OnObjectCollisionEnter(other);
        if (other.GetComponent<Collider>().tag == "mapPlace")
        {
            mapCamera.SetActive(true);
            // Finds and hides an object by the name "mapPlace", not necessarily the collider that
            // was hit. The saved key then records that the map was found.
            GameObject.Find("mapPlace").SetActive(false);
            PlayerPrefs.SetInt("mapPlace", 1);
            PlayerPrefs.Save();
        }
    }
    
    public void TriggerStay(Collider other, string triggerCaller)
    {
        triggerCallerObject = triggerCaller;
        // While inside a "slide" trigger, the climbing idle clip is replayed and cam2 stays on.
        // TriggerExit switches back to cam1.
        if (other.GetComponent<Collider>().gameObject.tag == "slide")
        {
            
            gameObject.GetComponent<Animation>().Play("M_Climbing_abyss_idle");
            cam1.enabled = false;
            cam2.enabled = true;
        }
        if (other.GetComponent<Collider>().gameObject.tag == "water")
        {
            waterCheck = true;
        }
    }

    public void TriggerExit (Collider other, string triggerCaller)
    {
        triggerCallerObject = triggerCaller;
        if (other.GetComponent<Collider>().gameObject.tag == "slide")
        {
            cam1.enabled = true;
            cam2.enabled = false;
        }
        // Tests this object's own collider tag and stops the SoldierAI on that collider's parent.
        if (GetComponent<Collider>().tag == "sheild")
        {
            GetComponent<Collider>().transform.parent.transform.GetComponent<SoldierAI>().StopFiring();
            SetHealthActive(false);
        }
        OnObjectCollisionExit(other);
    }
    /// <summary>
    /// Each test below runs on its own, so one collider can match several of them.
    /// </summary>
    void OnObjectCollisionEnter(Collider other)
    {

        if (other.transform.root.tag == "ENinja")
        {
            Debug.Log("Eninja Collided  " + other.name);
             other.transform.root.GetComponent<ENinjaScript>().Hit();
        }
       

        if (other.tag == "sheild")
        {
            Time.timeScale = 1.0f;
            SetHealthActive(false);
            other.transform.parent.transform.GetComponent<SoldierAI>().StartFiring();
            BuletChek = 1;
        }
        if (other.tag == "hunt")
        {
            other.gameObject.GetComponent<SoldierScript>().enabled = true;
            other.gameObject.GetComponent<SoldierScript>().BeetAnimationButtonAction(null, triggerCallerObject);
        }

        if (other.tag == "Hurdle" || other.tag == "Enemy")
        {
            if (other.tag == "Enemy")
            {
                // Switches off the Gorrila component on the parent until Collision_Cam_Delay turns
                // it back on five seconds later.
                gameObject.GetComponentInParent<Gorrila>().enabled = false;

                
                    // An "arrow" caller makes the follow camera track the enemy. Any other caller
                    // swaps cam1 for cam2.
                    if(triggerCallerObject == "arrow")
                    {
                        heroControl.cam.GetComponent<SmoothFollowCSharpDeer>().SetTarget(other.transform);
                        heroControl.cam.GetComponent<SmoothFollowCSharpDeer>().enabled = true;
                        transform.GetComponent<HeroCamera>().enabled = false;
                    }
                    else
                    {
                        cam1.enabled = false;
                        cam2.enabled = true;
                    }
                


                gameObject.tag = "Untagged";
                // Switching off the enemy's collider keeps the same kill from scoring again.
                other.gameObject.GetComponent<Collider>().enabled = false;
                hintBtn.SetActive(false);
                StartCoroutine(Collision_Cam_Delay(triggerCallerObject));

            }

            if (other.name.Equals("LION"))
            {
                Debug.Log("Lion Hit ");

                // GameConstants.score holds only this kill's value, not a running total. The label
                // shows 75 for one frame, then Update replaces it with the saved total.
                GameConstants.score = 75;
                PlayerPrefs.SetInt("scoreValue", PlayerPrefs.GetInt("scoreValue") + 75);
                PlayerPrefs.SetInt("total_xp", PlayerPrefs.GetInt("total_xp") + 75);
                scoretext2.text = GameConstants.score.ToString();
                PlayerPrefs.Save();
                DisplayTextOnCollision();
                other.gameObject.GetComponent<Way_Points>().enabled = false;
                other.gameObject.GetComponent<Way_Points>().isDead = true;
                other.gameObject.GetComponent<Animation>().Stop();
                other.gameObject.GetComponent<Animation>().Play("death");
                // The death clip plays at half speed.
                other.gameObject.GetComponent<Animation>()["death"].speed = 0.5f;
                cam2.GetComponent<AudioSource>().PlayOneShot(LionDeathSound);
                cam2.GetComponent<AudioSource>().PlayOneShot(NinjaAtackSound);
                NewObjectiveScript.totalLionCount++;

            }

            if (other.name.Equals("Gorilla"))
            {
                Debug.Log("Gorrila Hit ");
                GameConstants.score = 50;
                PlayerPrefs.SetInt("scoreValue", PlayerPrefs.GetInt("scoreValue") + 50);
                PlayerPrefs.SetInt("total_xp", PlayerPrefs.GetInt("total_xp") + 50);
                PlayerPrefs.Save();
                scoretext2.text = GameConstants.score.ToString();
                DisplayTextOnCollision();
                other.gameObject.GetComponent<Way_Points>().enabled = false;
                other.gameObject.GetComponent<Way_Points>().isDead = true;
                other.gameObject.GetComponent<Animation>().Stop();
                other.gameObject.GetComponent<Animation>().Play("Death Back");
                other.gameObject.GetComponent<Animation>()["Death Back"].speed = 0.5f;
                cam2.GetComponent<AudioSource>().PlayOneShot(ApeDeathSound);
                cam2.GetComponent<AudioSource>().PlayOneShot(NinjaAtackSound);
                NewObjectiveScript.totalApeCount++;
            }

            if (other.name.Equals("Fox"))
            {
                GameConstants.score = 50;
                PlayerPrefs.SetInt("scoreValue", PlayerPrefs.GetInt("scoreValue") + 50);
                PlayerPrefs.SetInt("total_xp", PlayerPrefs.GetInt("total_xp") + 50);
                scoretext2.text = GameConstants.score.ToString();
                PlayerPrefs.Save();
                DisplayTextOnCollision();
                other.gameObject.GetComponent<Way_Points>().enabled = false;
                other.gameObject.GetComponent<Way_Points>().isDead = true;
                other.gameObject.GetComponent<Animation>().Stop();
                other.gameObject.GetComponent<Animation>().Play("death");
                cam2.GetComponent<AudioSource>().PlayOneShot(FoxDeathSound);
                cam2.GetComponent<AudioSource>().PlayOneShot(NinjaAtackSound);
                NewObjectiveScript.totalFoxCount++;
            }
        }
        // Either entrance object sets the static flag; nothing in this class clears it after
        // Start.
        if (other.name.Equals("Entry Stair") || other.name.Equals("MainBuilding Outer"))
        {
            HomeEntranceChek = 1;
        }
        // A "Bullet2" contact shows the animated camera, sprays blood at the bullet's first child
        // and plays the knocked-back clip. The scene changes one second later.
        if(other.tag == "Bullet2")
        {
            Debug.Log("Bullet Collider with Ninja");
            AnimatedCam.enabled = true;
            GameObject bld = 
                Instantiate(Blood, other.gameObject.transform.GetChild(0).position, other.gameObject.transform.GetChild(0).rotation);
            gameObject.GetComponent<Animation>().Play("S_Die_knocked_backward");
            Destroy(bld, 0.7f);
            StartCoroutine(GameOver(1));
          
        }

    }

    void OnObjectCollisionExit(Collider other)
    {

        // The collider may already be destroyed, and the Unity null check skips it in that case.
        if (other)
        {
            if (other.tag == "sheild")
            {
                other.transform.parent.GetComponent<SoldierAI>().StopFiring();

                Debug.Log("Moved Away from Enemey");
            }
        }

    }

    /// <summary>
    /// The death sound starts at once. After the wait, the saved "GameOver" flag and
    /// GameConstants.isGameOver are set and the "Game Over" scene loads.
    /// </summary>
    IEnumerator GameOver(float time)
    {
        cam2.GetComponent<AudioSource>().PlayOneShot(Gorrilla_DeathSound);
        yield return new WaitForSeconds(time);
        PlayerPrefs.SetString("GameOver", "over");
        PlayerPrefs.Save();
        GameConstants.isGameOver = true;
        Application.LoadLevel("Game Over");

    }

    /// <summary>
    /// Shows a floating copy of the score text for this kill. The copy's renderer is switched on,
    /// so it shows even if the template's renderer is off. The copy scales to 0.4 in 0.3 seconds,
    /// rises 1 unit and drifts right by 0.1 to 0.9 units in one second, fades out, and is destroyed
    /// after two seconds.
    /// </summary>
    private void DisplayTextOnCollision()
    {
        GameObject tmpObj = Instantiate(scoreObject, scoreObject.transform.position, scoreObject.transform.rotation);
        tmpObj.GetComponent<Renderer>().enabled = true;
        TextMesh tmpTextMesh = tmpObj.GetComponent<TextMesh>();
        tmpTextMesh.text = GameConstants.score.ToString();
        iTween.ScaleTo(tmpObj, iTween.Hash("x", 0.4f, "y", 0.4f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
        // Range(1f, 9f) is divided by 10. For example, 4.5 gives a 0.45 drift.
        iTween.MoveTo(tmpObj, iTween.Hash("x", tmpObj.transform.position.x + UnityEngine.Random.Range(1f, 9f) / 10,
                                            "y", tmpObj.transform.position.y + 1, "time", 1, "easetype", iTween.EaseType.easeOutBack));
        iTween.FadeTo(tmpObj, iTween.Hash("alpha", 0, "time", 1.0f));
        Destroy(tmpObj, 2f);
    }
    /// <summary>
    /// Undoes the kill camera after five seconds, using the caller passed in when the coroutine
    /// started. The non-arrow path also resets the player's local rotation. The hint button returns
    /// only when the saved level is not 0.
    /// </summary>
    IEnumerator Collision_Cam_Delay(string huntCaller)
    {
        yield return new WaitForSeconds(5f);
        if (huntCaller == "arrow")
        {
            heroControl.cam.GetComponent<SmoothFollowCSharpDeer>().SetTarget(transform);
            heroControl.cam.GetComponent<SmoothFollowCSharpDeer>().enabled = false;
            transform.GetComponent<HeroCamera>().enabled = true;

        }
        else
        {
            cam1.enabled = true;
            cam2.enabled = false;
            gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
          
        }
        gameObject.GetComponentInParent<Gorrila>().enabled = true;
        if (PlayerPrefs.GetInt("Level") != 0)
            hintBtn.SetActive(true);
        // Clears the caller so a later contact does not reuse "arrow".
        triggerCallerObject = string.Empty;
    }
    void Update()
    {
        // The score text is refreshed from PlayerPrefs every frame, which overrides the per-kill
        // value written during a collision.
        scoretext2.text = (PlayerPrefs.GetInt("scoreValue")).ToString();
        // Turns the health bar's parent toward cam1 each frame.
        PlayerHealth.transform.parent.LookAt(cam1.transform);
      
    }

    public void CalculatingDotProduct()
    {
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 toOther = TutorialTargetFollowObject1.position - transform.position;
    }
}
