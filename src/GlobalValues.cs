/*
 * Holds static state shared across scenes. It has per-match flags that GamePlay.Awake resets,
 * fixed price tables, and properties saved in PlayerPrefs. Most setters call PlayerPrefs.Save at
 * once. The Score setter does not, so its value is written to disk with the next Save or with
 * Unity's own save.
 */
using UnityEngine;

public class GlobalValues : MonoBehaviour {


	public static bool Player1Down = false;
	public static bool Player2Down = false;
	public static bool IsGameStart = false;
	public static bool ISGameOver = false;
	public static string PlayerDownName = string.Empty;


	public static bool Player1SinglePunchComplete  = true;
	public static bool Player1DoublePunchComplete = true;

	public static bool Player2SinglePunchComplete  = true;
	public static bool Player2DoublePunchComplete = true;


	public static bool cameraReached = false;
	public static bool canPlayerAttack = true;

	public static bool viewVideoAd = false;
	public static bool videoAdFailed = false;

    /// <summary>
    /// Each index lines up with an entry in the Players string: 9 prices and 9 entries. arenasPrice
    /// has 4 entries to match Arenas.
    /// </summary>
    public static int[] playersPrice = new int[] { 0, 500, 1000, 1500, 2000, 3000,4000,5500,7000 };
    public static int[] arenasPrice = new int[] { 0, 2000,4000,7000 };
	public static int blueScore =0;
	public static int redScore = 0;

    public static int RemoveAds
    {
        // When no value is stored, the default follows isAdsOn: true gives 0, false gives 1.
        get { return PlayerPrefs.GetInt("RemoveAds", isAdsOn ? 0 : 1); }
        set { PlayerPrefs.SetInt("RemoveAds", value); PlayerPrefs.Save(); }
    }
	
	public static int Rate
	{
		get { return PlayerPrefs.GetInt("Rate", 0); }
		set { PlayerPrefs.SetInt("Rate", value); PlayerPrefs.Save(); }
	}
	
	public static int Share
	{
		get { return PlayerPrefs.GetInt("Share", 0); }
		set { PlayerPrefs.SetInt("Share", value);PlayerPrefs.Save(); }
	}
	
	public static int Like
	{
		get { return PlayerPrefs.GetInt("Like", 0); }
		set { PlayerPrefs.SetInt("Like", value); PlayerPrefs.Save(); }
	}
	
	public static int Score
	{
		get { return PlayerPrefs.GetInt("SingleScore", 0); }
		set
		{
			PlayerPrefs.SetInt("SingleScore", value);
		}
	}

	public static int Coins
	{
		get { return PlayerPrefs.GetInt("Coins", 100); }
		set { PlayerPrefs.SetInt("Coins", value); PlayerPrefs.Save(); }
	}

	public static string Players
	{
		// Comma-separated flags, one per character; by default the first is "0" and the rest are
		// "1". GamePlay.RateUs writes "0" into index 1.
		get { return PlayerPrefs.GetString("Players", "0,1,1,1,1,1,1,1,1"); }
		set { PlayerPrefs.SetString("Players", value); PlayerPrefs.Save(); }
	}
	
	public static string Arenas
	{
		get { return PlayerPrefs.GetString("Arenas", "0,1,1,1"); }
		set { PlayerPrefs.SetString("Arenas", value); PlayerPrefs.Save(); }
	}

    public static bool isAmazon = false;
    public static bool isAdsOn = true; // if pro version make it false
    public static int player1Id = 0;
    /// <summary>
    /// Starts at 7, but GamePlay.Home resets it to 0.
    /// </summary>
    public static int player2Id = 7;
    public static int arenaId = 0;
	

}
