// Stand-in for Google Play Games (GooglePlayGames): a local player signs in; achievements and leaderboards are kept in a file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        // Test knobs: who the signed-in local player is.
        public static string StandInPlayerId = "g0000000001";
        public static string StandInPlayerName = "Player";

        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public static bool DebugLogEnabled { get; set; }

        readonly PlayGamesLocalUser user;
        bool authenticated;
        string loadedFrom;
        Dictionary<string, Dictionary<string, long>> scores;
        Dictionary<string, double> progress;
        Dictionary<string, int> steps;

        PlayGamesPlatform() { user = new PlayGamesLocalUser(this); }

        /// <summary>
        /// The configuration is ignored here, while the real call stores it for the platform.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration config) { }

        // Test knob: a fresh process starts signed out.
        public static void StandInReset() { Instance.authenticated = false; }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }
        public ISavedGameClient SavedGame { get; } = new SavedGameClient();

        /// <summary>
        /// Sign-in succeeds at once here, with no sign-in screen and no network call, while real
        /// sign-in can fail or be cancelled.
        /// </summary>
        internal void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public bool IsAuthenticated() { return authenticated; }
        public void SignOut() { authenticated = false; }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            // Only the local player's profile is known here.
            callback(userIDs.Where(id => id == user.id).Select(id => (IUserProfile)user).ToArray());
        }

        public void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            if (!authenticated) { callback(false); return; }
            Load();
            double old;
            progress[achievementID] = progress.TryGetValue(achievementID, out old) ? Math.Max(old, percent) : percent;
            Save();
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int stepsToIncrement, Action<bool> callback)
        {
            if (!authenticated) { callback(false); return; }
            Load();
            int old;
            // Steps add up with no limit here and never complete the achievement, while the real
            // service unlocks it once its step total is reached.
            steps[achievementID] = (steps.TryGetValue(achievementID, out old) ? old : 0) + stepsToIncrement;
            Save();
            callback(true);
        }

        /// <summary>
        /// Only ids that were reported or incremented are listed, while the real call lists every
        /// achievement the game defines.
        /// </summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            Load();
            callback(progress.Select(kv => (IAchievement)new PlayGamesAchievement(kv.Key, kv.Value >= 100.0))
                .Concat(steps.Keys.Where(id => !progress.ContainsKey(id)).Select(id => (IAchievement)new PlayGamesAchievement(id, false))).ToArray());
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!authenticated) { callback(false); return; }
            Load();
            Dictionary<string, long> entries;
            if (!scores.TryGetValue(board, out entries)) scores[board] = entries = new Dictionary<string, long>();
            long old;
            // The best (highest) score of each player is kept.
            if (!entries.TryGetValue(user.id, out old) || score > old) entries[user.id] = score;
            Save();
            callback(true);
        }

        // The page is centred on the player; the collection and time span are not told apart (all scores are public and all-time).
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            Load();
            Dictionary<string, long> entries;
            if (!scores.TryGetValue(leaderboardId, out entries)) entries = new Dictionary<string, long>();
            var ranked = entries.OrderByDescending(kv => kv.Value)
                .Select(kv => new PlayGamesScore(kv.Key, kv.Value, 1 + entries.Values.Count(v => v > kv.Value))).ToList();
            var data = new LeaderboardScoreData(leaderboardId);
            data.PlayerScore = ranked.FirstOrDefault(s => s.userID == user.id);
            int first = Math.Max(0, ranked.IndexOf((PlayGamesScore)data.PlayerScore) - rowCount / 2);
            foreach (var s in ranked.Skip(first).Take(rowCount)) data.AddScore(s);
            callback(data);
        }

        /// <summary>
        /// Writes the stored progress to the log instead of opening the real achievements screen.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Load();
            Debug.Log("Play Games achievements UI: " + string.Join(", ", progress.Select(kv => kv.Key + " " + kv.Value + "%")));
        }

        public void ShowLeaderboardUI() { ShowLeaderboardUI(null); }

        /// <summary>
        /// Writes the stored scores to the log instead of opening the real leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            Load();
            Debug.Log("Play Games leaderboard UI" + (leaderboardId == null ? "" : " " + leaderboardId) + ": " + string.Join("; ", scores.Where(b => leaderboardId == null || b.Key == leaderboardId)
                .Select(b => b.Key + " " + string.Join(", ", b.Value.OrderByDescending(kv => kv.Value).Select(kv => kv.Key + "=" + kv.Value)))));
        }

        string FilePath { get { return Path.Combine(Application.persistentDataPath, "playgames.txt"); } }

        void Load()
        {
            if (loadedFrom == FilePath) return;
            loadedFrom = FilePath;
            scores = new Dictionary<string, Dictionary<string, long>>();
            progress = new Dictionary<string, double>();
            steps = new Dictionary<string, int>();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var f = line.Split('\t');
                if (f[0] == "score")
                {
                    if (!scores.ContainsKey(f[1])) scores[f[1]] = new Dictionary<string, long>();
                    scores[f[1]][f[2]] = long.Parse(f[3]);
                }
                else if (f[0] == "progress") progress[f[1]] = double.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture);
                else if (f[0] == "steps") steps[f[1]] = int.Parse(f[2]);
            }
        }

        void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, scores.SelectMany(b => b.Value.Select(kv => "score\t" + b.Key + "\t" + kv.Key + "\t" + kv.Value))
                .Concat(progress.Select(kv => "progress\t" + kv.Key + "\t" + kv.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)))
                .Concat(steps.Select(kv => "steps\t" + kv.Key + "\t" + kv.Value)));
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        readonly PlayGamesPlatform platform;

        internal PlayGamesLocalUser(PlayGamesPlatform platform) { this.platform = platform; }

        public string userName { get { return PlayGamesPlatform.StandInPlayerName; } }
        public string id { get { return PlayGamesPlatform.StandInPlayerId; } }
        // The stand-in player has no avatar picture.
        public string AvatarURL { get { return string.Empty; } }
        public void Authenticate(Action<bool> callback) { platform.Authenticate(callback); }
    }

    public class PlayGamesScore : IScore
    {
        internal PlayGamesScore(string userID, long value, int rank) { this.userID = userID; this.value = value; this.rank = rank; }

        public string userID { get; }
        public long value { get; set; }
        public int rank { get; }
    }

    public class PlayGamesAchievement : IAchievement
    {
        internal PlayGamesAchievement(string id, bool completed) { this.id = id; this.completed = completed; }

        public string id { get; }
        public bool completed { get; }
    }
}
