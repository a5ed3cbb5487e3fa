/*
 * Feeds a speed and a turn angle into an Animator each call, damping both floats over time via
 * parameter IDs from DoneHashIDs.
 */
using UnityEngine;

public class DoneAnimatorSetup
{
	public float speedDampTime = 0.1f;
	public float angularSpeedDampTime = 0.7f;
	public float angleResponseTime = 0.6f;
	private Animator anim;
	private DoneHashIDs hash;

	public DoneAnimatorSetup(Animator animator, DoneHashIDs hashIDs)
	{
		this.anim = animator;
		this.hash = hashIDs;
	}

	public void Setup(float speed, float angle)
	{
		// Turns the angle into a rate: with the default 0.6, an angle of 30 gives an angular speed
		// of 50.
		float angularSpeed = angle / this.angleResponseTime;
		this.anim.SetFloat(this.hash.speedFloat, speed, this.speedDampTime, Time.deltaTime);
		this.anim.SetFloat(this.hash.angularSpeedFloat, angularSpeed, this.angularSpeedDampTime, Time.deltaTime);
	}
}
