/*
 * Die plays dieClip, then disables this component, which stops its per-frame callbacks.
 */
using UnityEngine;

public class HeroCtrl : MonoBehaviour {
	// The camera object carrying SmoothFollowCSharpDeer.
	public GameObject cam;
	public string dieClip = "S_Die_knocked_backward";

	public void Die () {
		GetComponent<Animation>().Play(dieClip);
		enabled = false;
	}
}
