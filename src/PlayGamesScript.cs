using UnityEngine;

/// <summary> Posts scores to the module leaderboards and shows them, through the platform's leaderboard service </summary>
public static class PlayGamesScript
{
    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        Social.ReportScore(score, leaderboardId, success => { });
    }

    public static void ShowLeaderboardsUI()
    {
        Social.ShowLeaderboardUI();
    }
}
