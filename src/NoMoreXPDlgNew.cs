/*
 * Freezes time while shown. Buy opens the store object; dismiss closes the dialog and restores the
 * earlier time scale.
 */
using UnityEngine;

public class NoMoreXPDlgNew : MonoBehaviour 
{

	public GameObject storeSceneGameObject;

	float oldTimeScale;
	// Use this for initialization
	void OnEnable () 
	{
		oldTimeScale = Time.timeScale;

		Time.timeScale = 0;
	}
	
	public void onButtonClick(string btnName)
	{
		switch(btnName)
		{
			case "btnbuyXp": 
				storeSceneGameObject.SetActive(true);
				transform.gameObject.SetActive(false);
				break;
			case "btnDismiss":transform.gameObject.SetActive(false);
							Time.timeScale = oldTimeScale;
				break;
		}
	}
}
