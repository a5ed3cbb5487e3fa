/*
 * While GorrilaCollisionScript.BuletChek is 1, slows time and, unless paused, moves forward 0.1
 * units per frame.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	void Update () {

		if(GorrilaCollisionScript.BuletChek==1)
		{

			Time.timeScale=0.6f;
			if(!GameConstants.isGamePaused){
				this.transform.Translate(0,0,0.1f);
			}

		}
	}
}
