using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {
	// The weapon the next level asks for.
	public static NewControl.WeaponState requiredWeaponState;
}
