/*
 * Drives an enemy soldier that engages the lookAtTarget player once the player is under 10 units
 * away and in front of it. Engagement runs a chain of cloned Timer objects. When fireStartTimer
 * toggles, the soldier starts turning toward the player and warningTimer starts. When warningTimer
 * toggles, launchTimer starts, and each of its toggles is one shot that hits the player. After
 * bulletsFirePerMagazine shots, fireStartTimer restarts. Each shot makes the indicator sprite
 * opaque, and indicatorVisibilityTimer fades it again.
 */
using UnityEngine;

public class SoldierAI : MonoBehaviour{
	
    public Transform lookAtTarget;
    public Transform EnemyHealthbarObject;
    bool isLookAtTarget;
    Timer warningTimer, fireStartTimer, launchTimer;
    bool isFiring, isStartedFiring;
    public float fireStartTime = 3.0f;
	public float warningTime = 3.0f;
	public AudioClip fireSound;
	public Transform FireIndicator;
	public bool isDestroyed;
	public bool isWayPointActive;
    public GameObject muzzleFlash;
	[HideInInspector]public float healthScaleX=1.0f;

    GorrilaCollisionScript playerScript;
    public Transform PlayerHealthBarObject;

    public Transform IndicatorObject;

    float colorId;

	/// <summary>
	/// Shots per burst, compared with launchTimer's toggle count; after each burst it becomes a
	/// random whole number from 8 to 14.
	/// </summary>
	public float bulletsFirePerMagazine = 2.0f;
	public float delayInEachBulletFire = 2.0f;
	
	void Awake() {
		EnemyHealthbarObject = transform.FindChild("EnemyHealthbarObject");
	}
	
	void Start() {
		fireStartTimer = CreateTimer(fireStartTime);
		warningTimer = CreateTimer(warningTime);
		launchTimer = CreateTimer(delayInEachBulletFire);
		muzzleFlash.SetActive(false);
		// Remembers whether the parent Way_Points was enabled, so StopFiring only re-enables
		// patrol movement that was running before.
		isWayPointActive = gameObject.GetComponentInParent<Way_Points>().enabled;
		playerScript = lookAtTarget.GetComponent<GorrilaCollisionScript>();
		IndicatorObject.gameObject.SetActive(true);
		indicatorVisibilityTimer = CreateTimer(2.0f);
		indicatorVisibilityTimer.StartTimer();
		IndicatorObject.GetChild(0).GetComponent<SpriteRenderer>().GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
		soldierScript = transform.GetComponent<SoldierScript>();
		healthScaleX=EnemyHealthbarObject.GetChild(0).localScale.x;

	}
	
	public void StartFiring() {
        playerScript.SetHealthActive(true);
		fireStartTimer.StartTimer();
		gameObject.GetComponentInParent<Way_Points>().enabled = false;
		GetComponent<Animation>().Play("FireReady_standing");
	}
	
	public void StopFiring() {
        playerScript.SetHealthActive(false);
        StopTimers();
		GetComponent<Animation>().Play("Pointing_standing");
		muzzleFlash.SetActive(false);
		if (isWayPointActive) {
			gameObject.GetComponentInParent<Way_Points>().enabled = true;
		}
		isLookAtTarget = false;
		
	}
	
	public void StopTimers() {
		fireStartTimer.Stop();
		launchTimer.Stop();
		warningTimer.Stop();
	}

    /// <summary>
    /// Returns false only when the player is behind the soldier: with forward (0,0,1) and the
    /// player 5 units behind, the dot product is -5. Exactly sideways (dot 0) counts as in front.
    /// </summary>
    private bool DetectPlayerDirection() {
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 toOther = playerScript.transform.position - transform.position;
        if (Vector3.Dot(forward, toOther) < 0) {
            return false;
        }
        return true;
    }
    private Timer indicatorVisibilityTimer;
    private SoldierScript soldierScript;

