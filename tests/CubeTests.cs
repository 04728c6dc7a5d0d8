/*
 * Plays the cube round by reading the spoken cues the game prints: a start cue, the starting face,
 * then ten to fifteen turn directions. The test replays the turns with its own cycle table and
 * compares the end face with CubeMaster.position. It then answers the first two questions right
 * and the rest wrong. A second test forces the question counter to check the realistic speed
 * steps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The cube round: spoken cues, the face they end on, the face buttons and the result.</summary>
public class CubeTests
{
    /// <summary>
    /// The index is the face number CubeMaster uses, 1 to 6; index 0 is unused, so the names line
    /// up with those numbers.
    /// </summary>
    static readonly string[] Faces = { null, "top", "bottom", "left", "right", "back", "front" };

    /// <summary>The turn cycles: left 1→3→2→4→1, front 1→6→2→5→1, right and back their inverses.</summary>
    static int Turn(int face, string direction)
    {
        // Left and right move through top, left, bottom, right; front and back move through top,
        // front, bottom, back. Left and front step one place forward, while right and back step
        // three, which is one place back. For example, face 1 turned left gives 3 (left), and
        // turned right gives 4 (right).
        int[] cycle = direction == "left" || direction == "right" ? new[] { 1, 3, 2, 4 } : new[] { 1, 6, 2, 5 };
        int at = System.Array.IndexOf(cycle, face);
        // Faces outside the cycle, such as back and front for a left or right turn, stay put.
        if (at < 0) return face;
        return cycle[(at + (direction == "left" || direction == "front" ? 1 : 3)) % 4];
    }

    [Fact]
    public void CuesTurnTheCubeAndTheFaceButtonsScoreTheRound()
    {
        using var game = new Game();
        game.Run("click btnCube", "pick firstDrop 2", "pick secondDrop 1");
        string printed = game.Run("click startModule");
        for (int question = 0; question < 5; question++)
        {
            printed += game.WaitFor("btnTop: button");
            // Cues come from the Sound: lines in everything printed since the previous answer, so
            // printed carries over the output of that click.
            List<string> cues = printed.Split('\n').Where(line => line.StartsWith("Sound: ")).Select(line => line.Substring(7).Trim()).ToList();
            Assert.Equal("start", cues[0]);
            int face = System.Array.IndexOf(Faces, cues[1]);
            Assert.InRange(face, 1, 6);
            Assert.InRange(cues.Count - 2, 10, 15);
            foreach (string direction in cues.Skip(2))
            {
                Assert.Contains(direction, new[] { "left", "right", "back", "front" });
                face = Turn(face, direction);
            }
            Assert.Equal(face, CubeMaster.instance.position);

            // The first two answers are right, the others wrong.
            string answer = question < 2 ? Faces[face] : Faces[face % 6 + 1];
            printed = game.Run("click btn" + char.ToUpper(answer[0]) + answer.Substring(1));
        }
        Assert.True(game.Shows("ResultText: Correct answers: / 2 out of 5 / 40.00%"));
        Assert.Contains("\"delay\":\"0\",\"question\":\"5\",\"percantage\":\"40.00\"", game.ReadFile("cubeScores.txt"));
    }

    [Fact]
    public void RealisticSpeedDropsAtTheTenthTwentiethTwentyFifthAndThirtiethAnswer()
    {
        using var game = new Game();
        game.Run("click btnCube", "toggle Toggle", "click startModule");
        var speeds = new List<float>();
        foreach (int counter in new[] { 9, 19, 24, 29 })
        {
            game.WaitFor("btnTop: button");
            // Setting the counter just before a click makes that click the tenth, twentieth,
            // twenty-fifth or thirtieth answer, where the speed steps to 0.5, 0.3, 0 and -1.0.
            CubeMaster.instance.question_counter = counter;
            game.Run("click btnTop");
            speeds.Add(CubeMaster.instance.speed);
        }
        Assert.Equal(new[] { 0.5f, 0.3f, 0f, -1.0f }, speeds);
        // After the thirtieth answer the round ends; only the result prefix is checked, because
        // the score depends on where btnTop happened to be right.
        Assert.StartsWith("ResultText: Correct answers: / ", game.Show().Split('\n').First(line => line.StartsWith("ResultText")));
        Assert.Contains("\"delay\":\"Realistic\",\"question\":\"30\"", game.ReadFile("cubeScores.txt"));
    }
}
