/*
 * Holds a reference to a player object, and nothing here uses it.
 */
using UnityEngine;

public class WeaponSelection : MonoBehaviour {
	public GameObject player;
}
