/*
 * Clicking this object's collider shows the loading object and loads "GamePlay".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Skip_Text : MonoBehaviour {

	void OnMouseDown(){
				loading.SetActive (true);
				SceneManager.LoadScene ("GamePlay");
		}

	public GameObject loading;
}
