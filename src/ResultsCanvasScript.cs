/*
 * Shows the end-of-game result for the module named in MainButtons.Module and records it. When the
 * canvas starts, fillText reads the finished run from that module's singleton master, stops it by
 * clearing isStarted, writes a summary into the first child Text, and passes the date plus three
 * display strings to saveScores. saveScores appends them as one record to that module's JSON list
 * under Application.persistentDataPath, creating the file as an empty list first if needed.
 * Realistic-mode runs are also posted to a Play Games leaderboard. goBack_onClick tears down the
 * canvas and game master and opens the module settings again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary> Class that is used to show the correct score after the game has ended and gmae result canvas is showed </summary>
public class ResultsCanvasScript : MonoBehaviour {
    /// <summary> Module settings manager prefab </summary>
    public GameObject ModuleSettingsManager;
	// Use this for initialization
	void Start () {
        // An unknown module string matches no branch, so nothing is shown or saved.
        fillText(MainButtons.Module);
	}

    /// <summary> Function to go on back pressed event </summary>
    public void goBack_onClick()
    {
        // Removes the result canvas and the object tagged GameMaster, then creates a fresh
        // settings manager so a new run can be set up. Unity applies Destroy at the end of the
        // frame, so the new instance briefly exists alongside the old ones.
        Destroy(this.gameObject);
        Destroy(GameObject.FindGameObjectWithTag("GameMaster"));
        Instantiate(ModuleSettingsManager);
    }

    /// <summary> Function that defines what is put into game result canvas as well as what is saved into the txt files </summary>
    /// <param name="moduleName"> which module is played </param>
    private void fillText(string moduleName)
    {
        // Each branch keeps the same order: stop the module, compute the score, show it, save the
        // history record, then post to the leaderboard only for realistic runs. The branch strings
        // must match MainButtons.Module exactly, including case.
        if (moduleName == "cube")
        {
            // Clearing isStarted on the shared master ends the run before its counters are read.
            CubeMaster.instance.isStarted = false;
            int number_of_questions = CubeMaster.instance.number_of_questions;
            int correct_answers = CubeMaster.instance.correctAnswers;
            // Example: 7 correct out of 10 gives 70, shown as "70.00%". With zero questions the
            // float division does not throw, and the resulting value is both displayed and saved.
            Percentage percentage = new Percentage(correct_answers, number_of_questions);
            // The summary goes into the first Text found on this object or its children.
            this.gameObject.GetComponentInChildren<Text>().text = "Correct answers:\n" + correct_answers + " out of " + number_of_questions + "\n" + percentage.getPercentage().ToString("f2") + "%";
            CubeScoreClass score = new CubeScoreClass();
            // The date is day/month/year from the device's local date, with no leading zeros,
            // stored as plain text.
            score.date = DateTime.Today.Day + "/" + DateTime.Today.Month + "/" + DateTime.Today.Year;
            // Realistic runs store the word "Realistic" in place of the speed, so the delay column
            // mixes words and numbers.
            if (CubeMaster.instance.isRealistic)
            {
                score.delay = "Realistic";
            }
            else
            {
                score.delay = CubeMaster.instance.speed.ToString();
            }
            score.question = number_of_questions.ToString();
            // ToString("f2") uses the current culture, so the decimal separator may be a comma on
            // some devices.
            score.percantage = percentage.getPercentage().ToString("f2");
            // Only these strings are passed on; saveScores builds its own record from them, so the
            // score object here just gathers the values.
            saveScores<CubeScoreClass>(score.date, score.delay, score.question, score.percantage, "/cubeScores.txt");
            if (CubeMaster.instance.isRealistic)
            {
                // Multiplying by 100 keeps two decimals in a long: 70.00 percent is sent as 7000,
                // and the cast truncates, so 66.666 becomes 6666.
                PlayGamesScript.AddScoreToLeaderboard("CUBE_LEADERBOARD_ID", (long)(percentage.getPercentage() * 100));
            }
        }
        else if (moduleName == "rms")
        {
            RmsMaster.instance.isStarted = false;
            // LINQ Average throws InvalidOperationException when correctDigits is empty, so an RMS
            // run must record at least one value before this screen appears. The on-screen average
            // uses default formatting, while the saved one is rounded to two decimals.
            this.gameObject.GetComponentInChildren<Text>().text = "Average: " + RmsMaster.instance.correctDigits.Average().ToString();
            RmsScoreClass score = new RmsScoreClass();
            score.question = RmsMaster.instance.number_of_questions.ToString();
            score.date = DateTime.Today.Day + "/" + DateTime.Today.Month + "/" + DateTime.Today.Year;
            // Average is computed again here and for the leaderboard; each call walks the whole
            // list.
            score.average = RmsMaster.instance.correctDigits.Average().ToString("f2");
            if (RmsMaster.instance.isRealistic)
            {
                score.delay = "Realistic";
            }
            else
            {
                score.delay = RmsMaster.instance.speed.ToString();
            }
            saveScores<RmsScoreClass>(score.date, score.delay, score.question, score.average, "/rmsScores.txt");
            if (RmsMaster.instance.isRealistic)
            {
                // Example: an average of 4.5 digits is posted as 450.
                PlayGamesScript.AddScoreToLeaderboard("RMS_LEADERBOARD_ID", (long)(RmsMaster.instance.correctDigits.Average() * 100));
            }
        }
        else if(moduleName == "concentration")
        {
            ConcentrationMaster.instance.isStarted = false;
            int sets = ConcentrationMaster.instance.sets;
            int number_of_questions = ConcentrationMaster.instance.number_of_questions;
            int correct_answers = ConcentrationMaster.instance.correctAnswers;
            // Elapsed seconds since startTime on Unity's scaled game clock.
            float timeTaken = Time.time - ConcentrationMaster.instance.startTime;
            // Seconds are rounded once and then split: 125.6 s rounds to 126, giving 2 minutes and
            // 6 seconds.
            string minutes = ((int)Math.Round(timeTaken) / 60).ToString();
            string seconds = ((int)Math.Round(timeTaken) % 60).ToString();
            // Five seconds per set are removed from the elapsed time, and the rest is spread over
            // every question. Example: 2 sets of 10 questions in 50 s gives (50 - 10) / 20 = 2.00
            // s per answer. An elapsed time under sets times five gives a negative result.
            float reactionTime = (timeTaken - sets * 5) / (sets * number_of_questions);
            // Values below 60 pass through unchanged; 60 or more wrap, for example 61.5 becomes
            // "1.50".
            string reaction = (reactionTime % 60).ToString("f2");
            // The whole is every question across all sets, so 18 correct out of 2 sets of 10 gives
            // 90.00 percent.
            Percentage percentage = new Percentage(correct_answers, number_of_questions * sets);
            this.gameObject.GetComponentInChildren<Text>().text = correct_answers + " out of " + (sets * number_of_questions) + "\n" + percentage.getPercentage().ToString("f2") + "%\n" + minutes + " minutes " + seconds + " seconds" + "\n Reaction time: " + reaction;
            ConcentrationScoreClass score = new ConcentrationScoreClass();
            score.date = DateTime.Today.Day + "/" + DateTime.Today.Month + "/" + DateTime.Today.Year;
            if (ConcentrationMaster.instance.isRealistic)
            {
                score.set_question = "Realistic";
            }
            else
            {
                // Non-realistic runs store "sets-questions", for example "2-10".
                score.set_question = sets + "-" + number_of_questions;
            }
            score.reaction = reaction;
            score.percantage = percentage.getPercentage().ToString("f2");
            // Concentration records put set_question first and the reaction string second. The
            // scores page reads them back by field name, so this order only decides which field
            // each string lands in.
            saveScores<ConcentrationScoreClass>(score.date, score.set_question, reaction, score.percantage, "/concentrationScores.txt");
            // Only realistic runs above 90 percent are posted, so exactly 90.00 is not sent. The
            // posted value is the reaction time, where lower means faster; for example 2.00 s is
            // sent as 200.
            if (ConcentrationMaster.instance.isRealistic && percentage.getPercentage() > 90)
            {
                PlayGamesScript.AddScoreToLeaderboard("CONCENTRATION_LEADERBOARD_ID", (long)(reactionTime * 100));
            }
        }
        else if (moduleName == "visual")
        {
            VisualMaster.instance.isStarted = false;
            int sets = VisualMaster.instance.sets;
            int delay = VisualMaster.instance.delay;
            string mix = VisualMaster.instance.colorMix;
            int correct_answers = VisualMaster.instance.correctAnswers;
            // The visual module counts a fixed 20 answers per set, so 3 sets give a whole of 60.
            Percentage percentage = new Percentage(correct_answers, 20 * sets);
            // This text has no percent sign after the value, unlike the other modules.
            this.gameObject.GetComponentInChildren<Text>().text = correct_answers + " out of " + (sets * 20) + "\n" + percentage.getPercentage().ToString("f2");
            VisualScoreClass score = new VisualScoreClass();
            score.date = DateTime.Today.Day + "/" + DateTime.Today.Month + "/" + DateTime.Today.Year;
            if (VisualMaster.instance.isRealistic)
            {
                score.delay = "Realistic";
                // Realistic visual runs store "-" for sets; other runs store "sets-colorMix".
                score.sets = "-";
            }
            else
            {
                score.delay = delay.ToString();
                score.sets = sets + "-" + mix;
            }
            score.percantage = percentage.getPercentage().ToString("f2");
            saveScores<VisualScoreClass>(score.date, score.delay, score.sets, score.percantage, "/visualScores.txt");
            if (VisualMaster.instance.isRealistic)
            {
                PlayGamesScript.AddScoreToLeaderboard("VISUAL_LEADERBOARD_ID", (long)(percentage.getPercentage() * 100));
            }
        }
        else if (moduleName == "spatial")
        {
            SpatialMaster.instance.isStarted = false;
            int number_of_questions = SpatialMaster.instance.number_of_questions;
            int correct_answers = SpatialMaster.instance.correctAnswers;
            Percentage percentage = new Percentage(correct_answers, number_of_questions);
            this.gameObject.GetComponentInChildren<Text>().text = "Correct answers:\n" + correct_answers + " out of " + number_of_questions + "\n" + percentage.getPercentage().ToString("f2") + "%";
            SpatialScoreClass score = new SpatialScoreClass();
            score.date = DateTime.Today.Day + "/" + DateTime.Today.Month + "/" + DateTime.Today.Year;
            if (SpatialMaster.instance.isRealistic)
            {
                score.delay = "Realistic";
            }
            else
            {
                score.delay = SpatialMaster.instance.delay.ToString();
            }
            score.question = number_of_questions.ToString();
            score.percantage = percentage.getPercentage().ToString("f2");
            saveScores<SpatialScoreClass>(score.date, score.delay, score.question, score.percantage, "/spatialScores.txt");
            if (SpatialMaster.instance.isRealistic)
            {
                PlayGamesScript.AddScoreToLeaderboard("SPATIAL_LEADERBOARD_ID", (long)(percentage.getPercentage() * 100));
            }
        }
        else if (moduleName == "perceptual")
        {
            PerceptualMaster.instance.isStarted = false;
            int number_of_questions = PerceptualMaster.instance.number_of_questions;
            float delay = PerceptualMaster.instance.speed;
            int number_of_numbers_shown = PerceptualMaster.instance.number_of_numbers_to_show;
            int correct_answers = PerceptualMaster.instance.correctAnswers;
            // Each perceptual question counts as four answers, so 15 correct over 5 questions
            // gives 15 / 20 = 75.00 percent.
            Percentage percentage = new Percentage(correct_answers, 4 * number_of_questions);
            this.gameObject.GetComponentInChildren<Text>().text = "Correct answers:\n" + correct_answers + " out of " + (4 * number_of_questions) + "\n" + percentage.getPercentage().ToString("f2") + "%";
            PerceptualScoreClass score = new PerceptualScoreClass();
            score.date = DateTime.Today.Day + "/" + DateTime.Today.Month + "/" + DateTime.Today.Year;
            if (PerceptualMaster.instance.isRealistic)
            {
                score.delay = "Realistic";
                // Realistic perceptual runs store only the question count, without the
                // shown-numbers part.
                score.question = number_of_questions.ToString();
            }
            else
            {
                score.delay = delay.ToString();
                // Outside realistic mode the value is stored as "questions-shown", for example
                // "5-3".
                score.question = number_of_questions + "-" + number_of_numbers_shown;
            }
            score.percantage = percentage.getPercentage().ToString("f2");
            saveScores<PerceptualScoreClass>(score.date, score.delay, score.question, score.percantage, "/perceptualScores.txt");
            if (PerceptualMaster.instance.isRealistic)
            {
                PlayGamesScript.AddScoreToLeaderboard("PERCEPTUAL_LEADERBOARD_ID", (long)(percentage.getPercentage() * 100));
            }
        }
    }

    /// <summary> Function that saves shortened game results into txt files </summary>
    /// <typeparam name="T"> Module Score type </typeparam>
    /// <param name="date"> Date score is played on </param>
    /// <param name="firstColumn"> First score column that is not a number (delay) </param>
    /// <param name="secondColumn"> Second column that is not a number (number of questions) </param>
    /// <param name="thirdColumn"> Third column that is not a number (percentage) </param>
    /// <param name="moduleFileSource"> Which txt file to save into </param>
    private static void saveScores<T>(string date, string firstColumn, string secondColumn, string thirdColumn, string moduleFileSource) where T : class
    {
        // Any exception from creating, reading, parsing or writing the file is rethrown unchanged
        // to fillText and on to Start.
        try
        {
            // Check if text file exists in persistent data path and if not create one with default information
            if (!File.Exists(Application.persistentDataPath + moduleFileSource))
            {
                // A new file starts as an empty JSON array, so the reader below always has text to
                // parse.
                File.WriteAllText(Application.persistentDataPath + moduleFileSource, "[]");
            }
            StreamReader txtReader;
            // Path.Combine returns its second argument when that argument is already a rooted
            // path, so this resolves to the same file checked above.
            FileInfo info = new FileInfo(Path.Combine(Application.persistentDataPath, (Application.persistentDataPath + moduleFileSource)));
            // The reader is closed before the branches below reopen the same file with
            // WriteAllText.
            txtReader = info.OpenText();
            string JsonString = txtReader.ReadToEnd();
            txtReader.Close();
            // T only selects which record type is built; a type other than these six reads the
            // file and writes nothing.
            if (typeof(T) == typeof(CubeScoreClass))
            {
                CubeScoreClass newScore = new CubeScoreClass();
                // The whole history is loaded, one record is appended at the end, and the full
                // list is written back. Records therefore stay in save order, oldest first.
                List<CubeScoreClass> scores = JsonHelper.FromJsonWrapped<CubeScoreClass>(JsonString);
                newScore.date = date;
                newScore.delay = firstColumn;
                newScore.question = secondColumn;
                newScore.percantage = thirdColumn;
                scores.Add(newScore);
                File.WriteAllText(Path.Combine(Application.persistentDataPath, (Application.persistentDataPath + moduleFileSource)), JsonHelper.ToJson(scores));
            }
            else if(typeof(T) == typeof(RmsScoreClass))
            {
                RmsScoreClass newScore = new RmsScoreClass();
                List<RmsScoreClass> scores = JsonHelper.FromJsonWrapped<RmsScoreClass>(JsonString);
                newScore.date = date;
                newScore.delay = firstColumn;
                newScore.question = secondColumn;
                // For RMS the third column holds the average digits, not a percentage.
                newScore.average = thirdColumn;
                scores.Add(newScore);
                File.WriteAllText(Path.Combine(Application.persistentDataPath, (Application.persistentDataPath + moduleFileSource)), JsonHelper.ToJson(scores));
            }
            else if(typeof(T) == typeof(ConcentrationScoreClass))
            {
                ConcentrationScoreClass newScore = new ConcentrationScoreClass();
                List<ConcentrationScoreClass> scores = JsonHelper.FromJsonWrapped<ConcentrationScoreClass>(JsonString);
                newScore.date = date;
                newScore.set_question = firstColumn;
                // The reaction string arrives through secondColumn here.
                newScore.reaction = secondColumn;
                newScore.percantage = thirdColumn;
                scores.Add(newScore);
                File.WriteAllText(Path.Combine(Application.persistentDataPath, (Application.persistentDataPath + moduleFileSource)), JsonHelper.ToJson(scores));
            }
            else if (typeof(T) == typeof(VisualScoreClass))
            {
                VisualScoreClass newScore = new VisualScoreClass();
                List<VisualScoreClass> scores = JsonHelper.FromJsonWrapped<VisualScoreClass>(JsonString);
                newScore.date = date;
                newScore.delay = firstColumn;
                // Visual records keep the sets text where the other modules keep questions.
                newScore.sets = secondColumn;
                newScore.percantage = thirdColumn;
                scores.Add(newScore);
                File.WriteAllText(Path.Combine(Application.persistentDataPath, (Application.persistentDataPath + moduleFileSource)), JsonHelper.ToJson(scores));
            }
            else if (typeof(T) == typeof(SpatialScoreClass))
            {
                SpatialScoreClass newScore = new SpatialScoreClass();
                List<SpatialScoreClass> scores = JsonHelper.FromJsonWrapped<SpatialScoreClass>(JsonString);
                newScore.date = date;
                newScore.delay = firstColumn;
                newScore.question = secondColumn;
                newScore.percantage = thirdColumn;
                scores.Add(newScore);
                File.WriteAllText(Path.Combine(Application.persistentDataPath, (Application.persistentDataPath + moduleFileSource)), JsonHelper.ToJson(scores));
            }
            else if (typeof(T) == typeof(PerceptualScoreClass))
            {
                PerceptualScoreClass newScore = new PerceptualScoreClass();
                List<PerceptualScoreClass> scores = JsonHelper.FromJsonWrapped<PerceptualScoreClass>(JsonString);
                newScore.date = date;
                newScore.delay = firstColumn;
                newScore.question = secondColumn;
                newScore.percantage = thirdColumn;
                scores.Add(newScore);
                File.WriteAllText(Path.Combine(Application.persistentDataPath, (Application.persistentDataPath + moduleFileSource)), JsonHelper.ToJson(scores));
            }
        }
        catch (Exception)
        {
            throw;
        }
    }
}
