/*
 * Holds one target Transform, and nothing here reads or sets it.
 */
using UnityEngine;

public class DamageIndicator : MonoBehaviour {
	public Transform target;
}
