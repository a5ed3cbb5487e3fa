/*
 * Moves the player onto one of this object's child transforms, picked by the saved "Level"
 * preference.
 */
using UnityEngine;

public class PlayerPositionController : MonoBehaviour {
	
	private Transform[] playerPositions;
	public GameObject player;

	void Start () {
		playerPositions = new Transform[transform.childCount];

		for (int i = 0; i < transform.childCount; i++) {
			playerPositions [i] = transform.GetChild(i);
		}


		if (PlayerPrefs.GetInt ("Level") > 0) {
			// Level is 1-based, so saved Level 3 uses child index 2; a Level of zero or below
			// falls back to child 0.
			player.transform.position = playerPositions [PlayerPrefs.GetInt ("Level") - 1].position;
		} else {
			player.transform.position = playerPositions [0].position;
		}
		
	}

}
