/*
 * Main menu. On start it normalizes six score files. Mode buttons store the chosen mode in the
 * static Module and load the GamePlay scene, and buy buttons hand off to Purchaser.Instance.
 * Update opens the exit popup on Escape and hides buy buttons whose PlayerPrefs flag is 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SceneManagement;

public class MainButtons : MonoBehaviour
{
    public Button btnRms;
    public Button btnConcentration;
    public Button btnCube;

    public Button buyRms;
    public Button buyConcentration;
    public Button buyVisual;
    public Button buySpatial;
    public Button buyPerceptual;

    public Canvas exitPopup;

    /// <summary>
    /// Static, so the choice outlives the scene load to GamePlay.
    /// </summary>
    public static string Module;

    void CorrectJsonFiles<T>(string path)
    {
        // A missing file is seeded with an empty JSON array, which lacks "items" and so is
        // rewritten below in this same call.
        if (File.Exists(Application.persistentDataPath + path) == false)
        {
            File.WriteAllText(Application.persistentDataPath + path, "[]");
        }

        // Path.Combine returns its second argument when that is rooted, so this is the same path
        // as persistentDataPath + path.
        FileInfo fileInfo = new FileInfo(Path.Combine(Application.persistentDataPath, Application.persistentDataPath + path));
        StreamReader reader = fileInfo.OpenText();
        string unityJsonString = reader.ReadToEnd();
        reader.Close();

        // Files already containing "items" are left alone; any other file is parsed as a plain
        // list of T and written back through JsonHelper.ToJson.
        if (unityJsonString.Contains("items") == false)
        {
            List<T> ScoreClassRaw = JsonHelper.FromJson<T>(unityJsonString);

            File.WriteAllText(Path.Combine(Application.persistentDataPath, Application.persistentDataPath + path), JsonHelper.ToJson(ScoreClassRaw));
        }
    }

    private void Start()
    {
        CorrectJsonFiles<VisualScoreClass>("/visualScores.txt");
        CorrectJsonFiles<ConcentrationScoreClass>("/concentrationScores.txt");
        CorrectJsonFiles<RmsScoreClass>("/rmsScores.txt");

        // The cube, spatial and perceptual files all use CubeScoreClass.
        CorrectJsonFiles<CubeScoreClass>("/cubeScores.txt");
        CorrectJsonFiles<CubeScoreClass>("/spatialScores.txt");
        CorrectJsonFiles<CubeScoreClass>("/perceptualScores.txt");
    }

    public void btnRms_onClick()
    {
        Module = "rms";
        SceneManager.LoadScene("GamePlay");
    }

    public void btnConcentration_onClick()
    {
        Module = "concentration";
        SceneManager.LoadScene("GamePlay");
    }

    public void btnCube_onClick()
    {
        Module = "cube";
        SceneManager.LoadScene("GamePlay");
    }

    public void btnVisual_onClick()
    {
        Module = "visual";
        SceneManager.LoadScene("GamePlay");
    }

    public void btnSpatial_onClick()
    {
        Module = "spatial";
        SceneManager.LoadScene("GamePlay");
    }

    public void btnPerceptual_onClick()
    {
        Module = "perceptual";
        SceneManager.LoadScene("GamePlay");
    }

    public void buyRms_onClick()
    {
        Purchaser.Instance.BuyRms();
    }

    public void buyConcentration_onClick()
    {
        Purchaser.Instance.BuyConcentration();
    }

    public void buyVisual_onClick()
    {
        Purchaser.Instance.BuyVisual();
    }

    public void buySpatial_onClick()
    {
        Purchaser.Instance.BuySpatial();
    }

    public void buyPerceptual_onClick()
    {
        Purchaser.Instance.BuyPerceptual();
    }

    private void Update()
    {
        // On Android the back button arrives as Escape; ExitPopup's continue button disables the
        // canvas again.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitPopup.enabled = true;
        }

        // Checked every frame, so a buy button disappears in the frame after its flag becomes 1; a
        // missing key reads 0 and leaves the button shown.
        if (PlayerPrefs.GetInt("rmsGame") == 1)
        {
            buyRms.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("concentrationGame") == 1)
        {
            buyConcentration.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("visualGame") == 1)
        {
            buyVisual.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("spatialGame") == 1)
        {
            buySpatial.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("perceptualGame") == 1)
        {
            buyPerceptual.gameObject.SetActive(false);
        }
    }
}
