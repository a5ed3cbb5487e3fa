/*
 * Makes a soldier shoot Wolf_ once the wolf comes within radius_player and is not playing its Run
 * animation. After 2 seconds the soldier fires a bullet clone toward bulet_move_to, the wolf plays
 * its death animation and player control is disabled. 2 seconds later the game-over state is saved
 * and the Game Over scene loads. The chek field keeps the shot from happening more than once.
 */
using UnityEngine;
using System.Collections;

public class Soldier_Fire : MonoBehaviour {
	public float radius_player=5;

	void Start () {
	
	}
	public GameObject actual_Bulet;
	public GameObject cube;
	public Transform Wolf_Player;
	public GameObject Wolf_;
	public float chek;
	float distance_player;
	public Transform wolf_mesh;

	public GameObject player;
	public Camera cam1,cam2;
	public int Colision_Chek;
	public int death_chek;
	public GameObject blood;
	public Transform bulet_move_to;
	void Update () {
		distance_player=Vector3.Distance(this.gameObject.transform.position,Wolf_.gameObject.transform.position);
		if (distance_player<radius_player && !Wolf_.GetComponent<Animation>().IsPlaying("Run")) {

			// Started by name each frame while in range; StopCoroutine by name stops all pending
			// delays as soon as the wolf leaves range or starts running.
			StartCoroutine("Delay");
		} else {
			StopCoroutine ("Delay");
		}
	
	
	
	}
	void OnCollisionEnter(Collision collision){
		if (collision.collider.tag == "Goat") {
			Debug.Log("okkkkkkkkkkkk");
			cam2.enabled=true;
			cam1.enabled=false;
		} 
	}
	void OnCollisionExit(Collision colision){
		
	}
	
	IEnumerator Delay()
	{
		
		
		yield return new WaitForSeconds(2);
		
		if (chek==0) {
			GetComponent < AudioSource > ().Play();
			this.gameObject.GetComponent < Animation > ().Play ("FireReady_squat");
			player.GetComponent < Gorrila > ().enabled=false;
			this.gameObject.transform.LookAt(wolf_mesh);
			GameObject bulet = Object.Instantiate (actual_Bulet, cube.transform.position, cube.transform.rotation);
			
			bulet.GetComponent < Renderer > ().enabled = true;
			iTween.MoveTo (bulet, iTween.Hash ("position", bulet_move_to.position, "EaseType", "linear",
			                                   "time", 0.5f));
			chek = 1;
			Wolf_.GetComponent < Animation > ().Play ("2LegsDeath");
			Time.timeScale=0.7f;

			Object.Destroy (bulet, 1f);
			StartCoroutine(Delay2());
			}
	}
	IEnumerator Delay2()
	{
		Time.timeScale=1f;
		yield return new WaitForSeconds(2);
		PlayerPrefs.SetString ("GameOver", "over");
		PlayerPrefs.Save ();
		GameConstants.isGameOver = true;
		Application.LoadLevel ("Game Over");
		
	}
}
