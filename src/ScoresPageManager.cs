/*
 * Fills the score history page for the module named in MainButtons.Module. Start writes headings
 * into children 1 to 3 of TitlePanel. getScores then reads that module's JSON file from
 * Application.persistentDataPath, creating it as an empty list if it is missing, and adds one copy
 * of the Entry row under Content for each stored record, in file order. InvertButton reverses the
 * rows already built and turns the order arrow. The back button and the Escape key return to
 * MainScreen, and the leaderboard button opens the Play Games leaderboard view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Class that is displayed first time from a modulepage
/// </summary>
/// <remarks>
/// Script will display different text behind address child in prefab and then display all scores from module txt file
/// </remarks>
public class ScoresPageManager : MonoBehaviour {
    /// <summary> A defined column to display text in </summary>
    public Transform TitlePanel;
    /// <summary> A prefab that is filled to content> </summary>
    public GameObject Content;
    /// <summary> A template of scores that are displayed in the content game object </summary>
    public GameObject Entry;
    /// <summary> A button to invert order of score list </summary>
    public GameObject butnListOrder;
    // Use this for initialization
    void Start () {
        // Module strings must match those the results screen uses; an unknown value leaves the
        // headings as they are and shows no rows.
        if (MainButtons.Module == "cube")
        {
            // Children 1 to 3 take the module-specific headings; child 0 keeps the text set in the
            // scene.
            TitlePanel.GetChild(1).GetComponent<Text>().text = "Delay";
            TitlePanel.GetChild(2).GetComponent<Text>().text = "Questions";
            TitlePanel.GetChild(3).GetComponent<Text>().text = "Percentage";
            getScores<CubeScoreClass>("/cubeScores.txt");
        }
        else if (MainButtons.Module == "rms")
        {
            TitlePanel.GetChild(1).GetComponent<Text>().text = "Delay";
            TitlePanel.GetChild(2).GetComponent<Text>().text = "Questions";
            TitlePanel.GetChild(3).GetComponent<Text>().text = "Average";
            getScores<RmsScoreClass>("/rmsScores.txt");
        }
        else if (MainButtons.Module == "concentration")
        {
            // Concentration shows reaction first and set-questions second, matching the field
            // order used by its getScores branch.
            TitlePanel.GetChild(1).GetComponent<Text>().text = "Reaction";
            TitlePanel.GetChild(2).GetComponent<Text>().text = "Set-Questions";
            TitlePanel.GetChild(3).GetComponent<Text>().text = "Percentage";
            getScores<ConcentrationScoreClass>("/concentrationScores.txt");
        }
        else if (MainButtons.Module == "visual")
        {
            TitlePanel.GetChild(1).GetComponent<Text>().text = "Delay";
            TitlePanel.GetChild(2).GetComponent<Text>().text = "Sets-Color";
            TitlePanel.GetChild(3).GetComponent<Text>().text = "Percentage";
            getScores<VisualScoreClass>("/visualScores.txt");
        }
        else if (MainButtons.Module == "spatial")
        {
            TitlePanel.GetChild(1).GetComponent<Text>().text = "Delay";
            TitlePanel.GetChild(2).GetComponent<Text>().text = "Questions";
            TitlePanel.GetChild(3).GetComponent<Text>().text = "Percentage";
            getScores<SpatialScoreClass>("/spatialScores.txt");
        }
        else if (MainButtons.Module == "perceptual")
        {
            TitlePanel.GetChild(1).GetComponent<Text>().text = "Delay";
            TitlePanel.GetChild(2).GetComponent<Text>().text = "Quest.-Shown Num.";
            TitlePanel.GetChild(3).GetComponent<Text>().text = "Percentage";
            getScores<SpatialScoreClass>("/perceptualScores.txt");
        }
    }

    /// <summary>
    /// Function invert show order of displayed scores
    /// </summary>
    public void InvertButton()
    {
        // Each pass moves the current first child back to a slot one nearer the front. Example
        // with rows A, B, C: A goes to index 2, giving B, C, A; B goes to index 1, giving C, B, A;
        // C goes to index 0, leaving C, B, A. The list is fully reversed.
        for (int i=0; i< Content.transform.childCount; i++)
        {
            Content.transform.GetChild(0).SetSiblingIndex((Content.transform.childCount-1)-i);
        }
        // rotation.z is the quaternion's z component, not an angle. It is 0 with no rotation and 1
        // after Euler(0, 0, 180), so this test toggles the arrow between the two states.
        if (butnListOrder.transform.rotation.z == 0)
        {
            butnListOrder.transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else
        {
            butnListOrder.transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }

    private void Update()
    {
        // Unity reports the Android back button as Escape, so the hardware back key also leaves
        // the page.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            back_onClick();
        }
    }

    /// <summary>
    /// Function to return back from scores page
    /// </summary>
    public void back_onClick()
    {
        // Loading MainScreen replaces this scene, which discards the rows built here.
        SceneManager.LoadScene("MainScreen");
    }

    /// <summary>
    /// Function to show leader board for module
    /// </summary>
    public void leaderBoard_onClick()
    {
        PlayGamesScript.ShowLeaderboardsUI();
    }

    /// <summary>
    /// Function to get all scores from txt file connected with that module
    /// </summary>
    /// <typeparam name="T">Which module score </typeparam>
    /// <param name="moduleFileSource">Which module txt file to access</param>
    private void getScores<T>(string moduleFileSource) where T: class
    {
        // Any failure to create, read or parse the file is rethrown unchanged to Start.
        try
        {
            // Check if text file exists in persistent data path and if not create one with default information
            if (!File.Exists(Application.persistentDataPath + moduleFileSource))
            {
                // An empty JSON array lets a first visit show an empty list instead of failing to
                // parse.
                File.WriteAllText(Application.persistentDataPath + moduleFileSource, "[]");
            }
            StreamReader txtReader;
            // Path.Combine returns the second argument when it is rooted, so this is the same file
            // checked above.
            FileInfo info = new FileInfo(Path.Combine(Application.persistentDataPath, (Application.persistentDataPath + moduleFileSource)));
            txtReader = info.OpenText();
            string JsonString = txtReader.ReadToEnd();
            // The file is only read here; nothing is written back.
            txtReader.Close();
            // T selects the branch and the record fields to show; a type other than these six
            // shows nothing.
            if (typeof(T) == typeof(CubeScoreClass))
            {
                List<CubeScoreClass> scores = JsonHelper.FromJsonWrapped<CubeScoreClass>(JsonString);
                for (int i = 0; i < scores.Count; i++)
                {
                    // The template's texts are set first and then cloned, so each row copies the
                    // values present at Instantiate time. Afterwards the template still holds the
                    // last record's values.
                    Entry.transform.GetChild(0).GetComponent<Text>().text = scores[i].date;
                    Entry.transform.GetChild(1).GetComponent<Text>().text = scores[i].delay;
                    Entry.transform.GetChild(2).GetComponent<Text>().text = scores[i].question;
                    Entry.transform.GetChild(3).GetComponent<Text>().text = scores[i].percantage;
                    GameObject row = Instantiate(Entry);
                    // Passing false keeps the row's local layout values instead of its world
                    // position, so the layout under Content places it. Rows follow file order,
                    // oldest saved first.
                    row.transform.SetParent(Content.transform, false);
                }
            }
            else if (typeof(T) == typeof(RmsScoreClass))
            {
                List<RmsScoreClass> scores = JsonHelper.FromJsonWrapped<RmsScoreClass>(JsonString);
                for (int i = 0; i < scores.Count; i++)
                {
                    Entry.transform.GetChild(0).GetComponent<Text>().text = scores[i].date;
                    Entry.transform.GetChild(1).GetComponent<Text>().text = scores[i].delay;
                    Entry.transform.GetChild(2).GetComponent<Text>().text = scores[i].question;
                    Entry.transform.GetChild(3).GetComponent<Text>().text = scores[i].average;
                    GameObject row = Instantiate(Entry);
                    row.transform.SetParent(Content.transform, false);
                }
            }
            else if (typeof(T) == typeof(ConcentrationScoreClass))
            {
                List<ConcentrationScoreClass> scores = JsonHelper.FromJsonWrapped<ConcentrationScoreClass>(JsonString);
                for (int i = 0; i < scores.Count; i++)
                {
                    Entry.transform.GetChild(0).GetComponent<Text>().text = scores[i].date;
                    // Reaction goes in column 1 and set_question in column 2, under the Reaction
                    // and Set-Questions headings.
                    Entry.transform.GetChild(1).GetComponent<Text>().text = scores[i].reaction;
                    Entry.transform.GetChild(2).GetComponent<Text>().text = scores[i].set_question;
                    Entry.transform.GetChild(3).GetComponent<Text>().text = scores[i].percantage;
                    GameObject row = Instantiate(Entry);
                    row.transform.SetParent(Content.transform, false);
                }
            }
            else if (typeof(T) == typeof(VisualScoreClass))
            {
                List<VisualScoreClass> scores = JsonHelper.FromJsonWrapped<VisualScoreClass>(JsonString);
                for (int i = 0; i < scores.Count; i++)
                {
                    Entry.transform.GetChild(0).GetComponent<Text>().text = scores[i].date;
                    Entry.transform.GetChild(1).GetComponent<Text>().text = scores[i].delay;
                    // Visual rows show the sets-color text where other modules show question
                    // counts.
                    Entry.transform.GetChild(2).GetComponent<Text>().text = scores[i].sets;
                    Entry.transform.GetChild(3).GetComponent<Text>().text = scores[i].percantage;
                    GameObject row = Instantiate(Entry);
                    row.transform.SetParent(Content.transform, false);
                }
            }
            else if (typeof(T) == typeof(SpatialScoreClass))
            {
                List<SpatialScoreClass> scores = JsonHelper.FromJsonWrapped<SpatialScoreClass>(JsonString);
                for (int i = 0; i < scores.Count; i++)
                {
                    Entry.transform.GetChild(0).GetComponent<Text>().text = scores[i].date;
                    Entry.transform.GetChild(1).GetComponent<Text>().text = scores[i].delay;
                    Entry.transform.GetChild(2).GetComponent<Text>().text = scores[i].question;
                    Entry.transform.GetChild(3).GetComponent<Text>().text = scores[i].percantage;
                    GameObject row = Instantiate(Entry);
                    row.transform.SetParent(Content.transform, false);
                }
            }
            else if (typeof(T) == typeof(PerceptualScoreClass))
            {
                List<PerceptualScoreClass> scores = JsonHelper.FromJsonWrapped<PerceptualScoreClass>(JsonString);
                for (int i = 0; i < scores.Count; i++)
                {
                    Entry.transform.GetChild(0).GetComponent<Text>().text = scores[i].date;
                    Entry.transform.GetChild(1).GetComponent<Text>().text = scores[i].delay;
                    Entry.transform.GetChild(2).GetComponent<Text>().text = scores[i].question;
                    Entry.transform.GetChild(3).GetComponent<Text>().text = scores[i].percantage;
                    GameObject row = Instantiate(Entry);
                    row.transform.SetParent(Content.transform, false);
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
    }
}
