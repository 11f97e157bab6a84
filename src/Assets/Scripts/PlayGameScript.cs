/*
 * Handles sign-in and leaderboard scores through the Play Games platform. Every request runs
 * asynchronously: results arrive in callbacks, which store them in public fields and then raise
 * events with no arguments. Subscribers should therefore read the fields inside their handlers. A
 * game-over score is reported first, and only after a successful report is the five-row
 * leaderboard around the player loaded. Each dungeon level has its own leaderboard id. Failures
 * that are not handled below raise no event.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

// Google Play Games: sign-in and the dungeons' leaderboards
public class PlayGameScript : MonoBehaviour
{
    public delegate void PlayGamesEvent();
    public event PlayGamesEvent loginSucessfull;
    public event PlayGamesEvent loginFailed;
    public event PlayGamesEvent loadingGameOverDataFailedBecauseOfHiddenAccount;
    public event PlayGamesEvent downloadingGameOverLeaderboardDataSuccessful;
    public event PlayGamesEvent downloadingLeaderboardDataSuccessful;

    /// <summary>
    /// Set by the sign-in callback and cleared by SignOut.
    /// </summary>
    public bool isPlayerSignedIn;
    public string playerName;

    public LeaderboardScoreData gameOverLeaderboardData;
    public LeaderboardScoreData leaderboardTop15Data;
    public string[] gameOverNames;
    public string[] leaderboardTopNames;

    public void SignIn()
    {
        PlayGamesPlatform.Instance.Authenticate(success =>
        {
            // The result is stored whether or not sign-in succeeded.
            isPlayerSignedIn = success;
            if (success)
            {
                playerName = PlayGamesPlatform.Instance.GetUserDisplayName();
                // An event with no subscribers is null, so it is checked before it is raised.
                if (loginSucessfull != null)
                {
                    loginSucessfull();
                }
            }
            else
            {
                if (loginFailed != null)
                {
                    loginFailed();
                }
            }
        });
    }

    public void SignOut()
    {
        PlayGamesPlatform.Instance.SignOut();
        isPlayerSignedIn = false;
        playerName = string.Empty;
    }

    string GetLeaderboardIdForLevel(int level)
    {
        // For example, level 3 maps to "dungeon_3".
        return "dungeon_" + level;
    }

    // five rows around the player
    public void GameOverSendDataToLeaderboardAndGetResults(int score, int level)
    {
        string leaderboardId = GetLeaderboardIdForLevel(level);
        PlayGamesPlatform.Instance.ReportScore(score, leaderboardId, reported =>
        {
            if (!reported)
            {
                // A failed report ends the chain silently: no scores are loaded and no event is
                // raised.
                return;
            }
            PlayGamesPlatform.Instance.LoadScores(leaderboardId, LeaderboardStart.PlayerCentered, 5, LeaderboardTimeSpan.AllTime, data =>
            {
                if (data.PlayerScore == null)
                {
                    return;
                }
                // A rank of 0 is treated as a hidden account. Nothing is stored, and only the
                // hidden-account event is raised.
                if (data.PlayerScore.rank == 0)
                {
                    if (loadingGameOverDataFailedBecauseOfHiddenAccount != null)
                    {
                        loadingGameOverDataFailedBecauseOfHiddenAccount();
                    }
                    return;
                }
                // The data and names are stored before the event, so handlers can read them.
                gameOverLeaderboardData = data;
                gameOverNames = data.UserNames;
                if (downloadingGameOverLeaderboardDataSuccessful != null)
                {
                    downloadingGameOverLeaderboardDataSuccessful();
                }
            });
        });
    }

    // the top 15 of the day (0) or of the week (1)
    public void GetLeaderboardScores(int level, int zeroForDayAndOneForWeek)
    {
        // Any value other than 0 selects the weekly board.
        LeaderboardTimeSpan timeSpan = zeroForDayAndOneForWeek == 0 ? LeaderboardTimeSpan.Daily : LeaderboardTimeSpan.Weekly;
        PlayGamesPlatform.Instance.LoadScores(GetLeaderboardIdForLevel(level), LeaderboardStart.TopScores, 15, timeSpan, data =>
        {
            if (data.PlayerScore == null)
            {
                // With no player score, the previous top-15 data stays as it was and no event is
                // raised.
                return;
            }
            leaderboardTop15Data = data;
            leaderboardTopNames = data.UserNames;
            if (downloadingLeaderboardDataSuccessful != null)
            {
                downloadingLeaderboardDataSuccessful();
            }
        });
    }
}
