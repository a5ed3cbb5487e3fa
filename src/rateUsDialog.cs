/*
 * Handles the rate-us dialog's buttons by name: rating plays a click, opens the rating link
 * through ConsoliAds, saves "RateUs" as 1 and closes the dialog, while later just closes it.
 */
using UnityEngine;

public class rateUsDialog : MonoBehaviour {
	public AudioClip clciksound;
	public AudioSource audioSource;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onButtonClick(string btnName){
		Debug.Log (btnName);
				// Any other button name does nothing.
				switch (btnName) {
				case "btnRateUs":
				
			audioSource.PlayOneShot(clciksound);
						ConsoliAds.Instance.RateUsURL ();
						PlayerPrefs.SetInt ("RateUs", 1);
						PlayerPrefs.Save ();
			gameObject.SetActive(false);
						break;
				case "btnLater":
			
						gameObject.SetActive (false);
						break;
				}
	}
}
