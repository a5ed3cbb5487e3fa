/*
 * Runs one enemy ninja. Each Hit shrinks its health bar by a fraction of the starting width; near
 * zero the ninja dies, which disables its weapons, slows time, awards score and shows floating
 * points. Each frame Update looks for NinjaLayer colliders near the player and plays random attack
 * animations, at most one per second. Damage to the player comes through OnTriggerEnter. It is
 * paced by hitToggleOnOff, which the Timer built in Start flips, so Start must run before Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class ENinjaScript : MonoBehaviour {

	public GameObject PlayerNinja;
	public GameObject[] Enemyweapons;
	public GameObject[] Playerweapons;
	public GameObject EnemyHealth,PlayerHealth;
	public GameObject Blood;
	public GameObject scoreObject;
	public Text scoretext;
	public GameObject cameraRotation;

	int enemyLayer;
	public static bool pausCheck=false;
	public static bool hello=false;
	public AudioSource audioScorceGmObj;
	public AudioClip[] ninClip;
	public AudioClip deathAudioClip;
	bool animWait =true;
	bool soundWait =true;
	float scaleX =1f;
	string[] AnimationNames = new string[]{"S_1H_5X_Combo", "S_1H_360_Jump_swing", "S_1H_sword_parry_low_front", "S_1H_sword_swing_high_straight_down", "S_1H_sword_swing_right", "S_1H_sword_thrust", "S_2W_L_parry_mid_front", "S_2W_L_swing_right", "S_2W_R_parry_front", "S_2W_R_swing_left", "S_2W_R_swing_right", "S_2W_scissors_bow", "S_2W_Smash Frenzy_on_place", "S_2W_windmill_bow_01", "S_arm_kick_right", "S_1H_360_Jump_swing"};

	int level=0;

	void Start () {
		// This is a bit mask with only the NinjaLayer bit set, because OverlapSphere takes a mask
		// rather than a layer index.
		enemyLayer = (1 << LayerMask.NameToLayer("NinjaLayer"));
		hello=false;
		// Whenever this timer's Toggle() returns true in Update, hitToggleOnOff flips, so the
		// timer paces how often contact can hurt the player.
		hitStopTimer = CreateTimer(0.4f);
		hitStopTimer.StartTimer();
		level = 2;
		// This is the full-health bar width, which every hit subtracts a fraction of.
		scaleX = EnemyHealth.transform.localScale.x;
	}

	public void Hit()
	{
		if(isDead) return;

		if(EnemyHealth.transform.localScale.x>=0.01f)
		{

			{
				// For example, with scaleX 1 and SelectedWeaponPower 4, each hit removes 0.25, so
				// four hits bring the bar to 0.
				EnemyHealth.transform.localScale=new Vector3(EnemyHealth.transform.localScale.x-scaleX/WeaponUpgradeScript.SelectedWeaponPower,EnemyHealth.transform.localScale.y,EnemyHealth.transform.localScale.z);
			}

			Debug.Log("Ninja Power---- "+WeaponUpgradeScript.SelectedWeaponPower+"  "+scaleX/WeaponUpgradeScript.SelectedWeaponPower+"    "+EnemyHealth.transform.localScale.x);

			GameObject BloodT = Instantiate(Blood,transform.position,transform.rotation);
			Destroy(BloodT,.3f);
		}
		// This is a separate check rather than an else, so the hit just applied can cause death in
		// the same call.
		if(EnemyHealth.transform.localScale.x<=0.01f)
		{
			// Setting isDead first makes later Hit, Update and trigger calls return early.
			isDead=true;
			audioScorceGmObj.PlayOneShot(deathAudioClip);
			foreach(GameObject wepon in Enemyweapons)
			{
				if(wepon && wepon.GetComponent<MeshCollider>())
				wepon.GetComponent<MeshCollider>().enabled = false;
				if(wepon && wepon.GetComponent<BoxCollider>())
				wepon.GetComponent<BoxCollider>().enabled = false;

			}

			// desObj restores timeScale to 1 after one second of scaled time, which at 0.3 is
			// about 3.3 real seconds.
			Time.timeScale=0.3f;
			gameObject.GetComponent<Animation>().Play("S_Die_fall_backward");
			gameObject.tag = "Untagged";
			gameObject.GetComponent<BoxCollider>().enabled=false;
			NewObjectiveScript.totalNinjaCount++;
			this.transform.GetComponent<NinjaAreaHandler>().SetHealthActive(false);
			ENinjaScript.hello=false;
			// The score is set, not added: it holds this kill's 150 for the label and floating
			// text, while PlayerPrefs keeps the running totals.
			GameConstants.score = 150;
			PlayerPrefs.SetInt("scoreValue",PlayerPrefs.GetInt("scoreValue")+150);
			PlayerPrefs.SetInt("total_xp",PlayerPrefs.GetInt("total_xp")+150);
			PlayerPrefs.Save();

			scoretext.text = GameConstants.score.ToString();
			DisplayTextOnCollision();
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			StartCoroutine("desObj");

		}
	
	}

	/// <summary>
	/// Clones the object tagged Timer and untags the clone, so later tag lookups still find the
	/// template; such an object must exist in the scene.
	/// </summary>
	Timer CreateTimer(float delay_)
	{
		GameObject timerTemplate = GameObject.FindGameObjectWithTag("Timer");
		GameObject timeobj =  Instantiate(timerTemplate,Vector3.zero,Quaternion.identity);
		Timer timerScript = (Timer)timeobj.GetComponent("Timer");
		timerScript.tag = "Untagged";
		
		timerScript.SetTimeDuration(delay_);
		return timerScript;
	}

	Timer hitStopTimer;
	bool hitToggleOnOff = false;

	bool isDead = false;
	void Update()
	{
		if(hitStopTimer.Toggle()) hitToggleOnOff = !hitToggleOnOff;
		if(isDead)
		{
			// While dead, both health displays are hidden again every frame.
			this.transform.GetComponent<NinjaAreaHandler>().SetHealthActive(false);
			PlayerNinja.GetComponent<GorrilaCollisionScript>().SetHealthActive(false);
			return;
		}

		// The sphere is centred on the player, not on this ninja: any NinjaLayer collider within 5
		// units is found, but only those closer than 2 units start an attack.
		Collider[] hitColliders = Physics.OverlapSphere(PlayerNinja.transform.position, 5,enemyLayer);
		if (hitColliders.Length >0) {
			for(int i=0;i<hitColliders.Length;i++)
			{				
				float dist = Vector3.Distance(hitColliders[i].gameObject.transform.position, PlayerNinja.transform.position);
				if(dist<2 && PlayerNinja.tag != "Untagged" &&gameObject.tag != "Untagged")
				{
					if(!PlayerNinja.GetComponent<GorrilaCollisionScript>().isDead)
					{
						PlayerNinja.GetComponent<GorrilaCollisionScript>().SetHealthActive(true);
					}
					if(!pausCheck)
					{
						// The int overload of Range excludes the upper bound, so the index stays
						// in range. The jump swing appears twice in the 16 names, giving it 2/16
						// odds.
						int animIndex = Random.Range(0,AnimationNames.Length);
						// animDelay clears and restores this flag, so at most one animation starts
						// per second, even when several colliders pass the loop.
						if(animWait)
						{
							gameObject.GetComponent<Animation>().CrossFade(AnimationNames[animIndex]);
							animWait=false;
							StartCoroutine("animDelay");
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Plays a random cry only if soundWait allows it, then after one second of scaled time
	/// re-enables both the animation and the sound.
	/// </summary>
	IEnumerator animDelay()
	{
		if(soundWait)
		{
			int clipIndex = Random.Range(0,ninClip.Length);
			audioScorceGmObj.PlayOneShot(ninClip[clipIndex]);
			soundWait=false;
		}
		yield return new WaitForSeconds(1f);
		animWait=true;
		soundWait=true;
	}

	/// <summary>
	/// Repeats the throttled random animation from Update without the distance and tag checks.
	/// </summary>
	void attack()
	{

		if(!pausCheck){
		int animIndex = Random.Range(0,AnimationNames.Length);
			if(animWait)
			{
				gameObject.GetComponent<Animation>().CrossFade(AnimationNames[animIndex]);
				animWait=false;
				StartCoroutine("animDelay");
			}
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		// FindParent climbs from the limb or weapon collider to the object that holds
		// GorrilaCollisionScript, so the Ninja tag is read from that object.
		if(FindParent(other.transform).tag == "Ninja" && !isDead)
		{
			if(hitToggleOnOff) 
			{ 
				PlayerNinja.GetComponent<GorrilaCollisionScript>().HitByNinja(this.transform);
			}
			
			// The flag resets even when no damage was dealt, so repeated contacts within one timer
			// window cause at most one hit.
			hitToggleOnOff = false;
		}
	}
	/// <summary>
	/// Starts at the parent, so target itself is never tested. Returns the first ancestor that has
	/// GorrilaCollisionScript, or target when none does, so the result is never null.
	/// </summary>
	public Transform FindParent(Transform target) {
		Transform parent = target.parent;
		int depth = 0;
		while(parent != null) {
			if(parent.GetComponent<GorrilaCollisionScript>()) {
				return parent;
			}

			parent = parent.parent;
			depth++;
		}
		return target;
	}

	void OnCollisionEnter(Collision other)
	{
	}
	
	IEnumerator desObj()
	{
		yield return new WaitForSeconds(1f);
		Time.timeScale=1f;
	}

	void DisplayTextOnCollision()
	{
		GameObject obj = Instantiate(scoreObject,scoreObject.transform.position,scoreObject.transform.rotation);
		obj.GetComponent<Renderer>().enabled=true;
		TextMesh textM = obj.GetComponent<TextMesh>();
		textM.text = GameConstants.score.ToString();

		iTween.ScaleTo(obj,iTween.Hash("x",0.4f,"y",0.4f,"time",0.3f,"easetype",iTween.EaseType.easeOutBack));
		// The x offset is Random.Range(1,9)/10, between 0.1 and 0.9 units. The text rises 1 unit
		// and fades over 1 s, and the clone is destroyed after 2 s.
		iTween.MoveTo(obj,iTween.Hash("x",obj.transform.position.x+Random.Range(1f,9f)/10f,"y",obj.transform.position.y+1f,"time",1f,"easetype",iTween.EaseType.easeOutBack));
		iTween.FadeTo(obj,iTween.Hash("alpha",0,"time",1f));
		Destroy(obj,2);
	}
}
