/*
 * Applies hits to a soldier and runs its death. Each BeetAnimationButtonAction call shows the
 * health bar for 3 seconds and shrinks its fill by SoldierAI.healthScaleX /
 * WeaponUpgradeScript.SelectedWeaponPower; with a power of 4, four hits take a full bar to 0. Once
 * the fill is at most 0.01 wide, a one-time kill sequence runs: it switches cameras, spawns blood,
 * slows time, stops SoldierAI and patrol movement, plays the death animation and adds score and
 * xp. AnimationButtonDelay then restores time, cameras and player control and disables this
 * component.
 */
using UnityEngine;
using System.Collections;
public class SoldierScript : MonoBehaviour {
	
	public GameObject BeetAnimationButton;
	public Camera MainCam, cam2;
	public GameObject Blood;
	public GameObject GorrilaObject;
	int killHandled;
	private Camera audioCamera;
	public bool _dead;
	/// <summary>
	/// Static, so shared by every soldier; each soldier's Start resets it to 0.
	/// </summary>
	public static int soldierHitCounts = 0;
	public static bool pressed = false;
	public AudioClip deadSound;
	public AudioClip AttackSound;
	public GameObject scoreObject;
	public GameObject hintBtn;
	public TextMesh scoretext;
	private SoldierAI soldierAIScript;
	
	void Awake ()
	{
		// Sounds play through the AudioSource on the camera object named Camera_two.
		audioCamera = GameObject.Find ("Camera_two").GetComponent<Camera> ();
	}
	
	
	
	void Start () {
		soldierHitCounts = 0;
		soldierAIScript = transform.GetComponent<SoldierAI> ();
	}
	
	public void BeetAnimationButtonAction(GameObject obj, string triggerCallerObject){
		soldierAIScript.EnemyHealthbarObject.gameObject.SetActive(true);
		
		StartCoroutine(hideEnemyHealthBarObject(3.0f));
		soldierAIScript.EnemyHealthbarObject.GetChild(0).localScale= new Vector3(soldierAIScript.EnemyHealthbarObject.GetChild(0).localScale.x- soldierAIScript.healthScaleX/WeaponUpgradeScript.SelectedWeaponPower,
		                                                                        soldierAIScript.EnemyHealthbarObject.GetChild(0).transform.localScale.y,
		                                                                        soldierAIScript.EnemyHealthbarObject.GetChild(0).transform.localScale.z);
		if(soldierAIScript.EnemyHealthbarObject.GetChild(0).transform.localScale.x<=0.01){
			soldierAIScript.EnemyHealthbarObject.gameObject.SetActive(false);
			_dead = true;
			// killHandled guards the kill sequence so score, sounds and camera changes happen once
			// even if more hits arrive.
			if (killHandled == 0) {
				pressed = true;
				gameObject.tag="Untagged";
				GorrilaObject.transform.LookAt(this.gameObject.transform);
				if (GorrilaCollisionScript.HomeEntranceChek != 1) {
					// An arrow kill hands the main camera's follow rig to this soldier; other
					// kills switch to cam2. AnimationButtonDelay undoes this using the same
					// trigger string.
					if (triggerCallerObject == "arrow") {
						MainCam.transform.parent.GetComponent<SmoothFollowCSharpDeer> ().SetTarget (this.transform);
						MainCam.transform.parent.GetComponent<SmoothFollowCSharpDeer> ().enabled = true;
						GorrilaObject.GetComponent<HeroCamera> ().enabled = false;
					} else {
						MainCam.enabled = false;
						cam2.enabled = true;
					}
				}
				
				GameObject bloodEffect = Object.Instantiate (Blood, this.gameObject.transform.GetChild (0).position, this.gameObject.transform.GetChild (0).rotation);
				Object.Destroy (bloodEffect, 2.0f);
				// Slow motion; WaitForSeconds counts scaled time, so the 2 second delay started
				// below lasts about 5 real seconds (2 / 0.4) before timeScale returns to 1.
				Time.timeScale = 0.4f;
				GorrilaObject.GetComponentInParent<Gorrila> ().enabled = false;
				soldierAIScript.isDestroyed = true;
				soldierAIScript.enabled = false;
				gameObject.GetComponentInParent<Way_Points> ().enabled = false;
				gameObject.GetComponentInParent<BoxCollider> ().enabled = false;
				gameObject.GetComponent<Animation> ().Play ("Daying_on_belt");
				StartCoroutine(AnimationButtonDelay(2.0f,triggerCallerObject));
                soldierHitCounts = 1;
				BeetAnimationButton.GetComponent<DialogButton> ().enabled = false;
				BeetAnimationButton.GetComponent<Renderer> ().enabled = false;
				hintBtn.SetActive (false);
				audioCamera.GetComponent<AudioSource> ().PlayOneShot (deadSound);
				audioCamera.GetComponent<AudioSource> ().PlayOneShot (AttackSound);
				GameConstants.score = 100;
				// Running totals in PlayerPrefs; a missing key reads as 0, so the first kill
				// stores 100.
				PlayerPrefs.SetInt ("scoreValue", PlayerPrefs.GetInt ("scoreValue") + 100);
				PlayerPrefs.SetInt ("total_xp", PlayerPrefs.GetInt ("total_xp") + 100);
				PlayerPrefs.Save ();
				DisplayTextOnCollision ();
				killHandled = 1;
			} 
		}else{
			audioCamera.GetComponent<AudioSource>().PlayOneShot(AttackSound);
		}
	}
	
