/*
 * Runs a match scene's UI and camera. Awake resets the shared match flags in GlobalValues, shows
 * the in-game UI, hides the pause and game-over panels and starts a camera zoom-in. After 3
 * seconds, ZoomInUp stops the zoom and cameraReached sets its flag. Update handles Escape for
 * pausing and applies any zoom held down by the buttons. Button handlers pause, resume, restart,
 * go home, open the leaderboard, or open rate and like links; the first rate or like also zeroes
 * one entry in a stored list.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {

	public GameObject ui_Objects;
	public GameObject gameOverPanel;
	public GameObject pausePanel;
	public GameObject leaderboardButton;
	public  Text coins;

	
    bool z_out = false;
    bool z_in = false;
    void Awake () {
        // Pause sets timeScale to 0, and Home and Restart load a scene without undoing it, so each
        // new match starts by restoring normal speed here.
        Time.timeScale = 1f;

        GlobalValues.PlayerDownName = string.Empty;
        GlobalValues.ISGameOver = false;
		
        GlobalValues.Player2Down = false;
        GlobalValues.Player1Down = false;
        GlobalValues.IsGameStart = false;
        GlobalValues.Player2DoublePunchComplete = true;
        GlobalValues.Player1DoublePunchComplete = true;
        GlobalValues.Player2SinglePunchComplete = true;
        GlobalValues.Player1SinglePunchComplete = true;
        GlobalValues.canPlayerAttack = true;

        ui_Objects.SetActive(true);
        gameOverPanel.SetActive(false);
        pausePanel.SetActive(false);

        z_in = true;
        z_out = false;
        // Both run after 3 seconds of scaled time, so a pause before then delays them.
        Invoke("ZoomInUp", 3);
        Invoke("cameraReached", 3);
    }
    
    void Start()
    {
        if(MostUsedMethod.Instance.shouldShowLeaderboard()){
            leaderboardButton.SetActive(true);
        }else{
            leaderboardButton.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
		// Escape does nothing while the game-over panel is up.
		if( !gameOverPanel.activeSelf)
			{
				Pause();
			}
		}

        // FOV moves by 15 degrees per second; from 60, holding zoom-in for 2 seconds gives 30,
        // which the clamp below raises to 31.
        if (z_in)
            Camera.main.fieldOfView -= Time.deltaTime *  15f;
        if (z_out)
            Camera.main.fieldOfView += Time.deltaTime * 15f;

        Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView,31,71);
    }

	public void Pause()
	{
		ui_Objects.SetActive(false);

		pausePanel.SetActive(true);
		// Freezes deltaTime, which halts the camera zoom and any pending Invoke until Resume sets
		// it back to 1.
		Time.timeScale = 0 ;
	}

    public void ZoomInDown()
    {
        z_in = true;
    }
    public void ZoomInUp()
    {
        z_in = false;
    }
    public void ZoomOutDown()
    {
        z_out = true;
    }
    public void ZoomOutUp()
    {
        
        z_out = false;
    }
    void cameraReached() {
        GlobalValues.cameraReached = true;
    }


	public void Resume()
	{
		pausePanel.SetActive(false);
		ui_Objects.SetActive(true);

		Time.timeScale = 1;
	}

	public void Home()
	{
		// Resets Punch.maxLimit to 3, as Restart does, and clears the chosen characters, the arena
		// and the camera flag before returning home.
		Punch.maxLimit = 3;
		GlobalValues.player1Id = 0;
		GlobalValues.player2Id = 0;
		GlobalValues.arenaId = 0;
		GlobalValues.cameraReached = false;
        Ads_Script.current.ShowFullScreenAd();

        Application.LoadLevel("HomeScene");
	}

    public void RateUs()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Rate");
        SoundManager.current.Play(0, false);
        if (GlobalValues.Rate == 0)
        {
            // Players holds one comma-separated entry per character; with the default
            // "0,1,1,1,1,1,1,1,1" this makes "0,0,1,1,1,1,1,1,1". The Rate check means this
            // happens only once.
            string[] playerPrice = GlobalValues.Players.Split(',');
            playerPrice[1] = "0";
            GlobalValues.Players = string.Join(",", playerPrice);
            GlobalValues.Rate = 1;
        }
        Application.OpenURL (MostUsedMethod.Instance.getRateUsLink());
    }
	 
	public void Restart()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("RestartGame");
		Punch.maxLimit = 3;
		SoundManager.current.Play(0 , false);
		GlobalValues.cameraReached = false;
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Unlike Restart, this also clears both scores, but it leaves Punch.maxLimit as it is.
	/// </summary>
	public void RestartGame()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("RestartGame");
		GlobalValues.cameraReached = false;
		GlobalValues.blueScore = 0;
		GlobalValues.redScore = 0;

		SoundManager.current.Play(0 , false);
		Application.LoadLevel(Application.loadedLevel);
	}



	public void ShowLeaderboard()
	{
		

		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Leaderboard");
		GameCenter.leaderBoard ();
	}

	public void LikeUs()
	{
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Like");
		SoundManager.current.Play(0 , false);
		if (GlobalValues.Like == 0)
		{
			// Same one-time change as RateUs, but on entry 1 of the Arenas list, gated by Like.
			string[] arenaPrice = GlobalValues.Arenas.Split(',');
			arenaPrice[1] = "0";
			GlobalValues.Arenas = string.Join(",", arenaPrice);
			GlobalValues.Like = 1;
		}
		Application.OpenURL(MostUsedMethod.Instance.getlikeUsLink());
	}
}
