using UnityEngine;

public class DoneLastPlayerSighting : MonoBehaviour {
	// Far away from the level, meaning the player has not been seen.
	public Vector3 position = new Vector3(1000f, 1000f, 1000f);
	public Vector3 resetPosition = new Vector3(1000f, 1000f, 1000f);
}
