// Stand-in for Google Play Games (GooglePlayGames.BasicApi): leaderboard page data and request options.
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Each enum keeps one member; the real ones have more, such as TopScores.
    /// </summary>
    public enum LeaderboardStart { PlayerCentered }
    public enum LeaderboardCollection { Public }
    public enum LeaderboardTimeSpan { Daily }
    public enum DataSource { ReadCacheOrNetwork }

    public class LeaderboardScoreData
    {
        readonly List<IScore> scores = new List<IScore>();

        internal LeaderboardScoreData(string id) { Id = id; }

        public string Id { get; }
        public IScore PlayerScore { get; internal set; }
        public IScore[] Scores { get { return scores.ToArray(); } }

        internal void AddScore(PlayGamesScore score) { scores.Add(score); }
    }
}
