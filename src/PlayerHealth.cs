/*
 * Holds a fighter's health data, and ClearDeathsCount sets the opponent's saved deaths to zero
 * under "Player" + OpponentID + "Deaths".
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PlayerHealth : MonoBehaviour {

    public Balance Legs;
    public Balance OpponentLegs;
    public int OpponentID;

    public float FillerStartingWidth;

    public int Deaths;

    public float Health = 100;

    public bool Won;

    void ClearDeathsCount() {

        PlayerPrefs.SetInt("Player" +
        OpponentID.ToString("0") + "Deaths", 0);

    }

}
