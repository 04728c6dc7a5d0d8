/*
 * Plays the spatial and perceptual rounds with game time stepped by wait commands. Spatial shows
 * one place image for the picked delay, then the number buttons. Perceptual shows four clocks,
 * records a correct label for each in correctAnswerList, and brings up the buttons after the
 * picked speed. The last test builds a lone clock and checks the label wrap, the hidden labels,
 * the recorded answer and the colours.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The spatial and perceptual rounds, and the clock they rest on.</summary>
public class SpatialPerceptualTests
{
    /// <summary>
    /// Button name suffixes: index n names the button for the number n + 1.
    /// </summary>
    static readonly string[] Numbers = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten" };

    [Fact]
    public void SpatialRoundShowsAPlaceForTheDelayAndScoresTheAnswers()
    {
        using var game = new Game("spatialGame=1");
        // firstDrop 1 is a 0.5 second delay and secondDrop 1 is five questions, as the saved entry
        // confirms.
        game.Run("click btnSpatial", "pick firstDrop 1", "pick secondDrop 1", "click startModule");
        for (int question = 1; question <= 5; question++)
        {
            string shown = game.Show();
            int answer = SpatialMaster.instance.currentAnswer;
            Assert.Equal(question, SpatialMaster.instance.question_counter);
            Assert.Contains("place" + answer + ": sprite place" + answer + ", white, rotation 0", shown);
            Assert.DoesNotContain("btnOne", shown);
            // At 0.4 seconds the place is still up; the next 0.1 reaches the 0.5 second delay and
            // swaps it for the buttons.
            game.Run("wait 0.4");
            Assert.DoesNotContain("btnOne", game.Show());
            game.Run("wait 0.1");
            shown = game.Show();
            Assert.Contains("btnOne: button", shown);
            Assert.DoesNotContain("place", shown);
            // Answers one to three are right; after that answer % 10 names a different button (10
            // wraps to One), so the score is 3 of 5.
            game.Run("click btn" + Numbers[question <= 3 ? answer - 1 : answer % 10]);
        }
        Assert.True(game.Shows("ResultText: Correct answers: / 3 out of 5 / 60.00%"));
        Assert.Contains("\"delay\":\"0.5\",\"question\":\"5\",\"percantage\":\"60.00\"", game.ReadFile("spatialScores.txt"));
    }

    [Fact]
    public void RealisticSpatialDelayDropsAfterTheTenthAndTwentiethQuestion()
    {
        using var game = new Game("spatialGame=1");
        game.Run("click btnSpatial", "toggle Toggle", "click startModule");
        var delays = new System.Collections.Generic.List<float>();
        // Clicks made at counters 9, 10 and 20 leave the delay at 1.5, then 1.0, then 0.5.
        foreach (int counter in new[] { 9, 10, 20 })
        {
            game.WaitFor("btnOne: button");
            SpatialMaster.instance.question_counter = counter;
            game.Run("click btnOne");
            delays.Add(SpatialMaster.instance.delay);
        }
        Assert.Equal(new[] { 1.5f, 1.0f, 0.5f }, delays);
    }

    [Fact]
    public void PerceptualRoundShowsFourClocksAndScoresEachAnswer()
    {
        using var game = new Game("perceptualGame=1");
        // firstDrop 3 gives a 2 second speed and thirdDrop 2 five shown labels, while secondDrop
        // keeps its default of one question; the saved 1-5 is questions then labels.
        game.Run("click btnPerceptual", "pick firstDrop 3", "pick thirdDrop 2", "click startModule");
        string[] clocks = game.Show().Split('\n').Where(line => line.StartsWith("clock")).ToArray();
        Assert.Equal(4, clocks.Length);
        foreach (string clock in clocks)
            Assert.Matches("^clock[1-4]: (circle|rectangle), (black|white), labels( [1-8_]){8}, hand (0|45|90|135|180|225|270|315)$", clock);
        // The labels field lists eight slots, with _ for a hidden one, so five slots in each clock
        // carry a number.
        Assert.All(clocks, clock => Assert.Equal(5, clock.Split("labels ")[1].Split(',')[0].Split(' ').Count(label => label != "_")));
        Assert.Equal(4, PerceptualMaster.instance.correctAnswerList.Count);

        // At 1.9 seconds the clocks remain; at 2.0 the buttons replace them.
        game.Run("wait 1.9");
        Assert.False(game.Shows("btnOne: button"));
        game.Run("wait 0.1");
        Assert.True(game.Shows("btnOne: button"));
        Assert.DoesNotContain("clock", game.Show());
        var answers = PerceptualMaster.instance.correctAnswerList.ToArray();
        for (int i = 0; i < 4; i++)
        {
            Assert.True(game.Shows("btnOne: button"));
            // The first three answers are right; answers[3] % 8 names a different button (8 wraps
            // to One), giving 3 of 4.
            game.Run("click btn" + Numbers[i < 3 ? answers[i] - 1 : answers[i] % 8]);
        }
        Assert.True(game.Shows("ResultText: Correct answers: / 3 out of 4 / 75.00%"));
        Assert.Contains("\"delay\":\"2\",\"question\":\"1-5\",\"percantage\":\"75.00\"", game.ReadFile("perceptualScores.txt"));
    }

    [Theory]
    [InlineData(true, 6, 3)]
    [InlineData(false, 1, 8)]
    public void ClockLabelsWrapHidesTheRestAndRecordsTheLabelAtTheHand(bool rectangle, int firstNumber, int shown)
    {
        using var game = new Game();
        // A bare master is made and set as the static instance, whose correctAnswerList receives
        // the clock's answer.
        PerceptualMaster master = new GameObject("master").AddComponent<PerceptualMaster>();
        PerceptualMaster.instance = master;
        master.number_of_numbers_to_show = shown;
        Clock clock = Scenes.ClockObject("clock", null);
        // A rectangle is given black and a circle white, the background colours checked at the
        // end.
        clock.Generate(rectangle, rectangle ? Color.black : Color.white, firstNumber, true);

        Transform face = (rectangle ? clock.Rectangle : clock.Circle).transform;
        Assert.True(face.gameObject.activeSelf);
        Assert.False((rectangle ? clock.Circle : clock.Rectangle).activeSelf);
        // Face children 2 to 9 are the eight label slots, each with a cover at child 0 and the
        // number text at child 1. Labels count on from the first number and wrap after 8, so a
        // first number of 6 gives 6, 7, 8, 1, 2, 3, 4, 5.
        var slots = Enumerable.Range(2, 8).Select(face.GetChild).ToArray();
        Assert.Equal(Enumerable.Range(0, 8).Select(i => ((firstNumber - 1 + i) % 8 + 1).ToString()), slots.Select(slot => slot.GetChild(1).GetComponent<TextMesh>().text));
        // 8 - shown slots show the cover with the number hidden, so eight shown hides none.
        Assert.Equal(8 - shown, slots.Count(slot => slot.GetChild(0).gameObject.activeSelf && !slot.GetChild(1).gameObject.activeSelf));

        // Child 10 is the hand, and slot i sits at z angle 360 - 45i (0 for slot 0), so the hand's
        // rotation picks the slot it points at.
        int[] angles = { 0, 315, 270, 225, 180, 135, 90, 45 };
        Transform pointed = slots[System.Array.IndexOf(angles, (int)face.GetChild(10).rotation.eulerAngles.z)];
        // With three shown, the pointed label is hidden, yet its number is still what the master
        // records.
        if (shown <= 5) Assert.False(pointed.GetChild(1).gameObject.activeSelf);
        Assert.Equal(new[] { int.Parse(pointed.GetChild(1).GetComponent<TextMesh>().text) }, master.correctAnswerList);

        // The frame and the label text take the colour opposite the background.
        Color frame = rectangle ? Color.white : Color.black, background = rectangle ? Color.black : Color.white;
        Assert.Equal(frame, face.GetChild(0).GetComponent<Renderer>().material.color);
        Assert.Equal(background, face.GetChild(1).GetComponent<Renderer>().material.color);
        Assert.Equal(rectangle ? Color.white : Color.black, slots[0].GetChild(1).GetComponent<TextMesh>().color);
    }
}
