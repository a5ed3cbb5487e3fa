using UnityEngine;

public class FlashText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Starts with zero height and grows toward unit scale.
		transform.localScale=new Vector3(0.1f,0,0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		// Lerping by deltaTime each frame eases in and only approaches 1 without reaching it.
		transform.localScale=Vector3.Lerp(transform.localScale,Vector3.one,Time.deltaTime);
	}
	void OnDestroy () {
	
	}
}
