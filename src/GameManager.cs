/*
 * Win turns off both fighters' control and health components, hides the pause object and mobile
 * GUI, and shows the win text. It sets Set so that later calls change nothing. On a final win it
 * swaps the continue object for the final one. Counter advances only while Get is set, Set is not,
 * Counter is under 0.5 and Gets is under 2.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameManager : MonoBehaviour {

    public GameObject WinText;
    public GameObject Final;
    public GameObject Continue;

    public string[] Players;

    public string[] PlayersEng;
    public Controls Control1;
    public Controls Control2;

    public PlayerHealth Health1;
    public PlayerHealth Health2;

    public GameObject AndroidGUI;
    public GameObject Pause;

    public bool Get;
    public bool Set;
    public float Counter;
    public int Gets;

    private void FixedUpdate() {

        if (Get == true && Set == false && Counter < 0.5f && Gets < 2) {
            Counter += Time.fixedDeltaTime;
        }

    }


    void Win(int Player,bool IsFinal) {

        if (Set == false) {
            
                WinText.SetActive(true);
            
            Control1.enabled = false;
            Control2.enabled = false;
            Health1.enabled = false;
            Health2.enabled = false;
            Pause.SetActive(false);

            // An unassigned AndroidGUI tests false and is skipped.
            if(AndroidGUI)
                AndroidGUI.SetActive(false);

            Set = true;

            if (IsFinal) {
                Continue.SetActive(false);
                Final.SetActive(true);
            }

        }

    }


}
