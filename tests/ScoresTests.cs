/*
 * Opens the concentration scores page over a preset two-entry history. It checks the column
 * titles, the row order, the turn of the order button, the leaderboard buttons and both ways back
 * to the menu. Entries show first in file order; each order click reverses them and turns the
 * button by 180 degrees.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The scores page: a module's history, its order, the leaderboards and the way back.</summary>
public class ScoresTests
{
    [Fact]
    public void HistoryShowsWithTitlesInvertsAndLeadsBack()
    {
        using var game = new Game("concentrationGame=1");
        File.WriteAllText(Path.Combine(game.Dir, "concentrationScores.txt"),
            "{\"items\":[{\"date\":\"1/2/2020\",\"set_question\":\"5-10\",\"reaction\":\"1.25\",\"percantage\":\"80.00\"},"
            + "{\"date\":\"3/4/2021\",\"set_question\":\"Realistic\",\"reaction\":\"0.90\",\"percantage\":\"96.00\"}]}");
        game.Run("click btnConcentration", "click scores");
        string shown = game.Show();
        // For concentration the columns are reaction, set-questions and percentage, in that order.
        Assert.Contains("First: Reaction\nSecond: Set-Questions\nThird: Percentage\n", shown);
        string first = "Date: 1/2/2020\nFirst: 1.25\nSecond: 5-10\nThird: 80.00\n";
        string second = "Date: 3/4/2021\nFirst: 0.90\nSecond: Realistic\nThird: 96.00\n";
        Assert.Contains(first + second, shown);

        game.Run("click butnListOrder");
        Assert.Contains(second + first, game.Show());
        Assert.Equal(180f, GameObject.Find("butnListOrder").transform.rotation.eulerAngles.z);
        game.Run("click butnListOrder");
        Assert.Contains(first + second, game.Show());
        Assert.Equal(0f, GameObject.Find("butnListOrder").transform.rotation.eulerAngles.z);

        // A score posted here is printed by both leaderboard buttons, whose names differ only in
        // case.
        PlayGamesScript.AddScoreToLeaderboard("CONCENTRATION_LEADERBOARD_ID", 90);
        Assert.Contains("CONCENTRATION_LEADERBOARD_ID: 90", game.Run("click leaderBoard"));
        Assert.Contains("CONCENTRATION_LEADERBOARD_ID: 90", game.Run("click leaderboard"));

        game.Run("click backButton");
        Assert.Equal("MainScreen", Host.SceneName);
        // The escape key also leaves the scores page for the menu.
        game.Run("click btnConcentration", "click scores", "key escape");
        Assert.Equal("MainScreen", Host.SceneName);
    }
}
