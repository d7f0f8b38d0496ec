/*
 * Walks through each player-facing job using only the command interface. The jobs are the home
 * screen, player and arena choice, unlocking by coins or by rating and liking, sharing and
 * rewards, sound, panels, social services, quitting, match setup, bowing, controls, balance, hits,
 * scoring, CPU play, the second chance, the in-match screen, the toast and the link helper. Each
 * fact starts at the fresh HomeScene that GameTest sets up. It sends messages to named objects,
 * advances simulated time with wait, and asserts on scene objects, GlobalValues and the captured
 * output.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job in jobs.md, in its order.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void HomeComesUp()
    {
        var home = Get<HomeScript>("Canvas");
        var ads = Ads_Script.current;
        var sound = SoundManager.current;
        Assert.Equal("Ads", ads.name);
        Assert.Equal("Sound", sound.name);
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
        // A new save starts with 100 coins, which later tests use as the base for their sums.
        Assert.Equal("100", Text("Canvas/HomePanel/Coins"));
        Assert.True(Shown("HomePanel/MusicOn") && !Shown("HomePanel/MusicOff"));
        var pages = home.sContent.transform.GetChild(0);
        Assert.True(!pages.GetChild(0).GetChild(1).gameObject.activeSelf && pages.GetChild(1).GetChild(1).gameObject.activeSelf);
        Assert.True(!Shown("RemoveAdsButton") && !Shown("HomePanel/LeaderboardButton") && Shown("HomePanel/ShareButton"));
        Assert.True(Social.localUser.authenticated);
        // The remove-ads animation is on at start, off after 1 s, and on again after 5 s in total.
        Assert.True(home.removeAds_Anim.enabled);
        Run("wait 1");
        Assert.False(home.removeAds_Anim.enabled);
        Run("wait 4");
        Assert.True(home.removeAds_Anim.enabled);

        // After a match loads and Home is sent, the same ad and sound objects are still current,
        // so they survive scene loads.
        Match(true);
        Run("send ScriptManager Home");
        Assert.Equal("HomeScene", Application.loadedLevelName);
        Assert.Same(ads, Ads_Script.current);
        Assert.Same(sound, SoundManager.current);
    }

    /// <summary>
    /// The button under the player pages follows the visible page. Page 2 shows a price of 1000,
    /// page 1 shows Free, page 3 is locked at 1500 and page 0 can be selected.
    /// </summary>
    [Fact]
    public void SingleModeSelectsAPlayer()
    {
        Run("send Canvas SingleMode", "page sContent 2");
        Assert.True(Shown("SinglePanel") && !Shown("HomePanel"));
        Assert.Equal("1000", Text("sBtn/Price/PriceText"));
        Run("page sContent 1");
        Assert.True(Shown("sBtn/Free") && !Shown("sBtn/Price"));
        // selectArena on a locked page opens the confirmation with its price instead of moving on.
        Run("page sContent 3", "send Canvas selectArena");
        Assert.Equal("Do you want to Unlock this player for 1500 Coins???", Text("ConfirmPanel/ConfirmText"));
        Run("send Canvas hideConfirmation", "page sContent 0");
        Assert.True(Shown("sBtn/Select") && !Shown("sBtn/Price") && !Shown("sBtn/Free"));
        // Choosing page 0 leaves both player ids at 0.
        Run("send Canvas selectArena");
        Assert.True(Shown("ArenaPanel") && !Shown("SinglePanel"));
        Assert.Equal(0, GlobalValues.player1Id);
        Assert.Equal(0, GlobalValues.player2Id);
    }

    [Fact]
    public void VsModeSelectsBothPlayers()
    {
        Run("send Canvas VsMode", "page dsContent 4", "send Canvas selectionBackClicked double");
        Run("send Canvas SingleMode", "page sContent 3", "send Canvas selectionBackClicked single");
        // The page 4 choice made before leaving vs mode still decides this prompt: unlocking costs
        // 2000.
        Run("send Canvas VsMode", "send Canvas on_p_SelectClick p1");
        Assert.Equal("Do you want to Unlock this player for 2000 Coins???", Text("ConfirmPanel/ConfirmText"));
        // Picking a free player for p1 replaces that side's scroll with a tick.
        Run("send Canvas hideConfirmation", "page dsContent 0", "send Canvas on_p_SelectClick p1");
        Assert.True(Shown("DoublePanel/p1tick") && !Shown("DoublePanel/p1scroll"));
        // Once both sides are picked, the arena panel opens between 0.4 s and 0.6 s later, not at
        // once.
        Run("page ddContent 0", "send Canvas on_p_SelectClick p2", "wait 0.4");
        Assert.False(Shown("ArenaPanel"));
        Run("wait 0.2");
        Assert.True(Shown("ArenaPanel") && !Shown("DoublePanel"));
        Run("send Canvas startGame");
        // Vs mode loads its own scene, not SingleMode.
        Assert.Equal("VSMode", Application.loadedLevelName);
    }

    [Fact]
    public void ArenaAndStart()
    {
        // Arena page 2 costs 4000. Page 1 is unlocked by a Facebook like instead of coins.
        Run("send Canvas SingleMode", "send Canvas selectArena", "page arContent 2");
        Assert.Equal("4000", Text("arBtn/Price/PriceText"));
        Run("send Canvas startGame");
        Assert.Equal("Do you want to Unlock this arena for 4000 Coins???", Text("ConfirmPanel/ConfirmText"));
        Run("send Canvas hideConfirmation", "page arContent 1", "send Canvas startGame");
        Assert.Equal("Do you want to like us on Facebook to Unlock this arena???", Text("ConfirmPanel/ConfirmText"));
        // A stale score is planted here to show that starting a match resets the scores.
        GlobalValues.redScore = 2;
        Run("send Canvas hideConfirmation", "page arContent 0", "send Canvas startGame");
        // Starting a match logs analytics events with the chosen player and arena indexes.
        Assert.Contains("GameAnalytics FightingPlayer1 0", Out);
        Assert.Contains("GameAnalytics FightingArena 0", Out);
        Assert.Equal(0, GlobalValues.redScore);
        Assert.Equal("SingleMode", Application.loadedLevelName);
    }

    [Fact]
    public void UnlockWithCoins()
    {
        // With 100 coins the 1000-coin player is refused and the balance stays the same. The short
        // wait lets the toast text update.
        Run("send Canvas SingleMode", "page sContent 2", "send Canvas selectArena", "send Canvas processConfirmation", "wait 0.1");
        Assert.Equal("Not enough coins.", Toast);
        Assert.Equal(100, GlobalValues.Coins);
        // 1500 - 1000 leaves 500, which the home coin label shows.
        GlobalValues.Coins = 1500;
        Run("send Canvas processConfirmation", "wait 0.1");
        Assert.Equal("Player unlocked successfully.", Toast);
        Assert.Equal("500", Get<HomeScript>("Canvas").coins.text);
        // Players holds one flag per page, and 0 means unlocked. Unlocking page 2 turns
        // "0,1,1,..." into "0,1,0,...".
        Assert.Equal("0,1,0,1,1,1,1,1,1", GlobalValues.Players);
        Assert.True(!Shown("sContent/Pages/Page2/Lock") && !Shown("sBtn/Price") && !Shown("ConfirmPanel"));
        // The new balance is written to PlayerPrefs.txt in the test's data folder at once, not
        // only on quit.
        Assert.Contains("Coins\ti\t500", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
    }

    [Fact]
    public void RateUsUnlocksPlayerOneOnce()
    {
        // RateUs opens the store page, sets the Rate flag and clears the lock flag for player page
        // 1.
        Run("send Canvas RateUs");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.Company.ProductName", Out);
        Assert.Equal("0,0,1,1,1,1,1,1,1", GlobalValues.Players);
        Assert.Equal(1, GlobalValues.Rate);
        Run("send Canvas SingleMode", "page sContent 1");
        Assert.True(Shown("sBtn/Select") && !Shown("sContent/Pages/Page1/Lock"));
    }

    [Fact]
    public void LikeUsUnlocksArenaOne()
    {
        // LikeUs works like RateUs but for arenas: it sets Like and unlocks arena page 1.
        Run("send Canvas LikeUs");
        Assert.Contains("OpenURL https://www.facebook.com/", Out);
        Assert.Equal("0,0,1,1", GlobalValues.Arenas);
        Assert.Equal(1, GlobalValues.Like);
        Run("send Canvas SingleMode", "send Canvas selectArena", "page arContent 1");
        Assert.True(Shown("arBtn/Select") && !Shown("arContent/Pages/Page1/Lock"));
    }

    [Fact]
    public void ShareRewardsOnceAndSendsTheImage()
    {
        // The wait gives the share time to save the screenshot and build the intent. The first
        // share adds 100 coins, from 100 to 200.
        Run("send Canvas ShareUs", "wait 0.5");
        Assert.Equal("You have been rewarded with 100 coins.", Toast);
        Assert.Equal(200, GlobalValues.Coins);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "screentoshare.png")));
        // The intent carries the saved image as a file path in the data folder, plus text that
        // ends with the store link.
        Assert.Contains("extra android.intent.extra.STREAM=file://" + Application.persistentDataPath, Out);
        Assert.Contains("extra android.intent.extra.TEXT=Let's see Who is better", Out);
        Assert.Contains(".\nhttps://play.google.com/store/apps/details?id=com.Company.ProductName", Out);
        // A second share gives no further coins.
        Run("send Canvas ShareUs", "wait 0.5");
        Assert.Equal(200, GlobalValues.Coins);
    }

    [Fact]
    public void FreeCoinsAfterAVideo()
    {
        // Each call shows a rewarded video and adds 50 coins, so two calls take 100 to 200.
        Run("send Canvas get_free_coins", "send Canvas get_free_coins");
        Assert.Contains("Ads: rewarded video shown", Out);
        Assert.Equal(200, GlobalValues.Coins);
        Assert.Equal("You have been rewarded with 50 coins.", Toast);
    }

    [Fact]
    public void SoundOnAndOff()
    {
        // Turning sound off saves 0 under the "sound" key, mutes every AudioSource on the sound
        // manager and swaps the icons. A second toggle reverses this.
        Run("send Canvas Soundchanger");
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.All(SoundManager.current.GetComponents<AudioSource>(), s => Assert.True(s.mute));
        Assert.True(Shown("HomePanel/MusicOff") && !Shown("HomePanel/MusicOn"));
        Run("send Canvas Soundchanger");
        Assert.All(SoundManager.current.GetComponents<AudioSource>(), s => Assert.False(s.mute));
        Assert.True(Shown("HomePanel/MusicOn"));
    }

    [Fact]
    public void BackAndPanels()
    {
        // Each back button returns to the panel that opened the current one: home from either
        // mode, and the player panel from arenas.
        Run("send Canvas SingleMode", "send Canvas selectionBackClicked single");
        Assert.True(Shown("HomePanel") && !Shown("SinglePanel"));
        Run("send Canvas VsMode", "send Canvas selectionBackClicked double");
        Assert.True(Shown("HomePanel") && !Shown("DoublePanel"));
        Run("send Canvas SingleMode", "send Canvas selectArena", "send Canvas arenaBackClicked");
        Assert.True(Shown("SinglePanel") && !Shown("ArenaPanel"));
        Run("page sContent 2", "send Canvas selectArena", "send Canvas hideConfirmation");
        Assert.False(Shown("ConfirmPanel"));
        Run("send Canvas onRemoveAds");
        Assert.True(Shown("RemoveAdsPanel"));
        // A purchase request plays Clip0 on the sound manager's second AudioSource.
        Run("send Canvas purchaseProduct removeads");
        Assert.Equal("Clip0", SoundManager.current.GetComponents<AudioSource>()[1].clip.name);
        Run("send Canvas RestorePurchases", "send Canvas onCancelAds");
        Assert.False(Shown("RemoveAdsPanel"));
    }

    [Fact]
    public void LeaderboardAndAchievements()
    {
        // The score of 42 appears in the report, in the leaderboard entries and in the leaderboard
        // UI call. No achievements exist, so that query reports none.
        Run("send GameCenter uploadDataToGameCenter 42", "send Canvas ShowLeaderboard", "send GameCenter showAchievements");
        Assert.Contains("==iOS GC report score ok: 42", Out);
        Assert.Contains("\tlocal 42 ", Out);
        Assert.Contains("ShowLeaderboardUI com.Company.ProductName.leaderboard1 AllTime: local 42", Out);
        Assert.Contains("No achievements returned.", Out);
        Assert.Contains("ShowAchievementsUI", Out);
    }

    [Fact]
    public void EscapeQuits()
    {
        // Escape on the home screen requests a quit and saves prefs to disk first.
        Run("press Escape");
        Assert.True(Host.QuitRequested);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
    }

    [Fact]
    public void MatchSetUp()
    {
        // A single-mode match places Player1 at x -3.14 and turns Player2 to a yaw of 270 degrees.
        // Only Player2 has its AI component enabled.
        Match(true);
        var p1 = GameObject.Find("Player1");
        var p2 = GameObject.Find("Player2");
        Assert.True(Shown("Sumo1") && Shown("Sumo2") && Shown("Arena1(Clone)/Ground"));
        Assert.Equal(-3.14f, p1.transform.position.x, 3);
        Assert.Equal(270, p2.transform.localEulerAngles.y, 2);
        Assert.True(p2.GetComponent<AI>().enabled && !p1.GetComponent<AI>().enabled);
        // Each player's parts sit on their own layer, 8 for Player1 and 9 for Player2.
        Assert.Equal(8, GameObject.Find("Player1/Body/Head").layer);
        Assert.Equal(9, GameObject.Find("Player2/Body/Head").layer);
        // Player2's parts are tagged with the dead tags that ground and ring-out contacts check;
        // RuleTests shows which contacts count.
        Assert.Equal("PlayerDead", GameObject.Find("Player2/Body/Head").tag);
        Assert.Equal("player2Dead", GameObject.Find("Player2/Body/LeftFoot").tag);
        // The players are cross-wired: Player1's head looks at Player2's head, Player1's controls
        // hold Player2's chest, and the script manager holds Player2's controls.
        Assert.Same(GameObject.Find("Player2/Body/Head"), Get<Lookat>("Player1/Body/Head").sphere);
        Assert.Same(Get<Rigidbody>("Player2/Body/Chest"), p1.GetComponent<Controls>().OpponentChest);
        Assert.Same(p2.GetComponent<Controls>(), Get<Punch>("ScriptManager").FightingSumo2);
    }

    [Fact]
    public void BowToStart()
    {
        Match(true);
        // The bow is registered only between 0.4 s and 0.6 s after the press, so an early release
        // can still cancel it.
        Run("send ScriptManager Player1Down", "wait 0.4");
        Assert.False(GlobalValues.Player1Down);
        Run("wait 0.2");
        Assert.True(GlobalValues.Player1Down && !GlobalValues.IsGameStart);
        // In single mode the fight starts a second later without any Player2Down being sent. The
        // bowing sumo models then give way to the fighting models, and the fight buttons replace
        // the bow button.
        Run("wait 1");
        Assert.True(GlobalValues.IsGameStart);
        Assert.True(!Shown("Sumo1") && !Shown("Sumo2") && Shown("Player1/Model") && Shown("Player2/Model"));
        Assert.True(Shown("FightButtons/p1Punch") && !Shown("UI/p1Down"));
    }

    [Fact]
    public void FightingControls()
    {
        Match(false);
        Bow();
        var left = Get<Rigidbody>("Player1/Body/LeftFoot");
        var right = Get<Rigidbody>("Player1/Body/RightFoot");
        // Tapping S for 0.1 s leaves both feet moving back (negative x) half a second later.
        Run("press S", "wait 0.1", "release S", "wait 0.5");
        var back = left.velocity + right.velocity;
        Assert.True(back.x < 0);
        // Holding the move button for 1 s gives a larger forward x velocity than the backward step
        // had.
        Run("send ScriptManager player1_Move_Pointer_Down", "wait 1", "send ScriptManager player1_Move_Pointer_Up");
        Assert.True((left.velocity + right.velocity).x > back.x);
        var chest = Get<Rigidbody>("Player1/Body/Chest");
        var balance = Get<Balance>("Player1");
        // A punch press pushes the chest forward, marks the player as hitting and drives the
        // right-hand hinge at 400.
        Run("send ScriptManager player1_Single_Punch_Down");
        Assert.True(chest.velocity.x > 0 && balance.IsHitting);
        Assert.Equal(400, Get<HingeJoint>("Player1/Body/RightHand").motor.targetVelocity);
        Run("send ScriptManager player1_Single_Punch_Up", "wait 0.1");
        Assert.False(balance.IsHitting);
        // K drives the left hand the other way, at -400, and plays Clip1.
        Run("press K", "wait 0.02");
        Assert.Equal(-400, Get<HingeJoint>("Player1/Body/LeftHand").motor.targetVelocity);
        Assert.Equal("Clip1", SoundManager.current.GetComponents<AudioSource>()[1].clip.name);
    }

    [Fact]
    public void WalkingAlternatesFeet()
    {
        Match(false);
        var left = Get<Rigidbody>("Player1/Body/LeftFoot");
        var right = Get<Rigidbody>("Player1/Body/RightFoot");
        // A forward step kicks the left foot forward and up while the right foot moves back.
        Run("send Player1 Forwards", "wait 0.4");
        Assert.True(left.velocity.x > 0 && left.velocity.y > 0 && right.velocity.x < 0);
        var ended = right.velocity;
        // After the step ends, the feet keep the velocity they had, so the next value must equal
        // the saved one.
        Run("wait 0.2");
        Assert.Equal(ended, right.velocity);
        // The next Forwards moves the other foot, so the right foot now gains forward velocity and
        // the feet alternate.
        Run("send Player1 Forwards", "wait 0.1");
        Assert.True(right.velocity.x > ended.x);
    }

    [Fact]
    public void BalanceStates()
    {
        Match(false);
        var balance = Get<Balance>("Player1");
        var chestForce = Get<ConstantForce>("Player1/Body/Chest");
        // A negative amount heals: 100 becomes 110. The upward chest force is 3 per health point,
        // so it becomes 330.
        Run("send Player1 ReduceHealth -10");
        Assert.Equal(330, chestForce.force.y, 3);
        // 110 - 25 leaves 85.
        Run("send Player1 ReduceHealth 25");
        Assert.Equal(85, balance.playerHealth);
        // Holding J sets the head swing limit to 5. Releasing it returns the limit to 0 within 0.1
        // s.
        Run("press J", "wait 0.02");
        Assert.Equal(5, Get<CharacterJoint>("Player1/Body/Head").swing1Limit.limit);
        Run("release J", "wait 0.1");
        Assert.Equal(0, Get<CharacterJoint>("Player1/Body/Head").swing1Limit.limit);
        // The player is flying only when both feet have left the ground.
        Run("untouch Player1/Body/LeftFoot Ground", "untouch Player1/Body/RightFoot Ground");
        Assert.True(balance.IsFlying);
    }

    [Fact]
    public void HitsPushAndHurt()
    {
        Match(false);
        Bow();
        // The hit takes 400 · Deg2Rad / 2 ≈ 3.49 health from Player2, leaving about 96.51. The
        // hitter gains 1 and goes to 101. A chest hit plays Clip6 and spawns a hit effect on the
        // chest.
        Run("send ScriptManager player1_Single_Punch_Down", "touch Player1/Body/RightHand Player2/Body/Chest");
        Assert.Equal(100 - 400 * Mathf.Deg2Rad / 2, Get<Balance>("Player2").playerHealth, 3);
        Assert.Equal(101, Get<Balance>("Player1").playerHealth);
        Assert.Equal("Clip6", SoundManager.current.GetComponents<AudioSource>()[1].clip.name);
        Assert.True(Shown("Player2/Body/Chest/HitEffect(Clone)"));
        // A second contact, on the head, adds nothing more to the hitter's health.
        Run("touch Player1/Body/RightHand Player2/Body/Head");
        Assert.Equal(101, Get<Balance>("Player1").playerHealth);
        // The hit effect is gone after 1 s.
        Run("wait 1");
        Assert.False(Shown("Player2/Body/Chest/HitEffect(Clone)"));
        // Hitting an arm plays Clip2 instead of Clip6.
        Run("touch Player1/Body/RightHand Player2/Body/LeftArm");
        Assert.Equal("Clip2", SoundManager.current.GetComponents<AudioSource>()[1].clip.name);
    }

    [Fact]
    public void KnockoutAndScore()
    {
        Match(true);
        // A knockout slows time to 0.2 and gives blue a point with a "You Scored!" text.
        Run("touch Player2/Body/Head Ground");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal("You Scored!", Text("ScorePanel/Scored"));
        Assert.Equal("1", Text("ScorePanel/BlueScore"));
        // A ring-out gives the second point. Exactly one interstitial has been shown across these
        // two rounds.
        Run("wait 6", "enter RingOut Player2/Body/LeftFoot", "wait 6");
        Assert.Equal(2, GlobalValues.blueScore);
        Assert.Single(Out.Split("Ads: interstitial shown").Skip(1));
        // A third point wins with the default limit of 3. It pays 50 coins (100 becomes 150),
        // opens the game-over panel and resets blue to 0.
        Run("touch Player2/Body/Head Ground", "wait 6");
        Assert.Equal("You Won!", Text("Box/WinStatus"));
        Assert.Equal("You have been rewarded with 50 coins.", Toast);
        Assert.Equal(150, GlobalValues.Coins);
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal(0, GlobalValues.blueScore);
    }

    [Fact]
    public void CpuWalksInAndPunches()
    {
        Match(true);
        var foot = Get<Rigidbody>("Player2/Body/LeftFoot");
        bool punched = false;
        // Steps of 0.02 s, at most 250 of them, give the CPU up to 5 s to punch.
        for (int i = 0; i < 250 && !punched; i++)
        {
            Run("wait 0.02");
            punched = Get<Balance>("Player2").IsHitting;
        }
        Assert.True(punched);
        // At least one CPU foot is moving toward negative x, where Player1 stands.
        Assert.True(foot.velocity.x < 0 || Get<Rigidbody>("Player2/Body/RightFoot").velocity.x < 0);
        Run("press J", "wait 0.2", "release J", "press J", "wait 0.2", "release J");
        Assert.Equal(0.24f, AI.averageTimePrim, 2);
    }

    [Fact]
    public void SecondChance()
    {
        Match(true);
        // Red needs one more point to reach the default limit of 3.
        GlobalValues.redScore = 2;
        GlobalValues.blueScore = 1;
        Run("touch Player1/Body/Head Ground", "wait 3");
        Assert.Equal("You Lose!", Get<Punch>("ScriptManager").winStatus.text);
        Assert.True(Shown("WatchVideoPanel"));
        // Watching the video raises the limit to 5, keeps the 3–1 score and brings the match back.
        Run("send ScriptManager WatchVideo", "wait 0.5");
        Assert.Equal(5, Punch.maxLimit);
        Assert.Equal(3, GlobalValues.redScore);
        Assert.Equal(1, GlobalValues.blueScore);
        Assert.True(Shown("Player1") && !Shown("WatchVideoPanel"));
    }

    [Fact]
    public void MatchScreen()
    {
        Match(true);
        // 3.1 s after the match starts, the camera has settled at a field of view of 31.
        Run("wait 3.1");
        Assert.Equal(31, Camera.main.fieldOfView);
        // Holding zoom-out for 1 s widens the view from 31 to about 46.
        Run("send ScriptManager ZoomOutDown", "wait 1", "send ScriptManager ZoomOutUp");
        Assert.Equal(46, Camera.main.fieldOfView, 0);
        // After Player2 moves 3 units in z, Player1's head turns toward it within one step, and
        // the camera moves within a second.
        GameObject.Find("Player2").transform.position += new Vector3(0, 0, 3);
        Run("wait 0.02");
        Assert.True(Get<Lookat>("Player1/Body/Head").transform.forward.z > 0.5f);
        var at = Camera.main.transform.position;
        Run("wait 1");
        Assert.NotEqual(at, Camera.main.transform.position);
        // Escape in a match pauses: time stops and the in-game UI is hidden until Resume.
        Run("press Escape");
        Assert.True(Shown("PausePanel") && !Shown("Canvas/UI") && Time.timeScale == 0);
        Run("send ScriptManager Resume");
        Assert.True(Shown("Canvas/UI") && Time.timeScale == 1);
        GlobalValues.blueScore = 2;
        // Restart keeps the match scores. RestartGame clears them.
        Run("send ScriptManager Restart");
        Assert.Equal(2, GlobalValues.blueScore);
        Run("send ScriptManager RestartGame");
        Assert.Equal(0, GlobalValues.blueScore);
        // Going Home resets a raised limit back to 3 and shows an interstitial.
        Punch.maxLimit = 5;
        Run("send ScriptManager Home");
        Assert.Equal("HomeScene", Application.loadedLevelName);
        Assert.Equal(3, Punch.maxLimit);
        Assert.Contains("Ads: interstitial shown", Out);
    }

    [Fact]
    public void ToastShowsThenHides()
    {
        // The toast appears fully opaque with the given text and has faded to 0 after 1.5 s.
        Run("send Canvas/Toast Show Hello");
        Assert.Equal("Hello", Toast);
        Assert.Equal(1, Get<CanvasGroup>("Canvas/Toast").alpha);
        Run("wait 1.5");
        Assert.Equal(0, Get<CanvasGroup>("Canvas/Toast").alpha);
    }

    [Fact]
    public void MostUsedMethodForCallers()
    {
        // A frame passes before the helper is used, as in the links tests in RuleTests.
        var links = MostUsedMethod.Instance;
        Run("wait 0.02");
        Assert.False(links.ShouldShowRate());
        // The rate prompt is due once enough games have been played. 6 is enough, and after
        // YesRateUs it is never due again.
        links.gamePlayedCount = 6;
        Assert.True(links.ShouldShowRate());
        Run("send MostUsedMethod YesRateUs");
        Assert.False(links.ShouldShowRate());
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.Company.ProductName", Out);
        // With no store or bundle set, the links fall back to web pages.
        Assert.Equal("http://play.google.com/store/search?q=pub:", links.getMoreAppLink());
        Assert.Equal("https://play.google.com/store/apps/details?id=com.Company.ProductName", links.getshareUsLink());
    }
}
