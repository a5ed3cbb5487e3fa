/*
 * Forwards this collider's trigger events, labelled "arrow", to the nearest ancestor
 * GorrilaCollisionScript found in Start. Entering a trigger also deactivates this object. Nothing
 * is forwarded while no script was found.
 */
using UnityEngine;

public class ArrowCollisionDetection : MonoBehaviour
{
	public GorrilaCollisionScript playerScript;
	void Start()
	{
		Transform parent = this.transform.parent;
		int depth = 0;
		while(parent != null)
		{
			// This is an assignment, not a comparison: each ancestor checked overwrites
			// playerScript, so it ends null when no ancestor has the script.
			if(playerScript = parent.GetComponent <GorrilaCollisionScript>())
			{
				break;
			}

			parent = parent.parent;
			depth++;
		}
	}

    void OnTriggerEnter(Collider other)
	{
		Debug.Log("OnArrowCollision "+other.name);
		if(playerScript)
		{
			gameObject.transform.gameObject.SetActive(false);
			playerScript.TriggerEnter(other,"arrow");
		}
    }
	void OnTriggerStay (Collider other)
	{
		if(playerScript)
		{
			playerScript.TriggerStay(other,"arrow");
		}
	}
	void OnTriggerExit (Collider other)
	{
		if(playerScript)
		{
			playerScript.TriggerExit(other,"arrow");
		}
	}
}
