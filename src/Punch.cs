/*
 * Runs a sumo round and the match around it, sharing state with other scripts through the static
 * GlobalValues. Awake picks single or two-player mode from the scene name, applies the player
 * textures and shows only the start buttons; in single mode the CPU presses its start button after
 * a second. Once both players are flagged down, Update hands control to the Controls objects and
 * shows the fight buttons. When a round ends, Update scores it. It then either reloads the scene
 * for the next round or ends the match with a win message, a coin reward or a rewarded-video offer
 * that raises the winning score from 3 to 5.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

/**
* @script Punch
* This script is used to controll all the sumo punch functionality.
* */
public class Punch : MonoBehaviour
{
    /// <summary>
    /// Awake puts tlist[1] on both player 1 materials and tlist[2] on both player 2 materials, so
    /// every renderer using these materials shows the change.
    /// </summary>
    public Material player1m1, player1m2, player2m1, player2m2;

    public float forceMagnitude = 1;
    public Animator Player1, Player2;
    public GameObject p1b1, p1b2, p1b3, p1b4, p2b1, p2b2, p2b3, p2b4, GameOverPanel,p1Root,p2Root;
    public Text redScore, blueScore, scored, redScore1, blueScore1,coins;
    public GameObject scorePanel;
    public Text winStatus;
    MeshRenderer[] msh;
    /// <summary>
    /// Step counter for the material flash. It is shared by both flash methods and reset to 0 by
    /// Update when a round ends.
    /// </summary>
    int t;
    public Texture[] tlist;

    Texture p1, p2;
    public float distlimit;
    public bool isSingle;
    /// <summary>
    /// Score needed to win the match. Being static, the raise to 5 made by videoAdWatched outlives
    /// the scene reload that follows it.
    /// </summary>
    public static int maxLimit = 3;
    public Controls FightingSumo1,FightingSumo2;

    public string[] allGrats = new string[] { "Awesome!", "Very Nice!", "Great!", "Excellent!", "Outstanding!", "Brilliant!", "Fantastic!", "Amazing!", "Wonderful!", "Perfect!", "Super!", "Smashing!", "Beautiful!", "Classic!", "Marvelous!", "Sensational!", "Stellar!", "Terrific!", "Premium!", "Crazy!", "Supreme!", "Royal!", "Gorgeous!", "Exquisite!", "Glorious!", "Impressive!", "Splendid!", "Epic!" };
    
    public Text congratsMessage;

    /// <summary>
    /// Holds the most recently started instance of player2Auto.
    /// </summary>
    IEnumerator co;
    /**
   * @function Awake
   * Called before start function
   * */
    void Awake()
    {
        if (Application.loadedLevelName.Equals("SingleMode"))
        {
            isSingle = true;
        }
        else
        {
            isSingle = false;
        }
        // Requires tlist to hold at least three textures; index 0 is not used here.
        p1 = tlist[1];
        p2 = tlist[2];
        player1m1.SetTexture("_MainTex", p1);
        player1m2.SetTexture("_MainTex", p1);
        player2m1.SetTexture("_MainTex", p2);
        player2m2.SetTexture("_MainTex", p2);
        t = 0;
        // Before the start only the b4 buttons are visible. In single mode player 2's buttons are
        // left as the scene has them.
        if (!isSingle)
        {
        p1b1.SetActive(false);
        p1b2.SetActive(false);
        p1b3.SetActive(false);
        p2b1.SetActive(false);
        p2b2.SetActive(false);
        p2b3.SetActive(false);
        p1b4.SetActive(true);
        p2b4.SetActive(true);
        }
        else
        {
            p1b1.SetActive(false);
            p1b2.SetActive(false);
            p1b3.SetActive(false);
            p1b4.SetActive(true);
            // Presses the CPU's down button after one second, so the round can begin once player 1
            // also presses down.
            Invoke("Player2Down",1f);
        }
        if (coins != null)
        {
            coins.text = GlobalValues.Coins + string.Empty;
        }
    }



    public bool watchVideoEnable = true;

