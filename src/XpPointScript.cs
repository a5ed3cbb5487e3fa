using UnityEngine;

public class XpPointScript : MonoBehaviour {
	// XP price of each ninja upgrade level, set on the scene object.
	public float[] XpPoints;
}
