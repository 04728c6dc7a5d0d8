/*
 * Exit dialog that can be hidden, can quit the app, or can open the store rating page, and it
 * records in PlayerPrefs that rating was chosen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExitPopup : MonoBehaviour
{
    public Button btnContinue;
    public Button btnExit;
    public GameObject btnGroup;

    void Start()
    {
        // A missing key reads as 0, so the rate text stays until rating is clicked; once it is
        // removed, the buttons move up.
        if (PlayerPrefs.GetInt("RateClicked") == 1)
        {
            Destroy(GameObject.Find("RateText"));
            btnGroup.GetComponent<RectTransform>().localPosition = new Vector3(0, -35, 0);
        }
    }

    public void btnContinue_onClick()
    {
        gameObject.GetComponent<Canvas>().enabled = false;
    }

    public void btnExit_onClick()
    {
        Application.Quit();
    }

    public void RateApplication()
    {
        Application.OpenURL("market://details?id=com.example.pilotsbrain");
        PlayerPrefs.SetInt("RateClicked", 1);
    }
}
