/*
 * Calling onAnimationCompleteEvent plays a randomly picked clip from RandomAnimationNames on this
 * object's Animation.
 */
using UnityEngine;


public class GorrilaAnimationSwitcher : MonoBehaviour {
    public AnimationClip[] RandomAnimationNames;
    Gorrila goatScript;
    void Start () {
        goatScript = transform.GetComponent<Gorrila>();
    }
	
	public void onAnimationCompleteEvent()
    {
        // The integer Range excludes its maximum, so the index is 0 to Length-1.
        int randomIndex = Random.Range(0, RandomAnimationNames.Length);
        Debug.Log("OnAnimationCompleteEvent " + RandomAnimationNames[randomIndex].name);
        GetComponent<Animation>().Play  (RandomAnimationNames[randomIndex].name);

        
    }
}
