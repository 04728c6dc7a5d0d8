/*
 * Builds each module's result screen from master fields set by hand, without playing a round. It
 * checks the text shown, the JSON entry saved for today, the leaderboard post and the return to
 * settings. Each case opens the module's settings scene, writes the master's fields directly, then
 * instantiates the result canvas. Going back must destroy that master and put a new one tagged
 * GameMaster in its place.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The result screen of each module, from master state as a round leaves it.</summary>
public class ResultTests
{
    /// <summary>
    /// The posted values scale the shown figure. RMS posts 350 from an average of 3.5,
    /// concentration 100 from a reaction of 1.00, visual 7500 from 75%, and spatial 6000 from 60%.
    /// Cube, the 90% concentration case and perceptual post nothing.
    /// </summary>
    [Theory]
    [InlineData("cube", "ResultText: Correct answers: / 7 out of 10 / 70.00%", "{\"date\":\"*\",\"delay\":\"0.5\",\"question\":\"10\",\"percantage\":\"70.00\"}", null, 0L)]
    [InlineData("rms", "ResultText: Average: 3.5", "{\"date\":\"*\",\"delay\":\"Realistic\",\"question\":\"25\",\"average\":\"3.50\"}", "RMS_LEADERBOARD_ID", 350L)]
    [InlineData("concentration", "ResultText: 19 out of 20 / 95.00% / 0 minutes 30 seconds /  Reaction time: 1.00", "{\"date\":\"*\",\"set_question\":\"Realistic\",\"reaction\":\"1.00\",\"percantage\":\"95.00\"}", "CONCENTRATION_LEADERBOARD_ID", 100L)]
    [InlineData("concentration90", "ResultText: 18 out of 20 / 90.00% / 2 minutes 0 seconds /  Reaction time: 5.48", "{\"date\":\"*\",\"set_question\":\"Realistic\",\"reaction\":\"5.48\",\"percantage\":\"90.00\"}", null, 0L)]
    [InlineData("visual", "ResultText: 30 out of 40 / 75.00", "{\"date\":\"*\",\"delay\":\"Realistic\",\"sets\":\"-\",\"percantage\":\"75.00\"}", "VISUAL_LEADERBOARD_ID", 7500L)]
    [InlineData("spatial", "ResultText: Correct answers: / 3 out of 5 / 60.00%", "{\"date\":\"*\",\"delay\":\"Realistic\",\"question\":\"5\",\"percantage\":\"60.00\"}", "SPATIAL_LEADERBOARD_ID", 6000L)]
    [InlineData("perceptual", "ResultText: Correct answers: / 6 out of 12 / 50.00%", "{\"date\":\"*\",\"delay\":\"2\",\"question\":\"3-5\",\"percantage\":\"50.00\"}", null, 0L)]
    public void ResultShowsSavesPostsAndGoesBackToAFreshSettingsScreen(string setup, string text, string entry, string board, long posted)
    {
        using var game = new Game("rmsGame=1", "concentrationGame=1", "visualGame=1", "spatialGame=1", "perceptualGame=1");
        // Trailing 9s and 0s are stripped so concentration90 opens the concentration module; the
        // other names end in neither.
        string module = setup.TrimEnd('9', '0');
        game.Run("click btn" + char.ToUpper(module[0]) + module.Substring(1), "show");
        // This master is held so the end can check it was destroyed; a destroyed object compares
        // equal to null.
        GameObject master = GameObject.FindGameObjectWithTag("GameMaster");
        switch (setup)
        {
            case "cube":
                (CubeMaster.instance.correctAnswers, CubeMaster.instance.number_of_questions, CubeMaster.instance.speed) = (7, 10, 0.5f);
                break;
            case "rms":
                (RmsMaster.instance.correctDigits, RmsMaster.instance.number_of_questions, RmsMaster.instance.isRealistic) = (new List<int> { 3, 4 }, 25, true);
                break;
            case "concentration":
            case "concentration90":
                ConcentrationMaster c = ConcentrationMaster.instance;
                (c.sets, c.number_of_questions, c.isRealistic, c.startTime) = (2, 10, true, Time.time - (setup == "concentration" ? 30.004f : 119.604f));
                c.correctAnswers = setup == "concentration" ? 19 : 18;
                break;
            case "visual":
                (VisualMaster.instance.sets, VisualMaster.instance.correctAnswers, VisualMaster.instance.isRealistic) = (2, 30, true);
                break;
            case "spatial":
                (SpatialMaster.instance.correctAnswers, SpatialMaster.instance.number_of_questions, SpatialMaster.instance.isRealistic) = (3, 5, true);
                break;
            case "perceptual":
                PerceptualMaster p = PerceptualMaster.instance;
                (p.correctAnswers, p.number_of_questions, p.speed, p.number_of_numbers_to_show) = (6, 3, 2f, 5);
                break;
        }
        Object.Instantiate(Scenes.ResultCanvas);

        Assert.True(game.Shows(text), game.Show());
        // The date is day/month/year without leading zeros, replacing the * in each expected
        // entry.
        string today = System.DateTime.Today.Day + "/" + System.DateTime.Today.Month + "/" + System.DateTime.Today.Year;
        Assert.Equal("{\"items\":[" + entry.Replace("*", today) + "]}", game.ReadFile(module + "Scores.txt"));
        // Social.boards maps a board id to the scores posted to it.
        if (board == null) Assert.Empty(Social.boards);
        else Assert.Equal(new[] { posted }, Social.boards[board]);

        game.Run("click goBack");
        Assert.True(game.Shows("startModule: button"));
        Assert.False(game.Shows(text));
        // The old master is gone after going back, and a new one tagged GameMaster has taken its
        // place.
        Assert.True(master == null);
        Assert.NotNull(GameObject.FindGameObjectWithTag("GameMaster"));
    }
}
