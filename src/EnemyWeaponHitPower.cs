/*
 * Holds one float, hitPower, which defaults to 10, and nothing here uses it.
 */
using UnityEngine;

public class EnemyWeaponHitPower : MonoBehaviour {
	public float hitPower = 10;
}
