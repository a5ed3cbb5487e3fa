using UnityEngine;

public class DirectionDetection : MonoBehaviour {

	public Transform target;

	void Start () {
		}
	
	// Update is called once per frame
	void Update () {
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 toOther = target.position - transform.position; 
				
		// Only the sign of the dot product counts, so the answer does not depend on distance.
		if (Vector3.Dot(forward, toOther) < 0) {
			print ("The Player transform is Behind me! " + Vector3.Dot(forward, toOther));
		}
		else{
			print ("The Player is in Front  " + Vector3.Dot(forward, toOther));
				}
		}


}
