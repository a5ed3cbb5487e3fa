/*
 * Turns Animator state and parameter names into int hashes once, in Awake, and keeps them in
 * public fields.
 */
using UnityEngine;

public class DoneHashIDs : MonoBehaviour {
	public int dyingState;
	public int locomotionState;
	public int shoutState;
	public int deadBool;
	public int speedFloat;
	public int angularSpeedFloat;
	public int aimWeightFloat;

	void Awake () {
		// States need their layer-qualified path, while parameters need just their name.
		dyingState = Animator.StringToHash("Base Layer.Dying");
		locomotionState = Animator.StringToHash("Base Layer.Locomotion");
		shoutState = Animator.StringToHash("Shouting.Shout");
		deadBool = Animator.StringToHash("Dead");
		speedFloat = Animator.StringToHash("Speed");
		angularSpeedFloat = Animator.StringToHash("AngularSpeed");
		aimWeightFloat = Animator.StringToHash("AimWeight");
	}
}
