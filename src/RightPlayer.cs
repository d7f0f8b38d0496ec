/*
 * Drives one fighter's arm with two hinge-joint motors. Other code sets the public punch and leave
 * flags, and FixedUpdate turns them into Sit or Jump. Sit drives the shoulder negative and the
 * hand positive, and Jump reverses both; each stops the shoulder at its angle limit. Flags raised
 * within 0.01 seconds after a leave are discarded.
 */
using UnityEngine;

public class RightPlayer : MonoBehaviour
{
    public bool Press;
    [SerializeField]
    private HingeJoint shoulderHJ;
    [SerializeField]
    private HingeJoint handHJ;
    JointMotor shoulderJM;
    JointMotor handJM;
    [SerializeField]
    float force;
    bool canJump;
    public bool isPlayer1;

    public bool punch, leave;

    float timeCheck;

    bool isWaiting;

    private bool isSitting = false;
    SoftJointLimit sl = new SoftJointLimit();

    float limitLeg = 80;
    float limitFoot = 30;
    void Start()
    {
        sl.limit = 0;
        // The side comes from the object name: any name containing 1 counts as player 1.
        if (gameObject.name.Contains("1"))
        {
            isPlayer1 = true;
        }
        else
        {
            isPlayer1 = false;
        }
        shoulderJM = new JointMotor();
        handJM = new JointMotor();
        // JointMotor is a struct, so Sit and Jump edit these copies and must assign them back to
        // the joints for the change to take effect.
        shoulderJM.force = 10000;
        handJM.force = 10000;
        shoulderHJ.useMotor = true;
        handHJ.useMotor = true;
    }

    void FixedUpdate()
    {
        if ((Time.time - timeCheck) > 0.01f)
        {
            if (punch)
            {
                punch = false;
                Sit();
            }
            if (leave)
            {
                timeCheck = Time.time;
                leave = false;
                Jump();
            }
        }
        else
        {
            leave = false;
            punch = false;
        }
    }

    void Sit()
    {
        if (isSitting == false)
        {
            isSitting = true;
        }
        shoulderJM.targetVelocity = -force / 2;
        handJM.targetVelocity = force;
        // The shoulder stops once it passes -80 degrees (limitLeg), while the hand keeps turning.
        if (shoulderHJ.angle < -limitLeg)
        {
            shoulderJM.targetVelocity = 0;
        }
        shoulderHJ.motor = shoulderJM;
        handHJ.motor = handJM;
    }

    void Jump()
    {
        if (isSitting == true)
        {
            isSitting = false;
        }
        shoulderJM.targetVelocity = force / 2;
        handJM.targetVelocity = -force;
        if (shoulderHJ.angle > 0)
        {
            shoulderJM.targetVelocity = 0;
        }
        shoulderHJ.motor = shoulderJM;
        handHJ.motor = handJM;
    }
}
