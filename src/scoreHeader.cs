using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary> Class that holds the functions of the score page header buttons </summary>
public class scoreHeader : MonoBehaviour {
    /// <summary> Function to return back to main screen </summary>
    public void backButton_onClick()
    {
        // This loads the main screen by name, so the scene must exist in the build under that
        // name.
        SceneManager.LoadScene("MainScreen");
    }

    /// <summary> Function to show leader boards </summary>
    public void leaderboard_onClick()
    {
        // The full leaderboards view opens, not one module's board.
        PlayGamesScript.ShowLeaderboardsUI();
    }
}
