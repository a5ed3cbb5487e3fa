/*
 * Holds a region panel's position in the scrolling list, assigned by RegionSelectionScript.
 */
using UnityEngine;

public class Region : MonoBehaviour {
	public int index;

	void Start () {
	}
}
