/*
 * Turns keys, a held forward pointer and AI calls into one fighter's steps and attacks. Steps go
 * to moveTowards only while the Balance reports standing and alive, and forward steps also need it
 * not to be flying. Attacks push the chest toward the opponent, set punch flags on the arm
 * components, request a forward step and set the hitting state. Releases set the leave flags and
 * clear that state. Start hooks both legs' ground events, so IsFlying is true only while both feet
 * report flying.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// This script controls all the playercontrols.
/// </summary>

[System.Serializable]
public class Controls : MonoBehaviour {



    public Rigidbody Chest;
    public Rigidbody LegsRoot;
    public Balance LegsBalance;

    public Rigidbody Primary;
    public Rigidbody Primary2;
    public Rigidbody OpponentChest;

    public float Strength;
    public float ChestStartingForce;
    /// <summary>
    /// Grows by 0.04 per primary press and returns to 0 on primary release.
    /// </summary>
    public float ActionLimiter;

    public KeyCode ForwardsKey;
    public KeyCode BackwardsKey;
    public KeyCode PrimaryActionKey;
    public KeyCode SecondaryActionKey;



    public LeftPlayer left;
    public RightPlayer right;
    public GroundCheck leftLegGround;
    public GroundCheck rightLegGround;

    public GameObject sumo;

    public moveTowards move;

    public bool isSingle;

    public bool is2nd;

    private void Start() {

      

        if (Application.loadedLevelName.Equals("SingleMode"))
        {
            isSingle = true;
        }
        else
        {
            isSingle = false;
        }

        // Any "2" anywhere in the object name marks it as second, and its presses are then left
        // out of AI timing.
        if (this.gameObject.name.Contains("2"))
        {
            is2nd = true;
        }
        else
        {
            is2nd = false;
        }

        // Both GroundCheck references must be assigned before Start, or subscribing throws.
        leftLegGround.groundEvent += GroundBeingChanged;
        rightLegGround.groundEvent += GroundBeingChanged;

        // Reads the z of the chest's ConstantForce, so Chest needs that component.
        ChestStartingForce = Chest.GetComponent<ConstantForce>().force.z;

    }

    public void GroundBeingChanged() {
        if (leftLegGround.isFlying && rightLegGround.isFlying) {
            LegsBalance.IsFlying = true;


        } else {
            LegsBalance.IsFlying = false;

        }
        
    }

    public void ActivateSumo() {

        Invoke("ActivateSumoNow", 0.1f);

    }

    private void ActivateSumoNow() {

        sumo.SetActive(true);

    }

    void FixedUpdate() {
    }

    bool isForward;
    /// <summary>
    /// While the pointer stays over the forward control, Update calls Forwards every frame.
    /// </summary>
    public void OnPointerEnterForward() {
        
        isForward = true;
    }

    public void OnPointerExitForward() {
     
     
        isForward = false;
    }

    float ptime;
    float stime;
    void Update() {

        if (Input.GetKeyDown(PrimaryActionKey))
            PrimaryAction();

        if (Input.GetKeyUp(PrimaryActionKey))
            PrimaryActionUp();

        if (Input.GetKeyDown(SecondaryActionKey))
            SecondaryAction();

        if (Input.GetKeyUp(SecondaryActionKey))
            SecondaryUpAction();

        // GetKey is true every frame the key is held, so a held key requests a step each frame.
        if (Input.GetKey(ForwardsKey))
            Forwards();

        if (Input.GetKey(BackwardsKey))
            Backwards();

        if (isForward)
        {
            Forwards();
        }

    }

    public void Backwards() {

        if (LegsBalance.IsStanding && !LegsBalance.isDead) {

            move.PunchedBackWard();

        }
    }

    public void Forwards() {

        if (LegsBalance.IsStanding && !LegsBalance.isDead && !LegsBalance.IsFlying) {


            move.PunchedForward();

        }

    }

    public void PrimaryActionUp() {


        left.leave = true;
        right.leave = true;
        ActionLimiter = 0;
        LegsBalance.IsHitting = false;
    }

    public void PrimaryAction() {
        if (!is2nd)
        {
            // Presses at 2.0 s and 2.3 s store 0.3, which AI halves into 0.15 s holds and gaps.
            // The first press measures from time 0.
            AI.averageTimePrim = Time.time - ptime;
            ptime = Time.time;
        }
        if (!LegsBalance.isDead) {

            // The direction runs from the Primary body to the opponent's chest but is applied to
            // this chest: 1000 here against 500 for the secondary action.
            Chest.AddForce((OpponentChest.transform.position - Primary.transform.position).normalized * 1000f);
            right.punch = true;
            LegsBalance.IsHitting = true;
            move.PunchedForward();
            ActionLimiter += 0.04f;
        }



    }

    public void SecondaryUpAction() {

        left.leave = true;
        right.leave = true;
        LegsBalance.IsHitting = false;
    }

    public void SecondaryAction() {
        if (!is2nd)
        {
            AI.averageTimeSec = Time.time - stime;
            stime = Time.time;
        }
        if (!LegsBalance.isDead) {

            Chest.AddForce((OpponentChest.transform.position - Primary.transform.position).normalized * 500);

            SoundManager.current.Play(1,false);

            // The secondary action sets punch on both arms, while the primary sets it only on the
            // right.
            left.punch = true;
            right.punch = true;
            move.PunchedForward();
            LegsBalance.IsHitting = true;


        }


    }





}
