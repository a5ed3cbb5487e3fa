/*
 * While a collider tagged "PlayerHitTaker" stays in this trigger, eases the parent player's
 * TPCamera angles toward angleX and angleY, except in "Aim" state, where mouseY is set to -3 once
 * per switch into aim.
 */
using UnityEngine;

public class changePlayerCameraAngle : MonoBehaviour {

	


		/// <summary>
		/// Set on the first aim frame so the -3 pitch applies once; cleared on any non-aim frame
		/// inside the trigger.
		/// </summary>
		private bool switchingToAimMode;

	public int angleX = 45;

	public int angleY = 36;


		
	// Use this for initialization
	void Start () {
		
	}

		
	// Update is called once per frame
	void Update () {
		
	}

		

	void OnTriggerExit(Collider other)
	{

	}


	void OnTriggerStay(Collider other)
	{
         

		if (other.tag.Equals ("PlayerHitTaker")) {
            
            Transform playerTransform =  other.transform.parent;
			if(!playerTransform.GetComponent<NewControl>().cam.GetComponent<TPCamera>().currentState.Name.Equals("Aim"))
			{
				switchingToAimMode = false;

				float fMouseX = playerTransform.GetComponent<NewControl>().cam.GetComponent<TPCamera>().mouseX;
				// At 60 frames per second, 3 × 1/60 = 0.05, closing 5% of the remaining gap each
				// frame.
				playerTransform.GetComponent<NewControl>().cam.GetComponent<TPCamera>().mouseX = Mathf.Lerp (fMouseX, angleX, 3f * Time.deltaTime);

				float fMouseY = playerTransform.GetComponent<NewControl>().cam.GetComponent<TPCamera>().mouseY;
				playerTransform.GetComponent<NewControl>().cam.GetComponent<TPCamera>().mouseY = Mathf.Lerp (fMouseY, angleY, 2f * Time.deltaTime);
			}
			else if(!switchingToAimMode)
			{
    			playerTransform.GetComponent<NewControl>().cam.GetComponent<TPCamera>().mouseY = -3f;
				switchingToAimMode = true;
			}

		}
	}

}
