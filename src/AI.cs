/*
 * Drives one fighter with two coroutines that restart themselves and a physics step. AutoPlay
 * picks how close to stand. player2Auto rolls attack patterns when the chests are within 3 units.
 * FixedUpdate walks the fighter forwards while it is at least HoldingDistance away and not in the
 * middle of an attack. Attacks press and release actions on Controls, and the action flag set
 * around each press keeps FixedUpdate from stepping meanwhile. Controls writes the static
 * averageTimePrim and averageTimeSec from press intervals on objects whose name lacks "2", so
 * quick presses there set the AI's burst rhythm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI : MonoBehaviour {

    public Controls Control;
    public Transform Hand;
    public Transform Hand2;
    public Transform Chest;
    public Transform OpponentChest;

    public float HoldingDistance;
    public float HitCycle;
    private bool action;
    /// <summary>
    /// Holds the latest AutoPlay coroutine; each run overwrites it with the next one it starts.
    /// </summary>
    private IEnumerator fightingco;
    private IEnumerator co;
    public static float averageTimePrim=1;
    public static float averageTimeSec=1;
    void Start() {

        // Both chains start a fresh copy of themselves at their end, so starting them once here
        // keeps them running for the object's life.
        fightingco = AutoPlay(1);
        StartCoroutine(fightingco);
        co = player2Auto();
        StartCoroutine(co);
    }
    /// <summary>
    /// First runs after delay seconds, then every 1 to 4 seconds. A mode of 0 (one chance in four)
    /// holds off at 2 units; otherwise the distance is 0, so the AI keeps closing in.
    /// </summary>
    IEnumerator AutoPlay(float delay)
    {
       
        yield return new WaitForSeconds(delay);

        int mode = Random.Range(0, 4);




        if (mode == 0)
        {
            HoldingDistance = 2f;
          
        }
        else
        {
            HoldingDistance = 0f;
          


        }

        // Starting a new coroutine instead of looping ends this one here, so each mode roll
        // happens once per wait.
        fightingco = AutoPlay(Random.Range(1f, 4f));
        StartCoroutine(fightingco);

    }
   
    IEnumerator player2Auto() {


        yield return new WaitForSeconds(0.1f);

        // Beyond 3 units nothing is attacked and the coroutine just waits another 0.1 s.
        if (Vector3.Distance(Chest.position, OpponentChest.position) <= 3) {


            // a runs from 0 to 99: the 34 multiples of 3 take the first branch, the 33 other odd
            // values take the second, and the remaining 33 even values do nothing this round.
            int a = Random.Range(0, 100);

            if (a % 3 == 0) {



                // 0 gives a single secondary press, 1 gives a burst, and 2 does nothing.
                int rRange = Random.Range(0, 3);


                if (rRange == 0) {

                    // While action is true, FixedUpdate skips walking forwards.
                    action = true;
                    Control.SecondaryAction();
                    yield return new WaitForSeconds(Random.Range(0.1f, 0.8f));
                    SecondaryUpEvent();
                    action = false;
                    yield return new WaitForSeconds(Random.Range(0.1f, 0.5f));

                }
                else if (rRange == 1) {
                    // The integer overload excludes the upper bound, so a burst has 4 to 7
                    // presses.
                    int rand = Random.Range(4, 8);
                    for (int i = 0; i < rand; i++) {
                        action = true;
                        Control.PrimaryAction();

                        // With averageTimePrim at 0.3, hold and gap are each 0.15, so the burst
                        // repeats a 0.3 s rhythm. The starting value of 1 falls outside the
                        // window, so timing stays random until a fast interval has been recorded.
                        if (averageTimePrim > 0.1f && averageTimePrim < 0.36f)
                        {
                            yield return new WaitForSeconds(averageTimePrim/2);
                        }
                        else
                        {
                            yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));

                        }

                        PrimaryUpEvent();
                       
                        action = false;
                        if (averageTimePrim > 0.1f && averageTimePrim < 0.36f)
                        {
                            yield return new WaitForSeconds(averageTimePrim/2);
                        }
                        else
                        {
                            yield return new WaitForSeconds(Random.Range(0.2f, 1.0f));

                        }
                    }
                }

            }
            else if (a % 2 == 1) {


                int rRange = Random.Range(0, 3);
                if (rRange == 0) {
                    action = true;
                    Control.SecondaryAction();
                    yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
                    SecondaryUpEvent();
                    action = false;
                    yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));

                }
                else if (rRange == 1) {
                    int rand = Random.Range(4, 8);
                    for (int i = 0; i < rand; i++) {
                        action = true;


                        // This burst repeats the secondary action and follows averageTimeSec, with
                        // the same window as the primary burst.
                        Control.SecondaryAction();
                        if (averageTimeSec > 0.1f && averageTimeSec < 0.36f)
                        {
                            yield return new WaitForSeconds(averageTimeSec/2);
                        }
                        else
                        {
                            yield return new WaitForSeconds(Random.Range(0.15f, 0.3f));

                        }
                        SecondaryUpEvent();
                       
                        action = false;
                        if (averageTimeSec > 0.1f && averageTimeSec < 0.36f)
                        {
                            yield return new WaitForSeconds(averageTimeSec/2);
                        }
                        else
                        {
                            yield return new WaitForSeconds(Random.Range(0.15f, 0.3f));

                        }
                    }
                }
            }


        }

        // Chains the next check, so checks are spaced 0.1 s plus the length of any attack just
        // played.
        co = player2Auto();
        StartCoroutine(co);

    }

    void FixedUpdate() {

        // With HoldingDistance 0 the distance test always passes, so only the action flag stops
        // walking.
        if (Vector3.Distance(Chest.position, OpponentChest.position)>= HoldingDistance && action == false) {

            Control.Forwards();

        }



    }

    /// <summary>
    /// Release helpers called by the coroutine after each timed press.
    /// </summary>
    public void PrimaryUpEvent() {
        Control.PrimaryActionUp();
    }
    public void SecondaryUpEvent() {
        Control.SecondaryUpAction();
    }

}
