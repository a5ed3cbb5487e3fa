/*
 * Resets the saved "scoreValue" preference to zero and saves it on start.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour {
	public int score;
	// Use this for initialization
	void Start () {
			PlayerPrefs.SetInt ("scoreValue", 0);
			PlayerPrefs.Save ();
		}
		void OnDisable() {
		}
	}
