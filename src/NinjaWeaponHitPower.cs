/*
 * Holds a weapon's hitPower, 10 by default; its trigger callback does nothing.
 */
using UnityEngine;

public class NinjaWeaponHitPower : MonoBehaviour 
{
	public float hitPower = 10;
	void OnTriggerEnter (Collider other)
	{
	}
}
