/*
 * Moves a ragdoll's feet in alternating steps. Each step request flips which foot leads and
 * records that foot's local position. Physics steps then push the legs until that foot has moved
 * far enough along local z. Forward requests set a flag read on the next physics step, while
 * backward requests start at once. The measured foot is pushed back at half strength while the
 * other foot is lifted and driven in the step direction.
 */
using UnityEngine;

public class moveTowards : MonoBehaviour {

    private bool leftShift = true;

    public GameObject sphere;


    Vector3 stepStartPos = Vector3.zero;
    public float angle;

    public Rigidbody rbLeft;
    public Rigidbody rbRight;

    public float value;

    private bool stepStarted = false;
    private bool moveForward = false;
    private bool moveBackward = false;

    public Balance BodyBalance;

    /// <summary>
    /// Static, so it records the largest value seen across every instance.
    /// </summary>
    public static float maxVal=0;
    public void PunchedBackWard()
    {
        // Unlike PunchedForward, a backward request flips the foot at once, even in the middle of
        // a physics step.
        leftShift = !leftShift;

        if (leftShift)
        {
            stepStartPos = rbLeft.transform.localPosition;
        }
        else
        {
            stepStartPos = rbRight.transform.localPosition;
        }
        moveBackward = true;
    }
    public void PunchedForward()
    {
        stepStarted = true;
    }
    void FixedUpdate()
    {

        if(maxVal<value)
        {
            maxVal=value;
        }
        // Several forward requests within one physics step lead to a single foot switch.
        if (stepStarted)
        {
            stepStarted = false;
            leftShift = !leftShift;

            if (leftShift)
            {
                stepStartPos = rbLeft.transform.localPosition;
            }
            else
            {
                stepStartPos = rbRight.transform.localPosition;
            }
            moveForward = true;
        }

        if (moveForward)
        {
            TakeStepForward();
        }

        if (moveBackward)
        {
            TakeStepBackward();
        }

    }

    void FollowTargetWithRotation(Transform subject, Transform target, Vector3 direction, float distanceToStop, float speed)
    {
        // With stopping distance 0.5 and a start z of 1.0, forces continue until the foot's z
        // leaves the range 0.5 to 1.5. While flying no force is applied, but the check still runs.
        if (Mathf.Abs(subject.transform.localPosition.z - stepStartPos.z) < distanceToStop)
        {
            if (leftShift)
            {
                if (!BodyBalance.IsFlying)
                {
                    // Acceleration mode ignores mass: a value of 100 gives a lift of 500 and a
                    // forward push of 100 on the other foot, and a push back of 50 on this one.
                    rbRight.AddRelativeForce(Vector3.up * (speed * 2 + 300), ForceMode.Acceleration);
                    rbLeft.AddRelativeForce(-direction * speed * 0.5f, ForceMode.Acceleration);
                    rbRight.AddRelativeForce(direction * speed * 1f, ForceMode.Acceleration);
                }
            }
            else
            {
                if (!BodyBalance.IsFlying)
                {
                    rbLeft.AddRelativeForce(Vector3.up * (speed * 2 + 300), ForceMode.Acceleration);
                    rbRight.AddRelativeForce(-direction * speed * 0.5f, ForceMode.Acceleration);
                    rbLeft.AddRelativeForce(direction * speed * 1f, ForceMode.Acceleration);
                }
            }
        }
        else
        {
            // Clearing both flags means reaching the distance ends any step in progress, forward
            // or backward.
            moveForward = false;
            moveBackward = false;
        }
    }
    void TakeStepForward()
    {
        if (leftShift)
        {
            FollowTargetWithRotation(rbLeft.transform, sphere.transform, Vector3.forward, 0.5f, value);
        }
        else
        {
            FollowTargetWithRotation(rbRight.transform, sphere.transform, Vector3.forward, 0.5f, value);
        }
    }
    void TakeStepBackward()
    {
        if (leftShift)
        {
            // Backward steps run until 2 units and push at 1.5 times value.
            FollowTargetWithRotation(rbLeft.transform, sphere.transform, Vector3.forward * -1, 2f, value*1.5f);
        }
        else
        {
            FollowTargetWithRotation(rbRight.transform, sphere.transform, Vector3.forward * -1, 2f, value*1.5f);
        }
    }

}
