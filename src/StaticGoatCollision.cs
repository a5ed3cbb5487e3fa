using UnityEngine;

public class StaticGoatCollision : MonoBehaviour {

	public AnimationClip dieAnimation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision collision){
		// Any object tagged "Goat" plays the die clip; this object needs an Animation component.
		if (collision.transform.tag == "Goat") {
			GetComponent<Animation>().clip = dieAnimation;
			GetComponent<Animation>().Play();
		}
	}
}