	void Update() {

		if(GameConstants.isGameOver || GameConstants.isGamePaused || isDestroyed)
			return;
		
		// Turned off every frame so the flash shows only in the frame a shot fires, which turns it
		// back on below.
		muzzleFlash.SetActive(false);

        if (EnemyHealthbarObject)
        {
            EnemyHealthbarObject.LookAt(soldierScript.MainCam.transform.position);
        }
        
        // Starting needs under 10 units and the player in front; stopping needs only 10 units or
        // more, so turning away at close range does not end the engagement.
        if(!isFiring && Vector3.Distance(transform.position, lookAtTarget.position) < 10 && DetectPlayerDirection())
        {
            IndicatorObject.GetComponent<DamageIndicator>().target = transform;
			StartFiring();
			isFiring = true;
		}
		if(Vector3.Distance(transform.position, lookAtTarget.position) >= 10 && isFiring) {
            Debug.Log("Stopped Firing ");
            StopFiring();
			isFiring = false;
		}

		if (fireStartTimer.Toggle()) {
			fireStartTimer.Stop();
			warningTimer.StartTimer();
			isLookAtTarget = true;
            indicatorVisibilityTimer.StartTimer();

        }
		
		if (warningTimer.Toggle()) {
			warningTimer.Stop();
			launchTimer.StartTimer();
		}
		if(isLookAtTarget) {
			// Target flattened to the soldier's height so it turns only about the vertical axis;
			// Slerp by deltaTime*4 closes about 7 percent of the gap per frame at 60 fps.
			Vector3 newDir = new Vector3 (lookAtTarget.transform.position.x, transform.position.y, lookAtTarget.transform.position.z);
			Quaternion lookRotation = Quaternion.LookRotation (newDir - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, lookRotation, Time.deltaTime * 4);
			lookRotation = Quaternion.LookRotation (lookAtTarget.transform.parent.position - transform.position);
		}
		if (launchTimer.Toggle()) {
			muzzleFlash.SetActive(true);
			GetComponent<AudioSource>().PlayOneShot(fireSound);
			playerScript.Hit(playerScript.GetPlayerHealthOffset(),this);
            IndicatorObject.GetChild(0).GetComponent<SpriteRenderer>().GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);

            indicatorVisibilityTimer.ResetTimer();
            indicatorVisibilityTimer.SetTimeDuration(3.0f);
            indicatorVisibilityTimer.StartTimer();
			// Ends the burst once launchTimer's toggle count reaches the limit; the next burst
			// follows a random 1 or 2 second fireStartTimer delay (integer Random.Range excludes
			// 3), then the warning phase again.
			if (launchTimer.GetToggleCount () >= bulletsFirePerMagazine) {
				launchTimer.Stop ();
				bulletsFirePerMagazine = Random.Range(8,15);
				fireStartTimer.SetTimeDuration(Random.Range(1, 3));
				fireStartTimer.StartTimer ();
				
			}

		}
        if (indicatorVisibilityTimer.Toggle()) {
            indicatorVisibilityTimer.SetTimeDuration(0.1f);
            
            float alpha = Mathf.Lerp(IndicatorObject.GetChild(0).GetComponent<SpriteRenderer>().GetComponent<Renderer>().material.color.a, 0f, Time.time * 0.001f);
            IndicatorObject.GetChild(0).GetComponent<SpriteRenderer>().GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
        }
		
	}
	
	/// <summary>
	/// Clones the scene object tagged Timer and retags the clone Untagged, so later
	/// FindGameObjectWithTag calls keep finding the template rather than an earlier clone.
	/// </summary>
	Timer CreateTimer(float delay_) {
		GameObject timerTemplate = GameObject.FindGameObjectWithTag("Timer");
		GameObject newTimer = Object.Instantiate (timerTemplate, Vector3.zero, Quaternion.identity);
		Timer systemComponent = (Timer)newTimer.GetComponent(typeof(Timer));
        systemComponent.tag = "Untagged";
        systemComponent.SetTimeDuration(delay_);
		return systemComponent;
	}
}
