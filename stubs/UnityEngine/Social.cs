// Sign-in service stand-in for the engine's Social API and GameCenterPlatform: the local user
// signs in as a local player, scores are kept per leaderboard for this run, and the Show...UI
// calls print what they would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
        bool underage { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        string formattedValue { get; }
        DateTime date { get; }
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        DateTime lastReportedDate { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; }
        string title { get; }
        string unachievedDescription { get; }
    }

    public enum TimeScope { Today, Week, AllTime }

    class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public string userName { get { return "Local Player"; } }
        public string id { get { return "local"; } }
        public bool underage { get { return false; } }
        public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
    }

    class Score : IScore
    {
        public string userID { get; set; }
        public string formattedValue { get; set; }
        public DateTime date { get; set; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        internal static LocalUser user = new LocalUser();
        internal static Dictionary<string, List<IScore>> scores = new Dictionary<string, List<IScore>>();
        internal static List<IAchievement> achievements = new List<IAchievement>();
        internal static List<IAchievementDescription> descriptions = new List<IAchievementDescription>();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                if (!scores.ContainsKey(board)) scores[board] = new List<IScore>();
                // Each report is appended, so a board keeps every score reported, where Game
                // Center keeps only a player's best.
                scores[board].Add(new Score { userID = user.id, formattedValue = score.ToString(), date = DateTime.Now });
            }
            callback(user.authenticated);
        }
        public static void LoadScores(string board, Action<IScore[]> callback) { callback(Board(board)); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { callback(achievements.ToArray()); }
        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) { callback(descriptions.ToArray()); }
        public static void ShowAchievementsUI() { Console.WriteLine("ShowAchievementsUI: " + achievements.Count + " achievements"); }

        internal static IScore[] Board(string board) { List<IScore> list; return scores.TryGetValue(board, out list) ? list.ToArray() : new IScore[0]; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        /// <summary>
        /// The empty body ignores the value, whereas GameCenterPlatform uses it to set whether the
        /// completion banner is shown.
        /// </summary>
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
        {
            Console.WriteLine("ShowLeaderboardUI " + leaderboardID + " " + timeScope + ": " + string.Join(", ", Social.Board(leaderboardID).Select(s => s.userID + " " + s.formattedValue)));
        }
    }
}
