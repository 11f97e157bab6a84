// Stand-in for the Google Play Games plugin (sign-in, leaderboards, saved games). No Google service is
// reached: a local player (PLAY_GAMES_PLAYER, default "Player") signs in, or is refused when
// PLAY_GAMES_SIGN_IN=refuse; scores and saved games are kept in files under the persistent data path.
// Written from what PlayGameScript and CloudSaveLoad call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's own IScore also has leaderboardID, date, formattedValue and ReportScore, but only
    /// rank, value and userID exist here.
    /// </summary>
    public interface IScore
    {
        int rank { get; }
        long value { get; }
        string userID { get; }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }
    public enum LeaderboardStart { TopScores, PlayerCentered }

    /// <summary>
    /// The plugin's LeaderboardScoreData has members such as Id, Status and Valid, which this one
    /// lacks, and it has no UserNames array.
    /// </summary>
    public class LeaderboardScoreData
    {
        public IScore[] Scores = new IScore[0];
        public IScore PlayerScore;
        public string[] UserNames = new string[0]; // the display name of each of Scores
    }

    public class SavedGame
    {
        public byte[] data;
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        class Score : IScore
        {
            public int rank { get; set; }
            public long value { get; set; }
            public string userID { get; set; }
            public string userName;
            public DateTime date;
        }

        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        string signedInPlayer;

        static string Folder
        {
            get { string path = Path.Combine(Application.persistentDataPath, "PlayGames"); Directory.CreateDirectory(path); return path; }
        }

        public void Authenticate(Action<bool> callback)
        {
            // The callback runs before Authenticate returns, whereas the plugin answers only after
            // its sign-in attempt has finished.
            bool refused = Environment.GetEnvironmentVariable("PLAY_GAMES_SIGN_IN") == "refuse";
            string player = Environment.GetEnvironmentVariable("PLAY_GAMES_PLAYER");
            signedInPlayer = refused ? null : (string.IsNullOrEmpty(player) ? "Player" : player);
            callback(!refused);
        }

        public void SignOut() { signedInPlayer = null; }
        public bool IsAuthenticated() { return signedInPlayer != null; }
        public string GetUserDisplayName() { return signedInPlayer; }

        static string LeaderboardFile(string leaderboardId) { return Path.Combine(Folder, "leaderboard_" + leaderboardId + ".txt"); }

        // one line a score: player, value, UTC time
        public void ReportScore(long score, string leaderboardId, Action<bool> callback)
        {
            if (!IsAuthenticated()) { callback(false); return; }
            File.AppendAllText(LeaderboardFile(leaderboardId), signedInPlayer + "\t" + score + "\t" + DateTime.UtcNow.ToString("o") + "\n");
            callback(true);
        }

        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            DateTime since = timeSpan == LeaderboardTimeSpan.Daily ? DateTime.UtcNow.Date
                : timeSpan == LeaderboardTimeSpan.Weekly ? DateTime.UtcNow.Date.AddDays(-(((int)DateTime.UtcNow.DayOfWeek + 6) % 7)) : DateTime.MinValue;
            string file = LeaderboardFile(leaderboardId);
            List<Score> best = (File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                .Select(line => line.Split('\t'))
                .Select(p => new Score { userID = p[0], userName = p[0], value = long.Parse(p[1]), date = DateTime.Parse(p[2]).ToUniversalTime() })
                .Where(s => s.date >= since)
                .GroupBy(s => s.userID).Select(g => g.OrderByDescending(s => s.value).First())
                .OrderByDescending(s => s.value).ThenBy(s => s.date).ToList();
            for (int i = 0; i < best.Count; i++) best[i].rank = i + 1;

            Score playerScore = best.FirstOrDefault(s => s.userID == signedInPlayer);
            int first = 0;
            if (start == LeaderboardStart.PlayerCentered && playerScore != null)
                first = Math.Max(0, Math.Min(playerScore.rank - 1 - rowCount / 2, best.Count - rowCount));
            List<Score> rows = best.Skip(first).Take(rowCount).ToList();
            callback(new LeaderboardScoreData
            {
                Scores = rows.ToArray(),
                UserNames = rows.Select(s => s.userName).ToArray(),
                PlayerScore = playerScore ?? new Score { userID = signedInPlayer, userName = signedInPlayer }
            });
        }

        static string SavedGameFile(string name) { return Path.Combine(Folder, "savedgame_" + name + ".bin"); }

        public void CommitSavedGame(string name, byte[] data, Action<bool> callback)
        {
            if (!IsAuthenticated()) { callback(false); return; }
            File.WriteAllBytes(SavedGameFile(name), data);
            callback(true);
        }

        // the saved-game chooser: no one can tap a native dialog here, so the newest saved game is chosen
        public void ShowSelectSavedGameUI(Action<SavedGame> callback)
        {
            FileInfo newest = IsAuthenticated() ? new DirectoryInfo(Folder).GetFiles("savedgame_*.bin").OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault() : null;
            if (newest == null) { callback(null); return; }
            callback(new SavedGame { data = File.ReadAllBytes(newest.FullName) });
        }
    }
}
