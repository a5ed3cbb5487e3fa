/*
 * Drives one melee or pistol enemy: each frame it chases, attacks or patrols on a nav mesh,
 * depending on what DoneEnemySight reports and whether the player is alive. getHit,
 * onPowerButtonClicked and die handle damage, finishing moves and death. The animator also holds
 * shared state: a layer 3 weight of 1 marks an enemy ready for a finishing move, and the Fatality,
 * Fatality2 and dead bools record which sequence is running. Kills and finishing moves slow
 * Time.timeScale and switch to a cloned follow camera aimed at this enemy, with the restore
 * coroutines hosted on the player's NewControl. Combat calls go through DoneEnemyShooting, which
 * forwards them to DoneEnemyShooting_pistol when that is present.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoneEnemyAI : MonoBehaviour
{
    public GameObject healthBar;

    private void Start()
    {
        // Only a log line: a missing health bar is tolerated, because SetHealthActive checks for
        // null before each use.
        if (healthBar == null)
        {
            Debug.Log("DoneEnemyAI " + transform.name);
        }
    }

    public void SetHealthActive(bool isActive)
    {
        if (healthBar)
        {
            healthBar.SetActive(isActive);
        }
    }

    public float patrolSpeed = 2f;                          // The nav mesh agent's speed when patrolling.
    public float chaseSpeed = 5f;                           // The nav mesh agent's speed when chasing.
    public float chaseWaitTime = 5f;                        // The amount of time to wait when the last sighting is reached.
    public float patrolWaitTime = 1f;                       // The amount of time to wait when the patrol way point is reached.
    public Transform[] patrolWayPoints;                     // An array of transforms for the patrol route.
    private DoneEnemySight enemySight;                      // Reference to the EnemySight script.
    private UnityEngine.AI.NavMeshAgent nav;                               // Reference to the nav mesh agent.
    private Transform player;                               // Reference to the player's transform.
    private DonePlayerHealth playerHealth;                  // Reference to the player's health script.
    private DoneLastPlayerSighting lastPlayerSighting;          // Reference to the last player sighting script.
    private float chaseTimer;                               // A timer for the chaseWaitTime.
    private float patrolTimer;                              // A timer for the patrolWaitTime.
    private int wayPointIndex;                              // A counter for the way point array.
    public int xpBonus = 50;
    public float health = 100f;
    private DoneEnemyShooting enemyShooting;
    public AudioClip dieSound;
    public GameObject Blood;

    private Animator anim;
    /// <summary>
    /// Order matters here: player comes from the sight component and playerHealth from player.
    /// DoneEnemySight must sit on this object with its player set, and a GameController-tagged
    /// object must carry DoneLastPlayerSighting.
    /// </summary>
    void Awake()
	{
		enemyShooting = GetComponent <DoneEnemyShooting>();
		enemySight = GetComponent <DoneEnemySight>();
		nav = GetComponent <UnityEngine.AI.NavMeshAgent>();
		player = enemySight.player.transform;
		playerHealth = player.GetComponent <DonePlayerHealth>();
		lastPlayerSighting = GameObject.FindGameObjectWithTag ("GameController").GetComponent <DoneLastPlayerSighting>();

	}

    /// <summary>
    /// Turns the enemy toward the given transform, then keeps only the yaw so a height difference
    /// never tilts it; a LookAt result of (15, 80, 0) becomes (0, 80, 0).
    /// </summary>
    void rotateTowardsAttackingPlayer(Transform _player)
    {
        transform.LookAt(_player.position);
        transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
    }

    /// <summary>
    /// Mirror of the method above: turns the passed transform, the player, toward this enemy, again
    /// with yaw only.
    /// </summary>
    void rotateTowardsEnemy(Transform _player)
    {
        _player.LookAt(transform.position);
        _player.localEulerAngles = new Vector3(0, _player.localEulerAngles.y, 0);
    }

    /// <summary>
    /// Second finishing move, started from the power button; it uses up the button's whole charge.
    /// </summary>
    public void onPowerButtonClicked(fill_powerUp sender)
    {
        // The enemy is marked as in a finishing move before die() runs, so die skips its own
        // slow-motion camera and the 0.2 time scale and camera set below take charge.
        GetComponent<Animator>().SetLayerWeight(3, 1);
        
        // The player turns first, then the enemy is moved onto the player's fatality_02_pos child
        // and turned back, so the two stand face to face at that marker.
        this.rotateTowardsEnemy(player);

        transform.position = player.Find("fatality_02_pos").position;

        rotateTowardsAttackingPlayer(player);

        GetComponent<DoneEnemyShooting>().swordHand.GetComponent<BoxCollider>().enabled = false;

        GetComponent<Animator>().SetBool("Fatality2",true);
        // die() is called before dead is set, because it returns early once dead is true and would
        // then skip the score, the colliders and the component shutdown.
        die();
        GetComponent<Animator>().SetBool("dead",true);

        player.GetComponent<Animator>().SetLayerWeight(5, 1);
        player.GetComponent<Animator>().SetBool("Fatality2", true);
       
        

        sender.power = 0;
        
        Time.timeScale = 0.2f;
        // Lowers the follow height by 2 and backs off by 3. WaitForSeconds runs on scaled time, so
        // 3 seconds here last about 15 real seconds at a 0.2 time scale.
        showActionCamera(-2, 3, 3);


    }

    /// <summary>
    /// Handles one landed hit in one of three ways: it starts the first finishing move when the
    /// enemy has been armed for it, only spawns blood while that move plays, or applies damage.
    /// </summary>
    public void getHit(float hitPower)
    {
        
        // Layer 3 is set to weight 1 further down, when the next hit would be lethal; the Fatality
        // and Fatality2 checks keep a later hit from restarting a sequence. This hit deals no
        // damage, because the kill happens in resetDeathAction.
        if (GetComponent<Animator>().GetLayerWeight(3) == 1 && !GetComponent<Animator>().GetBool("Fatality")  && !GetComponent<Animator>().GetBool("Fatality2"))
        {

            transform.position = player.Find("fatality_01_pos").position;

            

            rotateTowardsAttackingPlayer(player);

            // The blade collider, shooting and sight are switched off and the attack bools
            // cleared, so the enemy cannot strike during the move.
            GetComponent<DoneEnemyShooting>().swordHand.GetComponent<BoxCollider>().enabled = false;
            GetComponent<DoneEnemyShooting>().enabled = false;
            GetComponent<DoneEnemySight>().enabled = false;
            GetComponent<Animator>().SetBool("PlayerInSight",false);
            GetComponent<Animator>().SetBool("attackenemy", false);

            GetComponent<Animator>().SetBool("Fatality", true);
            player.GetComponent<Animator>().SetLayerWeight(5, 1);
            player.GetComponent<Animator>().SetBool("Fatality", true);
            Time.timeScale = 0.5f;

            // Hides the player's mobile controls until resetDeathAction shows them again; 2.5
            // scaled seconds at a 0.5 time scale is about 5 real seconds.
            player.GetComponent<NewControl>().mMobileInputBridge.gameObject.SetActive(false);

            showActionCamera(5, 3,2.5f);

            return;
        }
        else if (GetComponent<Animator>().GetBool("Fatality"))
        {
           

            // While the first finishing move plays, a hit only spawns blood 1.6 units above the
            // enemy. The blood is parented so it follows and is removed after 0.4 seconds, and
            // health is untouched.
            GameObject blood = Instantiate(Blood, transform.position + Vector3.up * 1.6f, transform.rotation);
            blood.transform.SetParent(this.transform);
            Destroy(blood,.4f);
            return;
        }

        // Only melee hits charge the power button, adding 0.25 each; bow and star hits add
        // nothing.
        if (player.GetComponent<NewControl>().weaponState != NewControl.WeaponState.Bow && player.GetComponent<NewControl>().weaponState != NewControl.WeaponState.star)
        {           
            player.GetComponent<NewControl>().mMobileInputBridge.btnAttackP.GetComponent<fill_powerUp>().power += 25f / 100f;
            
        }

        health -= hitPower;

        // Any hit makes the enemy aware of the player and draw its weapon, even when the player is
        // outside its sight.
        enemySight.isPlayerDetectedByHIT();
        enemyShooting.drawOrHolster(true);

        if (health <= 0)
        {
            die();
        }
        else
        {
            SetHealthActive(true);
            StartCoroutine(TakeHitBool());
            GameObject _blood = Instantiate(Blood, gameObject.transform.position + Vector3.up * 1.6f, gameObject.transform.rotation);
            _blood.transform.SetParent(this.transform);
            Destroy(_blood,.4f);

            

        }

        // Arms the first finishing move: after a melee hit, if the enemy survived but another hit
        // of the same power would kill it, layer 3 goes to weight 1 and the blades are disarmed,
        // so the next hit enters the first branch. With 100 health and hitPower 30, hits leave 70,
        // 40, then 10, and at 10 (10 - 30 <= 0) it arms. Ranged hits never arm it, so they can
        // kill outright.
        if (player.GetComponent<NewControl>().weaponState != NewControl.WeaponState.Bow && player.GetComponent<NewControl>().weaponState != NewControl.WeaponState.star)
        {
            if (health > 0)
            {
                if (health - hitPower <= 0)
                {
                    GetComponent<Animator>().SetLayerWeight(3, 1);

                    if (GetComponent<DoneEnemyShooting>().swordHand)
                    {
                        GetComponent<DoneEnemyShooting>().swordHand.GetComponent<BoxCollider>().enabled = false;
                    }
                    if (GetComponent<DoneEnemyShooting>().hasTwoHandedWapons)
                    {
                        if (GetComponent<DoneEnemyShooting>().swordLeftHand)
                        {
                            GetComponent<DoneEnemyShooting>().swordLeftHand.GetComponent<BoxCollider>().enabled = false;
                        }
                    }
                    
                }

            }
        }

    }

  

    /// <summary>
    /// Holds TakeHit true for 0.05 scaled seconds, then clears it.
    /// </summary>
    IEnumerator TakeHitBool()
    {
        
        GetComponent<Animator>().SetBool("TakeHit", true);
        yield return new WaitForSeconds(.05f);
        GetComponent<Animator>().SetBool("TakeHit", false);
    }

    /// <summary>
    /// The animator's dead bool, set at the end of die(), is the death flag.
    /// </summary>
    public bool isDead()
    {

        return GetComponent<Animator>().GetBool("dead");
    }

    /// <summary>
    /// The sound and the health-bar hide run on every call; everything after the dead check runs
    /// only once, because the last step sets dead.
    /// </summary>
    void die()
    {
        SetHealthActive(false);
        GetComponentInChildren<AudioSource>().clip = dieSound;
        GetComponentInChildren<AudioSource>().Play();

        if (GetComponent<Animator>().GetBool("dead"))
            return;

        // Shows the bonus, "+50" with the default xpBonus, on the TextMesh in the first child of
        // xpScoreCamera; the text is hidden again 1.5 scaled seconds later.
        GameObject xpScoreCamera = GameObject.Find("xpScoreCamera");
     
       

        TextMesh tm = xpScoreCamera.transform.GetChild(0).GetComponent<TextMesh>();
        tm.text = "+" + xpBonus;
        tm.transform.localScale = new Vector3(0.1f, 0, 0.1f);

        tm.transform.GetComponent<FlashText>().enabled = true;
        
        xpScoreCamera.SetActive(true);
        tm.gameObject.SetActive(true);
        
        player.GetComponent<NewControl>().StartCoroutine(resetScoreCamera(1.5f, xpScoreCamera, tm.gameObject));

        // The XP bonus is credited to the game manager on the GameController object.
        GameObject.FindGameObjectWithTag("GameController").GetComponent<NinjaGamePlayManager>().updateBonusXp(xpBonus);

        


        // Ordinary kills get their own slow motion: 1.5 scaled seconds at a 0.5 time scale, about
        // 3 real seconds, with the camera at its usual offsets. A finishing move has already set
        // layer 3 to 1 and its own camera.
        if (GetComponent<Animator>().GetLayerWeight(3) != 1)
        {
            Time.timeScale = 0.5f;
            this.showActionCamera(0,0,1.5f);
        }

        // Disabling this component stops Update, so patrol and chase end. resetDeathAction and
        // resetScoreCamera run on the player's NewControl, so they keep running.
        GetComponent<DoneEnemyAI>().enabled = false;


        // Disarms the blades, turns off the colliders that receive hits and switches off both
        // shooting scripts, so the body neither deals nor receives hits.
        if (GetComponent<DoneEnemyShooting>().swordHand)
        {
            GetComponent<DoneEnemyShooting>().swordHand.GetComponent<BoxCollider>().enabled = false;
        }
        if (GetComponent<DoneEnemyShooting>().hasTwoHandedWapons)
        {
            if (GetComponent<DoneEnemyShooting>().swordLeftHand)
            {
                GetComponent<DoneEnemyShooting>().swordLeftHand.GetComponent<BoxCollider>().enabled = false;
            }
        }

        if (GetComponent<SphereCollider>())
        GetComponent<SphereCollider>().enabled = false;

        if (GetComponent<CapsuleCollider>())
            GetComponent<CapsuleCollider>().enabled = false;
        
        if (transform.GetComponentInChildren<hitTaker>())
        transform.GetComponentInChildren<hitTaker>().GetComponent<CapsuleCollider>().enabled = false;
        // When hitTaker sits on this object, this deactivates the enemy itself, and that also
        // stops its own coroutines; the camera and score resets run on the player.
        if (transform.GetComponent<hitTaker>())
        transform.GetComponent<hitTaker>().gameObject.SetActive(false);
        
        if (GetComponent<DoneEnemyShooting>())
        GetComponent<DoneEnemyShooting>().enabled = false;
        
        if (GetComponent<DoneEnemyShooting_pistol>())
        GetComponent<DoneEnemyShooting_pistol>().enabled = false;

        // Drops layer 1, the layer that one-handed attacks are read from.
        GetComponent<Animator>().SetLayerWeight(1, 0);

        GetComponent<Animator>().SetBool("dead", true);
    }

    /// <summary>
    /// Clones the first child of the player camera's parent rig at its current pose and turns the
    /// clone into a follow camera on this enemy, with height and distance offset by the arguments.
    /// The player camera stays off until resetDeathAction restores it.
    /// </summary>
    void showActionCamera(float heightDiff, float DistanceDiff , float time)
    {
        Transform cameraRig = player.GetComponent<NewControl>().cam.transform.parent;
        Transform cam = Instantiate(cameraRig.transform.GetChild(0), cameraRig.transform.GetChild(0).position, cameraRig.transform.GetChild(0).rotation);
        // The clone's copied third-person controller and audio source are switched off, so the
        // copied controller does not drive the clone.
        cam.transform.GetComponent<TPCamera>().enabled = false;
        cam.transform.GetComponent<AudioSource>().enabled = false;

        if (DistanceDiff > 0)
        {
            cam.transform.position = new Vector3(cam.transform.position.x + 2, cam.transform.position.y, cam.transform.position.z + 2); //if the camera modes is in front just move it alittle to show the back of the enemy
        }

        // The offsets add to the clone's existing follow values: die() passes 0 and 0 and keeps
        // them as they are.
        cam.GetComponent<SmoothFollowCSharpDeer>().height += heightDiff;
        cam.GetComponent<SmoothFollowCSharpDeer>().distance += DistanceDiff;

        cam.GetComponent<SmoothFollowCSharpDeer>().SetTarget(transform);

        cam.GetComponent<SmoothFollowCSharpDeer>().enabled = true;


        player.GetComponent<NewControl>().cam.transform.GetComponent<Camera>().enabled = false;

        player.GetComponent<NewControl>().StartCoroutine(resetDeathAction(time, cam));

    }
    /// <summary>
    /// Undoes showActionCamera after the given number of scaled seconds and ends the first
    /// finishing move: while Fatality is still set, it clears it and calls die(), which is where
    /// that move's kill happens.
    /// </summary>
    IEnumerator resetDeathAction( float time,Transform cam)
    {
        yield return new WaitForSeconds(time);
        Destroy(cam.gameObject);

        // The time scale goes back to 1 no matter which sequence slowed it.
        Time.timeScale = 1f;

        player.GetComponent<NewControl>().cam.transform.GetComponent<Camera>().enabled = true;

        player.GetComponent<NewControl>().cam.transform.GetComponent<TPCamera>().enabled = true;

        player.GetComponent<NewControl>().mMobileInputBridge.gameObject.SetActive(true);
        if (this.GetComponent<Animator>().GetBool("Fatality"))
        {
            this.GetComponent<Animator>().SetBool("Fatality", false);
            this.die();
        }
        

    }
    /// <summary>
    /// Hides only the bonus text; the xpScoreCamera object itself stays active.
    /// </summary>
    IEnumerator resetScoreCamera(float time, GameObject cam , GameObject text)
    {
        yield return new WaitForSeconds(time);
        text.gameObject.SetActive(false);

    }

	// Update is called once per frame
	void Update ()
	{
        // The animator and shooting script are fetched lazily here; stopAttackAnimation uses both,
        // so it needs one Update to have run first.
        if (!anim)
            anim = GetComponent <Animator>();

        if (!shootingScript)
            shootingScript = GetComponent<DoneEnemyShooting>();



        // Each frame picks one of three states. Sighted but out of range chases; in range attacks,
        // without needing sight; anything else, including a dead player, patrols with the weapon
        // holstered and the health bar hidden.
        if (!enemySight.playerInRange && enemySight.playerInSight && playerHealth.health > 0)
	    {
	        Chasing();
	        enemyShooting.drawOrHolster(true);
            stopAttackAnimation();
        }
	    else
            if (enemySight.playerInRange && playerHealth.health > 0)
            {
                // Pistol enemies are told to draw on every frame in range; for melee enemies the
                // draw happens while chasing.
                if (GetComponent<DoneEnemyShooting_pistol>())
                {
                    enemyShooting.drawOrHolster(true);
                }
                enemyShooting.Shoot();
                SetHealthActive(true);
            }
            else
            {
                enemyShooting.drawOrHolster(false);

                Patrolling();
                SetHealthActive(false);
                stopAttackAnimation();
            }
	}
    DoneEnemyShooting shootingScript;
    /// <summary>
    /// Once an attack-tagged state plays on the weapon's layer (0 for two-handed, 1 otherwise),
    /// clears the attackenemy request that Shoot set. It runs while chasing or patrolling.
    /// </summary>
    public void stopAttackAnimation()
    {
        if (anim.GetCurrentAnimatorStateInfo(shootingScript.hasTwoHandedWapons == true ? 0 : 1).IsTag("attack"))
        {
            anim.SetBool("attackenemy", false);
        }
    }

    private void Shooting()
    {
        nav.Stop();
    }


    void Chasing()
    {
        //Create a vector from the enemy to the last sighting of the player.
        if ((enemySight.personalLastSighting - transform.position).sqrMagnitude > 4f) 
        {
            // sqrMagnitude > 4 means more than 2 units away, so a sighting 1.5 units off keeps the
            // current destination.
            nav.destination = enemySight.personalLastSighting;
        }

        nav.speed = chaseSpeed;

        //if near the last personal sighting of the player, wait there
        if (nav.remainingDistance < nav.stoppingDistance) 
        {
            // Waiting at the sighting builds up chaseTimer. After chaseWaitTime, 5 s by default,
            // both the shared sighting and this enemy's own go back to resetPosition, and moving
            // on resets the timer.
            chaseTimer += Time.deltaTime;
            if (chaseTimer >= chaseWaitTime)
            {
                lastPlayerSighting.position = lastPlayerSighting.resetPosition;
                enemySight.personalLastSighting = lastPlayerSighting.resetPosition;
                chaseTimer = 0f;
            }
        } else {
            chaseTimer = 0f;
        }
        
    }


    /// <summary>
    /// Waits patrolWaitTime at each waypoint, then steps to the next, wrapping from the last to 0,
    /// so three waypoints run 0, 1, 2, 0. patrolWayPoints needs at least one entry, because it is
    /// indexed on every call.
    /// </summary>
    void Patrolling()
    {
        nav.speed = patrolSpeed;

        //if near the last player sighting - or close to destination
        if (nav.destination == lastPlayerSighting.resetPosition || nav.remainingDistance < nav.stoppingDistance)
        {
            // A destination equal to resetPosition also counts as arrived, so the wait starts at
            // once.
            patrolTimer += Time.deltaTime;

            if (patrolTimer >= patrolWaitTime)
            {
                if (wayPointIndex == patrolWayPoints.Length - 1)
                {
                    wayPointIndex = 0;
                }
                else
                {
                    wayPointIndex++;
                }
                patrolTimer = 0;
            }
        } 
        else
        {
            patrolTimer = 0;
        }

        // The destination is set every frame, which also moves the agent from a chase target back
        // to the current waypoint.
        nav.destination = patrolWayPoints[wayPointIndex].position;
    }


}
