/*
 * Checks each module's settings screen. Dropdown picks are saved and restored across a restart.
 * The realistic toggle locks the dropdowns on fixed values, and turning it off brings the manual
 * picks back. Start hands the values to the module's master. The back key leaves at once before a
 * round but needs five presses during one. Bought presets every purchase flag, so all modules open
 * without the store.
 */
using UnityEngine;
using Xunit;

/// <summary>The settings screen of each module and the back guard around a round.</summary>
public class SettingsTests
{
    static readonly string[] Bought = { "rmsGame=1", "concentrationGame=1", "visualGame=1", "spatialGame=1", "perceptualGame=1" };

    [Fact]
    public void PicksAreSavedRestoredAndHandedToTheMaster()
    {
        using var game = new Game();
        // Picks are option indexes: firstDrop 1 is 0.5 seconds and secondDrop 2 is 10 questions,
        // as the master's values confirm.
        game.Run("click btnCube", "pick firstDrop 1", "pick secondDrop 2", "click startModule");
        Assert.Equal(0.5f, CubeMaster.instance.speed);
        Assert.Equal(10, CubeMaster.instance.number_of_questions);
        Assert.True(CubeMaster.instance.isStarted);
        Assert.Contains(Host.Roots, root => root.GetComponent<CubeGenerator>() != null);

        // Restart keeps the data folder, so the saved picks come back as the dropdowns' shown
        // values.
        game.Restart();
        game.Run("click btnCube");
        Assert.True(game.Shows("firstDrop: 0.5 seconds [1 seconds | 0.5 seconds | 0 seconds]"));
        Assert.True(game.Shows("secondDrop: 10 questions [1 questions | 5 questions | 10 questions | 15 questions | 20 questions | 30 questions]"));

        // Turning realistic on shows 0 seconds on firstDrop and locks it; turning it off shows the
        // saved 0.5 seconds again.
        game.Run("toggle Toggle");
        Assert.True(game.Shows("firstDrop: 0 seconds [1 seconds | 0.5 seconds | 0 seconds] (not interactable)"));
        Assert.Contains("firstDrop is not interactable", game.Run("pick firstDrop 0"));
        game.Run("toggle Toggle");
        Assert.True(game.Shows("firstDrop: 0.5 seconds [1 seconds | 0.5 seconds | 0 seconds]"));

        // A realistic start gives the master speed 1.0 and 30 questions, whatever the dropdowns
        // showed.
        game.Run("toggle Toggle", "click startModule");
        Assert.True(CubeMaster.instance.isRealistic);
        Assert.Equal(1.0f, CubeMaster.instance.speed);
        Assert.Equal(30, CubeMaster.instance.number_of_questions);

        game.Restart();
        game.Run("click btnCube");
        // The toggle state is saved too: after a restart it is on and the question dropdown stays
        // locked on 30.
        Assert.True(game.Shows("Toggle: on"));
        Assert.True(game.Shows("secondDrop: 30 questions [1 questions | 5 questions | 10 questions | 15 questions | 20 questions | 30 questions] (not interactable)"));
        game.Run("toggle Toggle");
        // Turning realistic off again restores the manual 0.5 seconds pick kept from before.
        Assert.True(game.Shows("firstDrop: 0.5 seconds [1 seconds | 0.5 seconds | 0 seconds]"));

        game.Run("click scores");
        Assert.Equal("Scores", Host.SceneName);
        // Back from scores goes to the menu, and reopening cube then clicking back also returns to
        // the menu.
        game.Run("click backButton", "click btnCube", "click back");
        Assert.Equal("MainScreen", Host.SceneName);
    }

    /// <summary>
    /// Each row gives the realistic values shown on the dropdowns; only visual and perceptual have
    /// a third dropdown.
    /// </summary>
    [Theory]
    [InlineData("btnRms", "firstDrop: 0.13 seconds", "secondDrop: 25 questions", null)]
    [InlineData("btnConcentration", "firstDrop: 10 sets", "secondDrop: 40 questions", null)]
    [InlineData("btnVisual", "firstDrop: 25 seconds", "secondDrop: 2 sets", "thirdDrop: Three")]
    [InlineData("btnSpatial", "firstDrop: 1.5 seconds", "secondDrop: 30 questions", null)]
    [InlineData("btnPerceptual", "firstDrop: 2.5 seconds", "secondDrop: 20 questions", "thirdDrop: 3")]
    public void RealisticForcesEachModulesPicksAndStartHandsThemOn(string module, string first, string second, string third)
    {
        using var game = new Game(Bought);
        game.Run("click " + module, "toggle Toggle");
        string shown = game.Show();
        // The trailing bracket makes the match the selected value, which is printed just before
        // the option list.
        Assert.Contains(first + " [", shown);
        Assert.Contains(second + " [", shown);
        if (third != null) Assert.Contains(third + " [", shown);
        else Assert.DoesNotContain("thirdDrop", shown);

        game.Run("click startModule");
        switch (module)
        {
            case "btnRms":
                Assert.Equal((0.13f, 25, true, true), (RmsMaster.instance.speed, RmsMaster.instance.number_of_questions, RmsMaster.instance.isRealistic, RmsMaster.instance.isStarted));
                break;
            case "btnConcentration":
                Assert.Equal((10, 40, true, true), (ConcentrationMaster.instance.sets, ConcentrationMaster.instance.number_of_questions, ConcentrationMaster.instance.isRealistic, ConcentrationMaster.instance.isStarted));
                break;
            case "btnVisual":
                Assert.Equal((25, 2, "Three", true), (VisualMaster.instance.delay, VisualMaster.instance.sets, VisualMaster.instance.colorMix, VisualMaster.instance.isRealistic));
                break;
            case "btnSpatial":
                Assert.Equal((1.5f, 30, true), (SpatialMaster.instance.delay, SpatialMaster.instance.number_of_questions, SpatialMaster.instance.isRealistic));
                break;
            case "btnPerceptual":
                Assert.Equal((2.5f, 20, 3, true), (PerceptualMaster.instance.speed, PerceptualMaster.instance.number_of_questions, PerceptualMaster.instance.number_of_numbers_to_show, PerceptualMaster.instance.isRealistic));
                break;
        }
    }

    [Fact]
    public void BackBeforeAStartLeavesAndDuringARoundOnlyTheFifthPressReloads()
    {
        using var game = new Game();
        // Before a start the escape key goes straight back to the menu.
        game.Run("click btnCube", "key escape");
        Assert.Equal("MainScreen", Host.SceneName);

        // During a round four presses leave the cube generator in place; the fifth reloads
        // GamePlay without it, on the settings screen.
        game.Run("click btnCube", "click startModule", "key escape", "key escape", "key escape", "key escape");
        Assert.Contains(Host.Roots, root => root.GetComponent<CubeGenerator>() != null);
        game.Run("key escape");
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.DoesNotContain(Host.Roots, root => root.GetComponent<CubeGenerator>() != null);
        Assert.True(game.Shows("startModule: button"));
    }
}
