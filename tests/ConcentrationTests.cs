/*
 * Plays the concentration round through the command-driven Game harness. Each answer is chosen by
 * comparing the previous and current triangle under the two rules the generator holds in
 * curQuestions. The second test writes the rules and triangles into the generator before each
 * click, to pin down which button scores. The first triangle of a set has nothing to compare with,
 * so only the middle button answers it.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The concentration round: the rules, the triangles, the three answers, the sets and the result.</summary>
public class ConcentrationTests
{
    /// <summary>
    /// Rule 0 compares orientation, rule 1 colour, and any other value the number of dots, matching
    /// the three first-question wordings.
    /// </summary>
    static bool Holds(int rule, Triangle previous, Triangle current) =>
        rule == 0 ? previous.rotation == current.rotation : rule == 1 ? previous.color == current.color : previous.dots == current.dots;

    [Fact]
    public void RightAnswersThroughEverySetGiveAFullScoreWithTimeAndReaction()
    {
        using var game = new Game("concentrationGame=1");
        game.Run("click btnConcentration", "click startModule");
        // Five sets of ten questions give the 50 out of 50 the result line expects and the 5-10
        // set_question entry.
        for (int set = 0; set < 5; set++)
        {
            Assert.Matches("firstQuestion: Same (orientation|color|number of dots) with previous one", game.Show());
            Assert.False(game.Shows("btnMid: button"));
            // The answer buttons appear within six seconds of game time, with btnUp not
            // interactable because the set's first triangle has no previous one.
            game.WaitFor("btnUp: button (not interactable)", 6f);
            for (int question = 0; question < 10; question++)
            {
                TriangleQuestionGenerator generator = TriangleQuestionGenerator.instance;
                Assert.Matches("Triangle: sprite dots[0-4], (red|cyan|yellow|green), rotation (0|90|180|270)", game.Show());
                // A fully transparent previous triangle marks the first of a set, which takes
                // btnMid. Otherwise btnUp answers the first rule and btnBottom the second, with
                // the first rule winning when both hold; btnMid answers when neither holds.
                string answer = generator.prevTriangle.color == new Color(0, 0, 0, 0) ? "btnMid"
                    : Holds(generator.curQuestions[0], generator.prevTriangle, generator.curTriangle) ? "btnUp"
                    : Holds(generator.curQuestions[1], generator.prevTriangle, generator.curTriangle) ? "btnBottom" : "btnMid";
                game.Run("click " + answer);
            }
        }
        // Multiline lets ^ and $ match the ResultText line inside the whole screen, and \r? allows
        // Windows line ends. Time and reaction vary, so only their digit format is checked.
        Assert.Matches(new Regex("^ResultText: 50 out of 50 / 100.00% / 0 minutes [0-9]+ seconds /  Reaction time: [0-9.]+\r?$", RegexOptions.Multiline), game.Show());
        Assert.Contains("\"set_question\":\"5-10\"", game.ReadFile("concentrationScores.txt"));
    }

    [Fact]
    public void FirstTriangleTakesOnlyMiddleAndAnAnswerScoresOnlyWhenItsRuleHolds()
    {
        using var game = new Game("concentrationGame=1");
        game.Run("click btnConcentration", "click startModule");
        game.WaitFor("btnUp: button (not interactable)", 6f);
        // A click on a non-interactable button prints a refusal instead of answering.
        Assert.Contains("btnUp is not interactable", game.Run("click btnUp"));
        game.Run("click btnMid");
        // The middle answer to the first triangle scores one.
        Assert.Equal(1, ConcentrationMaster.instance.correctAnswers);

        // Rules: orientation first, dots second. The dots match, the orientation does not.
        var scores = new System.Collections.Generic.List<int>();
        // Each pass writes the rules and triangles again, because a click moves the generator on.
        // Rotation 0 against 90 breaks the orientation rule, while 1 dot against 1 keeps the dots
        // rule, so only btnBottom adds a point: 1, 1, 2.
        foreach (string answer in new[] { "btnMid", "btnUp", "btnBottom" })
        {
            TriangleQuestionGenerator generator = TriangleQuestionGenerator.instance;
            generator.curQuestions[0] = 0;
            generator.curQuestions[1] = 2;
            generator.prevTriangle = new Triangle { dots = 1, color = Color.red, rotation = 0 };
            generator.curTriangle = new Triangle { dots = 1, color = Color.cyan, rotation = 90 };
            game.Run("click " + answer);
            scores.Add(ConcentrationMaster.instance.correctAnswers);
        }
        Assert.Equal(new[] { 1, 1, 2 }, scores);

        // Neither rule holds: only the middle answer scores.
        scores.Clear();
        // Dots and rotation both differ here, so the orientation and dots rules set above both
        // fail and only btnMid raises the count: 2, 2, 3.
        foreach (string answer in new[] { "btnUp", "btnBottom", "btnMid" })
        {
            TriangleQuestionGenerator.instance.prevTriangle = new Triangle { dots = 1, color = Color.red, rotation = 0 };
            TriangleQuestionGenerator.instance.curTriangle = new Triangle { dots = 2, color = Color.red, rotation = 90 };
            game.Run("click " + answer);
            scores.Add(ConcentrationMaster.instance.correctAnswers);
        }
        Assert.Equal(new[] { 2, 2, 3 }, scores);
    }
}
