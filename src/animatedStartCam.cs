using UnityEngine;
using System.Collections;

public class animatedStartCam : MonoBehaviour {
	// How long the view stays here when this camera has no Animation clip.
	public float showTime = 2f;

	// Shows this camera instead of the player's, then hands the view back once its clip
	// (or showTime) is over.
	public void ShowForLevel (int level, Camera playerCam) {
		GetComponent<Camera>().enabled = true;
		playerCam.enabled = false;
		StartCoroutine(BackToPlayer(playerCam));
	}

	IEnumerator BackToPlayer (Camera playerCam) {
		float time = showTime;
		Animation anim = GetComponent<Animation>();
		if (anim && anim.clip) {
			anim.Play(anim.clip.name);
			time = anim.clip.length;
		}
		yield return new WaitForSeconds(time);
		GetComponent<Camera>().enabled = false;
		playerCam.enabled = true;
	}
}
