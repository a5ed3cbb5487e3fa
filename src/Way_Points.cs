/*
 * Holds one isDead flag that starts false, and nothing here reads it.
 */
using UnityEngine;

public class Way_Points : MonoBehaviour {
	public bool isDead;
}