    /// <summary>
    /// CPU decision loop. With choice in 0..99, 47 values (multiples of 3 or 5) move forward or double
    /// punch, 27 other even values try a punch and 26 do nothing.
    /// </summary>
    IEnumerator player2Auto()
    {
        yield return new WaitForSeconds(0.1f);

        // Acts only during a started, unfinished round with nobody down; otherwise it just waits
        // and reschedules itself.
        if (Application.loadedLevelName=="SingleMode" && GlobalValues.IsGameStart && !GlobalValues.ISGameOver && GlobalValues.PlayerDownName == string.Empty)
        {
            int choice = UnityEngine.Random.Range(0, 100);

            yield return new WaitForSeconds(0.2f);
            // For example, choice 15 moves forward when the fighters are farther apart than
            // distlimit and double punches otherwise. Choice 8 goes to the punch roll, and 7 does
            // nothing.
            if (choice % 3 == 0 || choice % 5 == 0)
            {
                if (Vector3.Distance(Player1.transform.position, Player2.transform.position) > distlimit)
                {
                    Player2MoveForward();
                }
                else
                {
                    Player2DoublePunch();
                }
            }
            else if (choice % 2 == 0)
            {
                int punchChoice = UnityEngine.Random.Range(0, 100);
                // With punchChoice in 0..99, 50 even values single punch, 24 odd multiples of 3 or 5
                // double punch and 26 do nothing.
                if (punchChoice % 2 == 0)
                {
                    Player2SinglePunch();
                    yield return new WaitForSeconds(0.1f);
                }
                else if (punchChoice % 3 == 0 || punchChoice % 5 == 0)
                {
                    Player2DoublePunch();
                    yield return new WaitForSeconds(0.3f);
                }
            }
        }
        // Each pass starts a fresh copy of this coroutine instead of looping, so the CPU decides
        // again every 0.1 to about 0.6 scaled seconds.
        co = player2Auto();
        StartCoroutine(co);

    }

    // Update is called once per frame
    void Update()
    {
        if (!GlobalValues.IsGameStart)
        {
            // Both start flags are set outside this class. The start happens only once, because
            // the same block sets IsGameStart and clears the flags.
            if (GlobalValues.Player1Down && GlobalValues.Player2Down)
            {
                FightingSumo1.ActivateSumo();
                FightingSumo2.ActivateSumo();
                Player1.gameObject.SetActive(false);
                Player2.gameObject.SetActive(false);
                GlobalValues.IsGameStart = true;
                GlobalValues.Player1Down = GlobalValues.Player2Down = false;

                if (!isSingle)
                {
                    p1b1.SetActive(true);
                    p1b2.SetActive(true);
                    p1b3.SetActive(true);
                    p2b1.SetActive(true);
                    p2b2.SetActive(true);
                    p2b3.SetActive(true);
                    p1b4.SetActive(false);
                    p2b4.SetActive(false);
                }
                else
                {
                    p1b1.SetActive(true);
                    p1b2.SetActive(true);
                    p1b3.SetActive(true);
                    p1b4.SetActive(false);
                }
            }
        }

        // Clearing ISGameOver first makes this branch run only once per round end.
        if (GlobalValues.ISGameOver)
        {
            GlobalValues.ISGameOver = false;

            // Invoke delays run in scaled time, so at 0.2 a 1-second Invoke below waits about 5
            // real seconds.
            Time.timeScale = 0.2f;

            t = 0;
            // The player who went down loses the point. p1 down scores for red (player 2 or the
            // CPU); p2 down scores for blue (player 1).
            if (GlobalValues.PlayerDownName == "p1")
            {
                GlobalValues.redScore++;
                if(Application.loadedLevelName=="SingleMode")
                {
                    scored.text = "CPU Scored!";
                }
                else
                {
                    scored.text = "Player2 Scored!";
                }
                
                GameOverPanel.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = "Player2 Scored!";
            }
            else if (GlobalValues.PlayerDownName == "p2")
            {
                GlobalValues.blueScore++;
                if (Application.loadedLevelName == "SingleMode")
                {
                    scored.text = "You Scored!";
                }
                else
                {
                    scored.text = "Player1 Scored!";
                }
                GameOverPanel.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<Text>().text = "Player1 Scored!";
            }
            // With maxLimit 3, a 3-1 result ends the match. At 2-1 the else branch shows the score
            // and reloads the scene for the next round.
            if (GlobalValues.redScore >= maxLimit || GlobalValues.blueScore >= maxLimit)
            {
                redScore1.text = GlobalValues.redScore + string.Empty;
                blueScore1.text = GlobalValues.blueScore + string.Empty;
                // Red ahead means player 2 or the CPU won; any other result counts as a player 1
                // win. Only a single-player win adds to GlobalValues.Score.
                if (GlobalValues.redScore > GlobalValues.blueScore)
                {
                    if(isSingle)
                    {
                        winStatus.text = "You Lose!";
                    }
                    else
                    {
                        winStatus.text = "Player2 Won!";
                    }
                }
                else
                {
                    if (isSingle)
                    {
                        congratsMessage.text = allGrats[UnityEngine.Random.Range(0, allGrats.Length)].ToUpper();
                        congratsMessage.gameObject.SetActive(true);
                        winStatus.text = "You Won!";
                        GlobalValues.Score++;
                    }
                    else
                    {
                        winStatus.text = "Player1 Won!";
                    }
                }
                // Hides the fight buttons by deactivating their common parent.
                p1b1.transform.parent.gameObject.SetActive(false);
                // The video offer appears only in single mode, after a CPU win, while maxLimit is
                // still 3. Scores are not reset on this path, so after a watched video the
                // reloaded scene continues the same match toward 5.
                if (Ads_Script.current.canShowRewardedVideoAd()  && isSingle && GlobalValues.redScore>GlobalValues.blueScore && maxLimit==3)
                {
                    Invoke("EnableVideoPanel", 0.5f);
                }
                else
                {
                    Invoke("ShowGameOverPanel", 1f);
                    GlobalValues.redScore = 0;
                    GlobalValues.blueScore = 0;
                }
            }
            else
            {
                redScore.text = GlobalValues.redScore + string.Empty;
                blueScore.text = GlobalValues.blueScore + string.Empty;
                scorePanel.SetActive(true);
                Invoke("SelfRestartGame", 1f);
            }
        }

    }

