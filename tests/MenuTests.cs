/*
 * Drives the main menu. Starting a player wraps a bare JSON array score file as items and creates
 * empty files for the other modules. Module buttons either open GamePlay or go to the Store, and
 * the escape key shows the exit popup. The screen timeout is also held off across scene loads.
 * Store.AnswerPaid is static, so it is reset in a finally block, and later tests never see a paid
 * answer.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The main menu, buying, the exit popup, the awake screen and the back guard.</summary>
public class MenuTests
{
    [Fact]
    public void MenuMakesTheScoreFilesAndOpensAModulesSettings()
    {
        // A Player is built directly here without Game, so this folder is made and deleted by hand
        // and its output is discarded.
        string dir = Path.Combine(Path.GetTempPath(), "menu-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "cubeScores.txt"), "[{\"date\":\"1/2/2020\",\"delay\":\"1\",\"question\":\"5\",\"percantage\":\"80.00\"}]");
        new Player(dir, TextWriter.Null);

        // An existing bare array is kept unchanged inside the items wrapper, and each missing
        // module file is created empty.
        Assert.Equal("{\"items\":[{\"date\":\"1/2/2020\",\"delay\":\"1\",\"question\":\"5\",\"percantage\":\"80.00\"}]}", File.ReadAllText(Path.Combine(dir, "cubeScores.txt")));
        foreach (string module in new[] { "rms", "concentration", "visual", "spatial", "perceptual" })
            Assert.Equal("{\"items\":[]}", File.ReadAllText(Path.Combine(dir, module + "Scores.txt")));
        Directory.Delete(dir, true);

        using var game = new Game();
        game.Run("click btnCube");
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.True(game.Shows("bgImage: image cubeBackground"));
        Assert.True(game.Shows("firstOptionText: Delay"));
    }

    [Fact]
    public void UnpaidModuleStaysLockedAndAPaidOneOpens()
    {
        using var game = new Game();
        // Without a purchase flag in PlayerPrefs the store is asked, a refusal is printed and the
        // scene stays on the menu.
        Assert.Contains("Store: rmsGame not paid", game.Run("click btnRms"));
        Assert.Equal("MainScreen", Host.SceneName);
        Assert.True(game.Shows("buyRms: button"));
        Assert.Equal(0, PlayerPrefs.GetInt("rmsGame"));
        try
        {
            Store.AnswerPaid = true;
            game.Run("click btnRms");
        }
        finally
        {
            Store.AnswerPaid = false;
        }
        // A paid answer sets the rmsGame flag to 1 and hides the buy button, but that click does
        // not open the module; the next click does.
        Assert.Equal(1, PlayerPrefs.GetInt("rmsGame"));
        Assert.False(game.Shows("buyRms: button"));
        Assert.True(game.Shows("buyConcentration: button"));
        game.Run("click btnRms");
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.True(game.Shows("bgImage: image rmsBackground"));

        // Typed straight after a screen loads, a click meets the menu as it is shown.
        using var bought = new Game("visualGame=1");
        // All three commands go in one Run. The second btnVisual comes right after the menu
        // reloads and still opens the module with no store query, since visualGame=1 is preset.
        string printed = bought.Run("click btnVisual", "click back", "click btnVisual");
        Assert.DoesNotContain("Store:", printed);
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.True(bought.Shows("bgImage: image visualBackground"));
    }

    [Fact]
    public void BackKeyShowsTheExitPopupAndRatingMovesItsButtons()
    {
        using var game = new Game();
        Assert.False(game.Shows("btnContinue: button"));
        game.Run("key escape");
        Assert.True(game.Shows("btnContinue: button"));
        Assert.True(game.Shows("RateText: Do you like the game? Rate it!"));
        game.Run("click btnContinue");
        Assert.False(game.Shows("btnContinue: button"));

        // The rate link prints a market URL to open.
        game.Run("key escape");
        Assert.Contains("OpenURL market://details?id=", game.Run("click RateApplication"));
        game.Run("click btnExit");
        Assert.True(Host.QuitRequested);

        // Restart reuses the same data folder, so the rating recorded before survives. The popup
        // then opens without the rate prompt, and its button group sits at y -35.
        game.Restart();
        game.Run("key escape");
        Assert.False(game.Shows("RateText: Do you like the game? Rate it!"));
        Assert.Equal(-35f, GameObject.Find("btnGroup").transform.localPosition.y);
    }

    [Fact]
    public void ScreenStaysAwakeAcrossSceneLoads()
    {
        using var game = new Game();
        // The screen is kept awake from the start, and again after a scene load, with a
        // DisableScreenTimeout component among the new roots.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        game.Run("click btnCube");
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.Contains(Host.Roots, root => root.GetComponent<DisableScreenTimeout>() != null);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }
}