	/// <summary>
	/// Hides the bar 3 seconds after a hit unless the soldier is dead, since the kill already hid
	/// it.
	/// </summary>
	IEnumerator hideEnemyHealthBarObject(float delay){
		yield return new WaitForSeconds(delay);
		if(!_dead){
			soldierAIScript.EnemyHealthbarObject.gameObject.SetActive(false);
		}
	}
	
	IEnumerator AnimationButtonDelay(float delay,string triggerCallerObject)
	{
		yield return new WaitForSeconds (delay);
		Time.timeScale = 1;
		if (triggerCallerObject == "arrow") {
			Debug.Log(triggerCallerObject);
			MainCam.transform.parent.GetComponent<SmoothFollowCSharpDeer> ().enabled = false;
			GorrilaObject.GetComponent<HeroCamera> ().enabled = true;
		} else {
			MainCam.enabled = true;
			cam2.enabled = false;
		}
		
		GorrilaObject.GetComponentInParent<Gorrila> ().enabled = true;
		
		BeetAnimationButton.GetComponent<DialogButton> ().enabled = true;
		Vector3 Pos=new Vector3(0f,0f,0f);
		GorrilaObject.gameObject.transform.localEulerAngles=Pos;
		// The hint button comes back only when the stored Level is not 0.
		if (PlayerPrefs.GetInt ("Level") != 0) {
			hintBtn.SetActive (true);
		}
		this.enabled = false;
	}
	
	/// <summary>
	/// Spawns a copy of scoreObject showing GameConstants.score, pops it to 0.4 scale, moves it up
	/// 1 unit and right by a random 0.1 to 0.9 units while fading it over 1 second, and destroys it
	/// after 2 seconds.
	/// </summary>
	void DisplayTextOnCollision()
	{
		GameObject textObj=Object.Instantiate(scoreObject, scoreObject.transform.position, scoreObject.transform.rotation);
		textObj.GetComponent<Renderer>().enabled=true;
		
		TextMesh tm=textObj.GetComponent<TextMesh>();
		tm.text=GameConstants.score.ToString();
		
		iTween.ScaleTo(textObj,iTween.Hash("x",0.4f,"y",0.4f,"time",.3f,"easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(textObj, iTween.Hash("x",textObj.transform.position.x+(UnityEngine.Random.Range(1.0f,9.0f)/10.0f),"y",textObj.transform.position.y+1.0f,"time",1f,"easetype",iTween.EaseType.easeOutBack));
		iTween.FadeTo(textObj,iTween.Hash("alpha",0,"time",1f));
		
		Object.Destroy(textObj,2.0f);
	}
	
	/// <summary>
	/// Same cloning scheme as in SoldierAI: the clone is retagged so the tag lookup keeps finding
	/// the template.
	/// </summary>
	Timer CreateTimer(float delay_) {
		GameObject timerTemplate = GameObject.FindGameObjectWithTag("Timer");
		GameObject newTimer = Object.Instantiate(timerTemplate, Vector3.zero, Quaternion.identity);
		newTimer.tag = string.Empty;
		Timer systemComponent = (Timer)newTimer.GetComponent(typeof(Timer));
		systemComponent.SetTimeDuration(delay_);
		systemComponent.tag = "Untagged";
		return systemComponent;
	}
	
	/// <summary>
	/// Like CreateTimer but from the UnscaledTimer template; the clone is parented under this
	/// soldier, so it moves and is destroyed with it.
	/// </summary>
	UnscaledTimer CreateUnscaledTimer(float delay_) {
		GameObject timerTemplate = GameObject.FindGameObjectWithTag("UnscaledTimer");
		GameObject newTimer = Object.Instantiate(timerTemplate, Vector3.zero, Quaternion.identity);
		newTimer.transform.parent = this.transform;
		
		UnscaledTimer systemComponent = (UnscaledTimer)newTimer.GetComponent(typeof(UnscaledTimer));
		systemComponent.SetTimeDuration(delay_);
		systemComponent.tag = "Untagged";
		return systemComponent;
	}
	
}
