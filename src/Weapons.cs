using UnityEngine;

public class Weapons : MonoBehaviour {
	public GameObject sword_Hand;
	public GameObject sword_Holster;
	public GameObject leftSword_hand;
	public GameObject leftSword_holster;
	public GameObject bow_Hand;
	public GameObject bow_Holster;
	public GameObject bow_Quiver;
	public GameObject quiver;
	public GameObject star_Hand;
	public GameObject star_Holster;
	public GameObject kama_left_hand;
	public GameObject kama_left_holster;
	public GameObject kama_right_Hand;
	public GameObject kama_right_Holster;
	public GameObject arrow_object;
	public GameObject arrow_Holster;

	// Turns off the renderers of every assigned weapon, in hand or holstered, so the caller
	// can show just the ones it wants.
	public void HideAllWeapons () {
		GameObject[] all = new GameObject[] {
			sword_Hand, sword_Holster, leftSword_hand, leftSword_holster,
			bow_Hand, bow_Holster, bow_Quiver, quiver,
			star_Hand, star_Holster, kama_left_hand, kama_left_holster,
			kama_right_Hand, kama_right_Holster, arrow_object, arrow_Holster
		};
		foreach (GameObject weapon in all) {
			if (weapon) {
				foreach (Renderer r in weapon.GetComponentsInChildren<Renderer>(true)) {
					r.enabled = false;
				}
			}
		}
	}
}
