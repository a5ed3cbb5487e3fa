/*
 * Follows LookTarget from distance behind and height above it, orbiting as rotationOffset drifts
 * each frame. Height is damped separately from the horizontal position, which eases in over
 * journeyTime from the last SetTarget or Start. Rotation turns toward the line from CameraObject
 * to the target. Start saves the tuning values and Reset restores them.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollowCSharpDeer : MonoBehaviour {

	public Transform LookTarget; 
	
	public float distance = 10.0f; 
	public float height = 5.0f; 
	public float heightDamping = 2.0f; 
	public float rotationDamping = 3.0f;
	
	public float rotationOffset=0;
	public float heightOffset=0;
	
	/// <summary>
	/// The old* fields are copies taken in Start that Reset restores from.
	/// </summary>
	[HideInInspector]
	public float oldRotationOffset;
	[HideInInspector]
	public float oldHeightOffset;
	
	[HideInInspector]
	public float oldHeight = 5.0f;
	[HideInInspector]
	public float oldDistance = 10.0f;
	[HideInInspector]
	public float oldRotationDamping = 3.0f;
	[HideInInspector]
	public float oldHeightDamping = 2.0f;
	public Transform CameraObject;

	// Place the script in the Camera-Control group in the component menu 
	
	Vector3 velocity = Vector3.zero;
	float startTime;
	float time=0.5f;
	bool stopUpdate;	
	public float journeyTime = 30.0f;

	void Start(){
		oldRotationOffset = rotationOffset;
		oldHeightOffset = heightOffset;
		oldHeight = height;
		oldDistance = distance;
		oldRotationDamping = rotationDamping;
		oldHeightDamping = heightDamping;

		startTime = Time.time;

	}

	void OnEnable(){
	}

	public void Reset(){
		
		rotationOffset = oldRotationOffset;
		heightOffset = oldHeightOffset;
		
		height = oldHeight;
		distance = oldDistance;
		rotationDamping = oldRotationDamping;
		heightDamping = oldHeightDamping;
	}
	/// <summary>
	/// Restarting startTime restarts both the position blend over journeyTime and the rotation
	/// speed ramp in LateUpdate.
	/// </summary>
	public void SetTarget(Transform _target){
		startTime=Time.time;
		stopUpdate=true;
		LookTarget=_target;
	}
	IEnumerator LookTargetComplete(float delay, Transform _target){
		yield return new WaitForSeconds (delay);
		stopUpdate = false;
	}
	// Places the player camera to a new position controlled by a smooth damp 
	float cVel = 0.0f; 
	float fracComplete;
	void  LateUpdate (){ 
		// Early out if we don't have a target 

		if (!LookTarget)
				return;

		// Drops 0.1 degrees every frame, not every second, so the camera keeps circling the
		// target; Reset restores the saved value.
		rotationOffset -= 0.1f;
		
		float wantedRotationAngle = LookTarget.eulerAngles.y+rotationOffset; 
		float wantedHeight = LookTarget.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y; 
		float currentHeight = transform.position.y; 
		
		// cVel carries the angular velocity between frames, and time 0.5 sets how quickly the
		// angle catches up.
		currentRotationAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y,wantedRotationAngle,ref cVel,time);

		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime); 
		
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0); 
		
		// Set the position of the camera on the x-z plane to: 
		// distance meters behind the target 

				fracComplete = (Time.time - startTime)/journeyTime;

				Vector3 dstVect = LookTarget.position;
				dstVect -= currentRotation * Vector3.forward * distance; 
		
				// Set the height of the camera
				transform.position = Vector3.Lerp (transform.position, new Vector3(dstVect.x,currentHeight,dstVect.z), fracComplete); 
				// Height is overwritten after the lerp, so only x and z follow fracComplete; with
				// journeyTime 30, ten seconds in the lerp uses about 0.33, and past 30 seconds it
				// jumps straight to the target.
				transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z); 
			Quaternion arrowRotation = Quaternion.LookRotation(LookTarget.position - CameraObject.position);
      		// The Slerp rate ramps from 2 at startTime to 200 after four seconds, held there
      		// because Mathf.Lerp clamps; two seconds in it is 101.
      		transform.rotation = Quaternion.Slerp(transform.rotation, arrowRotation, Time.deltaTime * Mathf.Lerp(2,200,(Time.time - startTime)/4));
	} 
} 
