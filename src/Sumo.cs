/*
 * Handles animation events for one of two sumo wrestlers, telling them apart by whether the
 * GameObject is named "Sumo1". Each punch handler clears that player's animator bool and raises a
 * matching completion flag in GlobalValues. canHit limits hits to one per 0.3 seconds per
 * instance.
 */
using UnityEngine;

public class Sumo : MonoBehaviour
{
    public Animator player1;
    public Animator player2;
    private float lastPulse = 0;

    public void down1()
    {
        // If either animator has "Down" set, the flag raised is the one for this object's player,
        // not necessarily the player that is down.
        if (player1.GetBool("Down") || player2.GetBool("Down"))
        {
           if (gameObject.name == "Sumo1")
            {                
                GlobalValues.Player1Down = true;  
            }
            else
            {              
                GlobalValues.Player2Down = true;   
            }
        }
    }

    //=========================== SINGLE ANIMATION
    public void SinglePunchComplete()
    {
        if (gameObject.name == "Sumo1")
        {
            player1.SetBool("SPunch", false);
            GlobalValues.Player1SinglePunchComplete = true;
        }
        else
        {
            player2.SetBool("SPunch",false);
            GlobalValues.Player2SinglePunchComplete = true;
        }

    }


    public void allowattack()
    {
        GlobalValues.canPlayerAttack = true;
    }

    //=========================== DOUBLE ANIMATION
    public void DoublePunchComplete()
    {
        if (gameObject.name == "Sumo1")
        {
            player1.SetBool("DPunch", false);
            GlobalValues.Player1DoublePunchComplete = true;
        }
        else
        {
            player2.SetBool("DPunch",false);
            GlobalValues.Player2DoublePunchComplete = true;
        }

    }

    public bool canHit() {
        // With lastPulse at 1.0, a call at 1.2 returns false and leaves lastPulse unchanged, while
        // a call at 1.35 returns true and sets it to 1.35.
        if (Time.time - lastPulse > 0.3f) {
            lastPulse = Time.time;
            return true;
        }
        return false;
    }
}
