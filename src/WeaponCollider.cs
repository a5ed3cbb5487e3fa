/*
 * Forwards trigger events from this weapon's box colliders to the first GorrilaCollisionScript
 * found on an ancestor, passing this object's name to tell weapons apart. The colliders start
 * disabled until SetCollidersActive turns them on.
 */
using UnityEngine;

public class WeaponCollider : MonoBehaviour {

	GorrilaCollisionScript playerScript;

	BoxCollider[] boxColliders;

	void Start() {

		// The search begins at the parent; if no ancestor has the script, trigger events are
		// ignored.
		Transform tempTransform = transform.parent;
		int counter = 0;
		while(tempTransform != null) {
			if((playerScript = (GorrilaCollisionScript)tempTransform.GetComponent(typeof(GorrilaCollisionScript)))) {
				break;
			}
			tempTransform = tempTransform.parent;
			counter++;
		}

		boxColliders = transform.GetComponents<BoxCollider>();

		SetCollidersActive(false);
	}

	public void SetCollidersActive(bool _setActive) {
		for (int i = 0; i < boxColliders.Length; i++) {
			boxColliders[i].enabled = _setActive;
		}
	}

	void OnTriggerEnter(Collider other) {
		if(playerScript) {
			playerScript.TriggerEnter(other, transform.name);
		}
	}

	void OnTriggerStay(Collider other) {
		if(playerScript) {
			playerScript.TriggerStay(other, transform.name);
		}
	}

	void OnTriggerExit(Collider other) {
		if(playerScript) {
			playerScript.TriggerExit(other, transform.name);
		}
	}
}
