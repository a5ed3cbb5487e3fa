/*
 * Shows or hides healthBar, and does nothing when none is assigned.
 */
using UnityEngine;

public class NinjaAreaHandler : MonoBehaviour {
	public GameObject healthBar;

	public void SetHealthActive (bool isActive) {
		if (healthBar) {
			healthBar.SetActive(isActive);
		}
	}
}
