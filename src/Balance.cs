/*
 * Keeps a ragdoll fighter's posture according to its state flags. Start saves each
 * CharacterJoint's four limits in child order. FixedUpdate then handles the first true state in
 * the order dead, flying, hitting, standing. Dead and flying restore the saved limits. Hitting
 * clamps every limit to 5, and standing scales the upright ConstantForces by health. The static
 * isGameOver is shared by every instance, so the first death stops this handling for both fighters
 * and reports through GlobalValues who fell.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Balance : MonoBehaviour {


    public Transform Chest;

    /// <summary>
    /// Paired by index with Forces, which needs at least as many entries, or the standing branch
    /// indexes past its end.
    /// </summary>
    public ConstantForce[] Forced;
    public Rigidbody[] Fixed;
    public HingeJoint[] Jointed;
    public CharacterJoint[] CharJointed;
    public List<Vector3> Forces = new List<Vector3>();
    public List<RigidbodyConstraints> Fixes = new List<RigidbodyConstraints>();
    public List<Quaternion> FixedRots = new List<Quaternion>();


    public SpringJoint[] Springed;
    public GameObject effect;
    public int ControllerIndex;

    public float Sensitivity = 1;

    public bool IsStanding;
    public bool IsThrown;
    public bool IsWalking;
    public bool IsHitting;
    public bool IsFlying;

    public bool isDead = false;

    SoftJointLimit sl = new SoftJointLimit();
    /// <summary>
    /// One list per CharacterJoint in GetComponentsInChildren order, holding high twist, low twist,
    /// swing1 and swing2. FixedUpdate depends on the same order and count.
    /// </summary>
    List<List<SoftJointLimit>> initialLimits = new List<List<SoftJointLimit>>();

    public string OpponentTag;

    private bool CheckDone;

    public float playerHealth;

    /// <summary>
    /// Static, so one fighter's death also stops FixedUpdate handling in the other.
    /// </summary>
    private static bool isGameOver = false;

    void Start() {

        // Each instance clears the shared flag on start, so a reloaded scene begins with no game
        // over.
        isGameOver = false;

        CharacterJoint[] CJ = this.GetComponentsInChildren<CharacterJoint>(true);
        for (int i = 0; i < CJ.Length; i++) {
            List<SoftJointLimit> limits = new List<SoftJointLimit>();

            var joint = CJ[i];

            limits.Add(joint.highTwistLimit);
            limits.Add(joint.lowTwistLimit);
            limits.Add(joint.swing1Limit);
            limits.Add(joint.swing2Limit);
            initialLimits.Add(limits);

        }
    }

    /// <summary>
    /// The result stays between 0 and 130: 100 - 15 keeps 85. A negative h raises health.
    /// </summary>
    public void ReduceHealth(float h) {

        playerHealth -= h;
        if (playerHealth < 0) {
            playerHealth = 0;
        }

        if (playerHealth > 130) {
            playerHealth = 130;
        }

    }
    void FixedUpdate() {

        // The same 5-unit limit is applied to all four limits of every joint while hitting.
        sl.limit = 5;


        if (!isGameOver)
        {
            if (isDead)
            {

                // Any object name other than "Player1" is reported as "p2".
                if (this.gameObject.name == "Player1")
                {
                    GlobalValues.PlayerDownName = "p1";
                }
                else
                {
                    GlobalValues.PlayerDownName = "p2";
                }
                Debug.Log("GameOver");
                isGameOver = true;
                GlobalValues.ISGameOver = isGameOver;
                Debug.Log("Dead " + this.gameObject.name);
                // Zeroing the constant forces removes the upright support, so the dead body drops.
                for (int i = 0; i < Forced.Length; i++)
                {
                    Forced[i].force = Vector3.zero;
                }
                //Unlocking all the body parts
                CharacterJoint[] CJ = this.GetComponentsInChildren<CharacterJoint>(true);
                for (int i = 0; i < CJ.Length; i++)
                {
                    // Relies on the child joint set matching the one saved in Start; an extra
                    // joint would index past initialLimits.
                    List<SoftJointLimit> limits = initialLimits[i];

                    var joint = CJ[i];

                    joint.highTwistLimit = limits[0];
                    joint.lowTwistLimit = limits[1];
                    joint.swing1Limit = limits[2];
                    joint.swing2Limit = limits[3];

                }






            }
            else if (IsFlying)
            {
                //Unlocking all the body parts
                CharacterJoint[] CJ = this.GetComponentsInChildren<CharacterJoint>(true);
                for (int i = 0; i < CJ.Length; i++)
                {
                    List<SoftJointLimit> limits = initialLimits[i];

                    var joint = CJ[i];

                    joint.highTwistLimit = limits[0];
                    joint.lowTwistLimit = limits[1];
                    joint.swing1Limit = limits[2];
                    joint.swing2Limit = limits[3];

                }
            }
            else if (IsHitting)
            {
                // Reapplied every physics step while hitting; the saved limits come back only once
                // a later step takes the dead, flying or standing branch.
                foreach (CharacterJoint CJ in this.GetComponentsInChildren<CharacterJoint>(true))
                {
                    CJ.highTwistLimit = sl;
                    CJ.lowTwistLimit = sl;
                    CJ.swing1Limit = sl;
                    CJ.swing2Limit = sl;
                }
            }
            else if (IsStanding)
            {

                for (int i = 0; i < Forced.Length; i++)
                {
                    // For a Forces entry of (0, 200, 0), health 50 gives (0, 100, 0), and the
                    // health cap of 130 gives (0, 260, 0).
                    Forced[i].force = Forces[i] * playerHealth / 100;
                }
                //Unlocking all the body parts
                CharacterJoint[] CJ = this.GetComponentsInChildren<CharacterJoint>(true);
                for (int i = 0; i < CJ.Length; i++)
                {
                    List<SoftJointLimit> limits = initialLimits[i];
                 
                    var joint = CJ[i];

                    joint.highTwistLimit = limits[0];
                    joint.lowTwistLimit = limits[1];
                    joint.swing1Limit = limits[2];
                    joint.swing2Limit = limits[3];

                }

            }
        }
    }
}
