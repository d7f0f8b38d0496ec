/*
 * Covers the rules, branches and error paths under the jobs. These include health limits, which
 * balance state wins, step guards, cancelling a bow, and how a match ends in each mode. They also
 * include declining the second chance, ad pacing, links chosen by installed apps, share defaults,
 * routing of the confirmation, unlocks that happen only once, and which contacts down a player.
 * Count measures how often a text appears in the captured output.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on, related cases grouped.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Split gives one more piece than there are matches, so two matches give three pieces and a
    /// count of 2. Empty output gives a count of 0.
    /// </summary>
    int Count(string text) { return Out.Split(text).Length - 1; }

    [Fact]
    public void HealthStopsAt0And130()
    {
        Match(false);
        var balance = Get<Balance>("Player1");
        // 100 - 110 is clamped to 0, and 0 + 140 is clamped to 130.
        balance.ReduceHealth(110);
        Assert.Equal(0, balance.playerHealth);
        balance.ReduceHealth(-140);
        Assert.Equal(130, balance.playerHealth);
    }

    [Fact]
    public void BalanceStatesGoDeadFlyingHittingStanding()
    {
        Match(false);
        var balance = Get<Balance>("Player1");
        var chestForce = Get<ConstantForce>("Player1/Body/Chest");
        var head = Get<CharacterJoint>("Player1/Body/Head");
        // At 50 health, hitting doubles the chest force: 300 instead of 3 × 50 = 150. It also sets
        // the head limit to 5.
        balance.playerHealth = 50;
        balance.IsHitting = true;
        Run("wait 0.02");
        Assert.Equal(300, chestForce.force.y);
        Assert.Equal(5, head.swing1Limit.limit);
        // Flying overrides hitting for the head limit.
        balance.IsFlying = true;
        Run("wait 0.02");
        Assert.Equal(0, head.swing1Limit.limit);
        balance.IsFlying = balance.IsHitting = false;
        Run("wait 0.02");
        Assert.Equal(150, chestForce.force.y);
        // Dead and flying together clear the chest force and report who is down.
        balance.IsFlying = balance.isDead = true;
        Run("wait 0.02");
        Assert.Equal("p1", GlobalValues.PlayerDownName);
        Assert.Equal(Vector3.zero, chestForce.force);

        Run("send ScriptManager RestartGame", "wait 0.02");
        // The down name depends on the exact object name "Player1". Under any other name, Balance
        // reports p2.
        GameObject.Find("Player1").name = "player1";
        Get<Balance>("player1").isDead = true;
        Run("wait 0.02");
        Assert.Equal("p2", GlobalValues.PlayerDownName);
    }

    [Fact]
    public void NoForwardStepWhileFlyingDeadOrDownButABackStepWaitsForLanding()
    {
        Match(false);
        var balance = Get<Balance>("Player1");
        var left = Get<Rigidbody>("Player1/Body/LeftFoot");
        var right = Get<Rigidbody>("Player1/Body/RightFoot");
        // One foot off the ground is not enough to fly; both must be off.
        Run("untouch Player1/Body/LeftFoot Ground");
        Assert.False(balance.IsFlying);
        Run("untouch Player1/Body/RightFoot Ground");
        Assert.True(balance.IsFlying);
        // A forward step sent while flying is dropped, not queued: after landing, the feet stay
        // still.
        Run("send Player1 Forwards", "touch Player1/Body/LeftFoot Ground", "wait 0.2");
        Assert.False(balance.IsFlying);
        Assert.Equal(Vector3.zero, left.velocity + right.velocity);
        // A backward step sent while flying waits and only runs once a foot lands again.
        Run("untouch Player1/Body/LeftFoot Ground", "send Player1 Backwards", "wait 0.2");
        Assert.Equal(Vector3.zero, left.velocity + right.velocity);
        Run("touch Player1/Body/LeftFoot Ground", "wait 0.2");
        Assert.True((left.velocity + right.velocity).x < 0);

        var p2 = Get<Balance>("Player2");
        var foot = Get<Rigidbody>("Player2/Body/LeftFoot");
        // A player who is not standing ignores both directions. A dead player ignores forward
        // steps even while standing.
        p2.IsStanding = false;
        Run("send Player2 Forwards", "send Player2 Backwards", "wait 0.2");
        Assert.Equal(Vector3.zero, foot.velocity);
        p2.IsStanding = p2.isDead = true;
        Run("send Player2 Forwards", "wait 0.2");
        Assert.Equal(Vector3.zero, foot.velocity);
    }

    [Fact]
    public void BowIsCancelledByLettingGoBeforeTheClipEnds()
    {
        Match(false);
        // Letting go before the 1 s bow finishes cancels it. Holding through the bow leaves the
        // Down animator flag set after release.
        Run("send ScriptManager Player1Down", "send ScriptManager Player1Up", "wait 1");
        Assert.False(GlobalValues.Player1Down);
        Run("send ScriptManager Player1Down", "wait 1", "send ScriptManager Player1Up");
        Assert.True(Get<Animator>("Sumo1").GetBool("Down"));
    }

    [Fact]
    public void MatchEndsWithTheWinnerTextAndCoinsOnlyForASingleModeWin()
    {
        Match(false);
        // In vs mode Player2 has no active AI component, and a win pays no coins, so the balance
        // stays at 100.
        Assert.False(Get<AI>("Player2").enabled);
        GlobalValues.blueScore = 2;
        Run("touch Player2/Body/Head Ground", "wait 6");
        Assert.Equal("Player1 Won!", Text("Box/WinStatus"));
        Assert.Equal("Player1 Scored!", Text("Result/ResultText"));
        Assert.Equal(100, GlobalValues.Coins);
        Assert.Equal(0, GlobalValues.blueScore);

        Run("send ScriptManager RestartGame");
        GlobalValues.redScore = 2;
        // A vs-mode loss offers no video panel.
        Run("touch Player1/Body/Head Ground", "wait 6");
        Assert.Equal("Player2 Won!", Text("Box/WinStatus"));
        Assert.False(Shown("WatchVideoPanel"));

        Run("send ScriptManager Home");
        Match(true);
        // With the limit already raised to 5, a single-mode loss at 5 goes straight to "You
        // Lose!". It offers no video, clears red and pays nothing.
        Punch.maxLimit = 5;
        GlobalValues.redScore = 4;
        Run("touch Player1/Body/Head Ground", "wait 6");
        Assert.Equal("You Lose!", Text("Box/WinStatus"));
        Assert.Equal("CPU Scored!", Get<Punch>("ScriptManager").scored.text);
        Assert.False(Shown("WatchVideoPanel"));
        Assert.Equal(0, GlobalValues.redScore);
        Assert.Equal(100, GlobalValues.Coins);
    }

    [Fact]
    public void RefusingTheSecondChanceEndsTheMatch()
    {
        Match(true);
        GlobalValues.redScore = 2;
        // Declining the ad ends the match: after 4.5 s the game-over panel shows, red is cleared
        // and the limit stays at 3.
        Run("touch Player1/Body/Head Ground", "wait 3", "send ScriptManager cancelAd", "wait 4.5");
        Assert.True(Shown("GameOverPanel") && !Shown("WatchVideoPanel"));
        Assert.Equal(0, GlobalValues.redScore);
        Assert.Equal(3, Punch.maxLimit);
    }

    [Fact]
    public void FullScreenAdEverySecondCall()
    {
        Match(false);
        // Only every second call shows an interstitial: the second and the fourth.
        Run("send ScriptManager TryShowFullScreenNow");
        Assert.Equal(0, Count("Ads: interstitial shown"));
        Run("send ScriptManager TryShowFullScreenNow");
        Assert.Equal(1, Count("Ads: interstitial shown"));
        Run("send ScriptManager TryShowFullScreenNow", "send ScriptManager TryShowFullScreenNow");
        Assert.Equal(2, Count("Ads: interstitial shown"));
    }

    [Fact]
    public void LinksFollowTheInstalledStoreAndFacebookApps()
    {
        var links = MostUsedMethod.Instance;
        Run("wait 0.02");
        // The bundle id becomes the app id in every store link. With no apps listed, likes go to
        // the web page.
        Environment.SetEnvironmentVariable("BUNDLE_IDENTIFIER", "com.a.b");
        Assert.Equal("https://www.facebook.com/Sample-Studio-000000000000000/", links.getlikeUsLink());
        // With the Play store and Facebook apps listed, links switch to their app schemes.
        Environment.SetEnvironmentVariable("INSTALLED_PACKAGES", "com.google.market,com.facebook.katana");
        Assert.Equal("market://details?id=com.a.b", links.getRateUsLink());
        Assert.Equal("market://search?q=pub:", links.getMoreAppLink());
        Assert.Equal("fb://page/000000000000000", links.getlikeUsLink());
        // The Amazon flag switches to Amazon web links, and sharing reuses the rate link. Listing
        // Amazon's store app then switches to its app scheme.
        links.isAmazon = true;
        Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.a.b", links.getRateUsLink());
        Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.a.b&showAll=1", links.getMoreAppLink());
        Assert.Equal("http://www.amazon.com/gp/mas/dl/android?p=com.a.b", links.getshareUsLink());
        Environment.SetEnvironmentVariable("INSTALLED_PACKAGES", "com.amazon.venezia");
        Assert.Equal("amzn://apps/android?p=com.a.b", links.getRateUsLink());
        Assert.Equal("amzn://apps/android?p=com.a.b&showAll=1", links.getMoreAppLink());
    }

    [Fact]
    public void ShareFallsBackToDefaultsAndToTextWithoutAnImage()
    {
        // Empty text and link fall back to the default message and the store link. With no image,
        // a plain-text share is sent without a stream.
        MostUsedMethod.Instance.shareMethod("", "", false);
        Run("wait 0.5");
        Assert.Contains("extra android.intent.extra.TEXT=This Game is Awsome Play it and make your score best.\nhttps://play.google.com/store/apps/details?id=com.Company.ProductName", Out);
        Assert.DoesNotContain("STREAM", Out);
        Assert.Contains("type=text/plain", Out);
    }

    [Fact]
    public void ConfirmationTextRoutesTheUnlock()
    {
        // The confirmation text decides the action. The rate prompt performs the rate unlock for
        // player page 1.
        Run("send Canvas SingleMode", "page sContent 1", "send Canvas selectArena");
        Assert.Equal("Do you want to rate our app to Unlock this player???", Text("ConfirmPanel/ConfirmText"));
        Run("send Canvas processConfirmation", "wait 0.3");
        Assert.Equal("0,0,1,1,1,1,1,1,1", GlobalValues.Players);
        Assert.Equal("Player unlocked successfully.", Toast);
        // The like prompt unlocks arena page 1 and closes the panel.
        Run("page sContent 0", "send Canvas selectArena", "page arContent 1", "send Canvas startGame", "send Canvas processConfirmation", "wait 0.3");
        Assert.Equal("0,0,1,1", GlobalValues.Arenas);
        Assert.Equal("Arena unlocked successfully.", Toast);
        Assert.False(Shown("ConfirmPanel"));
        // Without enough coins, the panel stays open so the player can retry. With 5000, arena
        // page 2 costs 4000 and leaves 1000.
        Run("page arContent 2", "send Canvas startGame", "send Canvas processConfirmation", "wait 0.1");
        Assert.Equal("Not enough coins.", Toast);
        Assert.True(Shown("ConfirmPanel"));
        GlobalValues.Coins = 5000;
        Run("send Canvas processConfirmation", "wait 0.1");
        Assert.Equal("0,0,0,1", GlobalValues.Arenas);
        Assert.Equal(1000, GlobalValues.Coins);
        Assert.Equal("Arena unlocked successfully.", Toast);
    }

    [Fact]
    public void RateAndLikeInGameUnlockOnlyTheFirstTime()
    {
        Match(true);
        // The first in-match RateUs and LikeUs unlock player 1 and arena 1 and open their pages.
        Run("send ScriptManager RateUs", "send ScriptManager LikeUs");
        Assert.Equal("0,0,1,1,1,1,1,1,1", GlobalValues.Players);
        Assert.Equal("0,0,1,1", GlobalValues.Arenas);
        Assert.Contains("OpenURL https://www.facebook.com/", Out);
        // Once the locks are put back, further rate and like calls open the store and the page
        // again but unlock nothing. The store opens 3 times in all.
        GlobalValues.Players = "0,1,1,1,1,1,1,1,1";
        GlobalValues.Arenas = "0,1,1,1";
        Run("send ScriptManager RateUs", "send ScriptManager LikeUs", "send ScriptManager Home", "send Canvas RateUs", "send Canvas LikeUs");
        Assert.Equal("0,1,1,1,1,1,1,1,1", GlobalValues.Players);
        Assert.Equal("0,1,1,1", GlobalValues.Arenas);
        Assert.Equal(3, Count("OpenURL https://play.google.com/"));
    }

    [Fact]
    public void GroundFellsOnlyPlayerDeadPartsAndTheRingOutAnyDeadPart()
    {
        Match(false);
        // Feet touching Ground down no one.
        Run("touch Player2/Body/LeftFoot Ground", "touch Player1/Body/LeftFoot Ground");
        Assert.False(Get<Balance>("Player2").isDead || Get<Balance>("Player1").isDead);
        // A collider on the bare root lets it enter RingOut. That entry still downs no one.
        GameObject.Find("Player1").AddComponent<Collider>();
        Run("enter RingOut Player1", "wait 0.1");
        Assert.Equal(string.Empty, GlobalValues.PlayerDownName);
        // A foot touching RingOut downs Player1. Six seconds later, Player2's hand entering
        // RingOut downs Player2.
        Run("touch Player1/Body/LeftFoot RingOut");
        Assert.Equal("p1", GlobalValues.PlayerDownName);
        Run("wait 6", "enter RingOut Player2/Body/RightHand");
        Assert.Equal("p2", GlobalValues.PlayerDownName);
    }
}
