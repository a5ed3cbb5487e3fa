using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCSharp : MonoBehaviour {
	
	public Transform target; 
	
	public float distance = 10.0f; 
	public float height = 5.0f; 
	public float heightDamping = 2.0f; 
	public float rotationDamping = 3.0f;

	public float rotationOffset=0;
	public float heightOffset=0;

	public float oldRotationOffset;
	public float oldHeightOffset;

	public float oldHeight = 5.0f;
	public float oldDistance = 10.0f;
	public float oldRotationDamping = 3.0f;
	public float oldHeightDamping = 2.0f;
	
	// Place the script in the Camera-Control group in the component menu 
	
	Vector3 velocity = Vector3.zero;
	
	float time=0.5f;

	void Start(){

		// Snapshots inspector values so Reset can restore them.
		oldRotationOffset = rotationOffset;
		oldHeightOffset = heightOffset;
		
		oldHeight = height;
		oldDistance = distance;
		oldRotationDamping = rotationDamping;
		oldHeightDamping = heightDamping;
	}
	/// <summary>
	/// Unity also calls a method named Reset in the editor when the component is added or reset
	/// from its menu.
	/// </summary>
	public void Reset(){
		
		rotationOffset = oldRotationOffset;
		heightOffset = oldHeightOffset;
		
		height = oldHeight;
		distance = oldDistance;
		rotationDamping = oldRotationDamping;
		heightDamping = oldHeightDamping;
	}
	// Places the player camera to a new position controlled by a smooth damp 
	float cVel = 0.0f; 
	
	/// <summary>
	/// Runs after all Update calls so the target has already moved this frame.
	/// </summary>
	void  LateUpdate (){ 
		
		
		// Early out if we don't have a target 
		if (!target)
						return;

		// rotationOffset turns the view around the target; 180 puts the camera in front.
		float wantedRotationAngle = target.eulerAngles.y+rotationOffset; 
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y; 
		float currentHeight = transform.position.y; 

		// Yaw is smoothed over a fixed 0.5 seconds; rotationDamping is not read here.
		currentRotationAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y,wantedRotationAngle,ref cVel,time);
		
		// With heightDamping 2 at 60 fps, about 3% of the height gap closes per frame.
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime); 
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0); 
		
		// Set the position of the camera on the x-z plane to: 
		// distance meters behind the target 
		transform.position = target.position; 
		// Only the smoothed yaw is used, so the target's pitch and roll never move the camera.
		transform.position -= currentRotation * Vector3.forward * distance; 
		
		// Set the height of the camera 
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z); 
		transform.LookAt(target);
	} 
} 
