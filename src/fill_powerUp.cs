using UnityEngine;

public class fill_powerUp : MonoBehaviour {
	// 0 is empty, 1 is full: each counted hit adds 0.25 and the fatality sets it back to 0.
	public float power;
}