    /// <summary>
    /// Shows a full-screen ad on every second call, counting in PlayerPrefs from a default of 1. A
    /// first call stores 2; the next shows the ad and stores 1.
    /// </summary>
    public void TryShowFullScreenNow()
    {
        int count = PlayerPrefs.GetInt("showad", 1);
        if (count >= 2)
        {
            PlayerPrefs.SetInt("showad", 1);
            Ads_Script.current.ShowFullScreenAd();
        }
        else
        {
            PlayerPrefs.SetInt("showad", count + 1);
        }
    }

    public void ShowScorePanel()
    {
        congratsMessage.gameObject.SetActive(false);
        scorePanel.SetActive(true);
        Invoke("SelfRestartGame", 1f);
    }

    /// <summary>
    /// Reloads the active scene to start the next round. cameraReached is cleared first, and a
    /// full-screen ad may show.
    /// </summary>
    public void SelfRestartGame()
    {
        GlobalValues.cameraReached = false;
        TryShowFullScreenNow();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


    /// <summary>
    /// Flashes player 1's renderers through four 0.3-second steps. At t 0 and 2 it applies
    /// player1m2, at t 1 and 3 player1m1, and at t 4 the counter resets, leaving player1m1. It
    /// relies on msh holding the renderers. It shares t with changematerialplayer2, so the two must
    /// not run at the same time.
    /// </summary>
    void changematerialplayer1()
    {
        if (t < 4)
        {
            if (t % 2 == 0)
            {
                for (int i = 0; i < msh.Length; i++)
                {
                    msh[i].material = player1m2;
                }
                t++;

                Invoke("changematerialplayer1", 0.3f);
            }
            else
            {
                for (int i = 0; i < msh.Length; i++)
                {
                    msh[i].material = player1m1;
                }
                t++;

                Invoke("changematerialplayer1", 0.3f);

            }
        }
        else
        {
            t = 0;
            return;
        }
    }

    /// <summary>
    /// Same four-step flash for player 2, ending on player2m1.
    /// </summary>
    void changematerialplayer2()
    {
        if (t < 4)
        {
            if (t % 2 == 0)
            {
                for (int i = 0; i < msh.Length; i++)
                {
                    msh[i].material = player2m2;
                }
                t++;

                Invoke("changematerialplayer2", 0.3f);
            }
            else
            {
                for (int i = 0; i < msh.Length; i++)
                {
                    msh[i].material = player2m1;
                }
                t++;

                Invoke("changematerialplayer2", 0.3f);

            }
        }
        else
        {
            t = 0;
            return;
        }
    }

    void ShowGameOverPanel()
    {
        congratsMessage.gameObject.SetActive(false);
        GameOverPanel.SetActive(true);

        // The 50-coin reward depends on winStatus holding exactly the text that Update sets for a
        // single-player win.
        if (Application.loadedLevelName == "SingleMode" && (winStatus.text == "You Won!"))
        {
            GlobalValues.Coins = GlobalValues.Coins + 50;
            coins.text = GlobalValues.Coins + string.Empty;

            Toast.current.Show("You have been rewarded with 50 coins.", 1.5f);
        }
    }

    public void Player1SinglePunch()
    {
    }

    public void Player2SinglePunch()
    {
    }

    public void Player1DoublePunch()
    {
    }

    public void Player2DoublePunch()
    {
    }



    public void complete2() {
        isComplete2 = true;
    }

    bool isComplete2 = true;
    bool isComplete1 = true;
    public void Player1MoveForward()
    {
    }

    public void complete1() {
        isComplete1 = true;
    }
    public void Player2MoveForward()
    {
    }

    void FollowTargetWithRotation(Rigidbody rigidbody, Transform target, float distanceToStop, float speed)
    {
        rigidbody.AddForce(rigidbody.transform.forward * speed, ForceMode.Acceleration);
    }
    /// <summary>
    /// Before the start, sets Down on player 1's animator; once IsGameStart is set it does nothing.
    /// </summary>
    public void Player1Down()
    {
        Debug.Log("Button Pressed");    
        if (!GlobalValues.IsGameStart)
        {
            Player1.SetBool("Down", true);
        }
    }
    /// <summary>
    /// Lifts the animator only while GlobalValues.Player1Down is unset, so once that flag is set
    /// the player stays down.
    /// </summary>
    public void Player1Up()
    {
        if (!GlobalValues.IsGameStart)
        {
            if (!GlobalValues.Player1Down)
            {
                Player1.SetBool("Down", false);
            }
        }
    }

    public void Player2Down()
    {
        if (!GlobalValues.IsGameStart)
        {
            Player2.SetBool("Down", true);
        }
    }
    public void Player2Up()
    {
        if (!GlobalValues.IsGameStart)
        {
            if (!GlobalValues.Player2Down)
            {
                Player2.SetBool("Down", false);
            }
        }
    }

    /// <summary>
    /// Handler for GoogleMobileAdsDemoScript.VideoDone. A watched video raises maxLimit to 5 and
    /// reloads the scene with the scores kept; otherwise it hands over to cancelAd. In both cases
    /// it unsubscribes itself and re-enables watching, so each attempt handles the event once.
    /// </summary>
    public void videoAdWatched(bool watched)
    {

        if (watched)
        {
            GameAnalytics.NewDesignEvent("Rewarded");
            maxLimit = 5;
            Invoke("SelfRestartGame", 0.3f);
            Debug.Log("Watch Video Panel");
        }
        else
        {
            cancelAd();
        }
        watchVideoEnable = true;
        GoogleMobileAdsDemoScript.VideoDone -= videoAdWatched;
    }

    public GameObject watchVidePanel;

    /// <summary>
    /// Restores normal time, since the round end left it at 0.2. watchVideoEnable blocks repeated
    /// taps until the attempt finishes.
    /// </summary>
    public void WatchVideo()
    {
        GameAnalytics.NewDesignEvent("ChanceTaken");
        Time.timeScale = 1;
        DisableVideoPanel();
        if (watchVideoEnable)
        {
            watchVideoEnable = false;
            Debug.Log("Watch Video Now");
            watch();
        }
    }

    public void watch()
    {
        // Subscribes before showing so the result is not missed. If the ad cannot be shown, the
        // subscription is removed, the flag is restored and the game goes to the game-over path.
        if (Ads_Script.current.canShowRewardedVideoAd())
        {
            GoogleMobileAdsDemoScript.VideoDone += videoAdWatched;
            bool adShown = Ads_Script.current.ShowRewardedVideoAd();
            if (!adShown)
            {
                watchVideoEnable = true;
                GoogleMobileAdsDemoScript.VideoDone -= videoAdWatched;
                Debug.Log("Sorry! cannot show advertisement at this time");
                cancelAd();
            }
        }
        else
        {
            watchVideoEnable = true;
            Debug.Log("Sorry! no advertisement available at this time");
            cancelAd();
        }
    }

    public void EnableVideoPanel()
    {
        watchVidePanel.SetActive(true);
    }

    public void DisableVideoPanel()
    {
        watchVidePanel.SetActive(false);
    }

    /// <summary>
    /// Ends the match without the extra chance: logs the refusal, may show a full-screen ad, resets
    /// both scores and opens the game-over panel after 0.8 seconds.
    /// </summary>
    public void cancelAd()
    {
        GameAnalytics.NewDesignEvent("RefusedChance");
        TryShowFullScreenNow();
        Invoke("ShowGameOverPanel", 0.8f);
        GlobalValues.redScore = 0;
        GlobalValues.blueScore = 0;
        DisableVideoPanel();
    }
}
