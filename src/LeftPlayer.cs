/*
 * Drives one arm through two motorised hinge joints. Setting punch turns both motors backward with
 * negative target speeds, and setting leave turns them forward, with the shoulder at half the
 * hand's speed. FixedUpdate reads and clears both flags.
 */
using UnityEngine;

public class LeftPlayer : MonoBehaviour {

	public bool Press;

	[SerializeField]
	private HingeJoint shoulderHJ;

	[SerializeField]
	private HingeJoint handHJ;

	private JointMotor shoulderJM;
	private JointMotor handJM;
	[SerializeField]
	private float force;
	private bool canJump;

	public bool punch;
	public bool leave;

	private float timeCheck;

	private bool isWaiting;
	private bool isShifted;

	private bool isSitting;

	SoftJointLimit sl = new SoftJointLimit();


	private float limitLeg= 80;
	private float limitFoot = 30;

	void Start () {
		
		shoulderJM = new JointMotor();
		handJM = new JointMotor ();
		shoulderJM.force = 1000;
		handJM.force = 1000;
		shoulderHJ.useMotor = true;
		handHJ.useMotor = true;
	}

	void FixedUpdate () {
		// A leave restarts the timer; any punch or leave set within the next 0.01 seconds is
		// cleared without acting.
		if (Time.time - timeCheck > 0.01f) {
			if (punch) {
				Sit ();
				punch = false;
			}

			if (leave) {
				timeCheck = Time.time;
				leave = false;
				Jump ();
			}
		} else {
			leave = false;
			punch = false;
		}
	}

	void Sit(){
		if (!isSitting) {
			isSitting = true;
		}
		shoulderJM.targetVelocity = -force/2;
		handJM.targetVelocity = -force;

		// JointMotor is a struct, so the changed copy must be assigned back to the hinge for the
		// new speed to apply.
		shoulderHJ.motor = shoulderJM;
		handHJ.motor = handJM;
	}

	void Jump(){
		if (isSitting) {
			isSitting = false;
		}
		shoulderJM.targetVelocity = force/2;
		handJM.targetVelocity = force;

		shoulderHJ.motor = shoulderJM;
		handHJ.motor = handJM;
	}
}
