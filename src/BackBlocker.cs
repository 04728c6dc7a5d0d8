/*
 * Handles the Escape key in the module scenes, choosing where to go from the module named in
 * MainButtons.Module. Before that module's master reports isStarted, one press loads MainScreen;
 * once it has started, presses are counted and only the fifth loads GamePlay. A Module value that
 * matches none of the six branches makes Escape do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackBlocker : MonoBehaviour {

    /// <summary>
    /// Escape presses counted while a module is running; one counter serves every module branch and
    /// is reset only in Start.
    /// </summary>
    int counter;



	// Use this for initialization
	void Start () {
        counter = 0;
    }
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame the key goes down, so holding Escape counts as one
		// press.
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(MainButtons.Module == "cube")
            {
                // Each branch repeats the same rule against its own master's isStarted flag, so
                // another module needs another branch of this shape.
                if(CubeMaster.instance.isStarted)
                {
                    counter++;
                    // Equality rather than >= means only the fifth press loads GamePlay; a sixth
                    // press moves counter to 6 and nothing loads.
                    if(counter == 5)
                    {
                        SceneManager.LoadScene("GamePlay");
                    }
                }
                else
                {
                    SceneManager.LoadScene("MainScreen");
                }
            }
            else if(MainButtons.Module == "rms")
            {
                if (RmsMaster.instance.isStarted)
                {
                    counter++;
                    if (counter == 5)
                    {
                        SceneManager.LoadScene("GamePlay");
                    }
                }
                else
                {
                    SceneManager.LoadScene("MainScreen");
                }
            }

            else if (MainButtons.Module == "concentration")
            {
                if (ConcentrationMaster.instance.isStarted)
                {
                    counter++;
                    if (counter == 5)
                    {
                        SceneManager.LoadScene("GamePlay");
                    }
                }
                else
                {
                    SceneManager.LoadScene("MainScreen");
                }
            }

            else if (MainButtons.Module == "visual")
            {
                if (VisualMaster.instance.isStarted)
                {
                    counter++;
                    if (counter == 5)
                    {
                        SceneManager.LoadScene("GamePlay");
                    }
                }
                else
                {
                    SceneManager.LoadScene("MainScreen");
                }
            }

            else if (MainButtons.Module == "spatial")
            {
                if (SpatialMaster.instance.isStarted)
                {
                    counter++;
                    if (counter == 5)
                    {
                        SceneManager.LoadScene("GamePlay");
                    }
                }
                else
                {
                    SceneManager.LoadScene("MainScreen");
                }
            }

            else if (MainButtons.Module == "perceptual")
            {
                if (PerceptualMaster.instance.isStarted)
                {
                    counter++;
                    if (counter == 5)
                    {
                        SceneManager.LoadScene("GamePlay");
                    }
                }
                else
                {
                    SceneManager.LoadScene("MainScreen");
                }
            }
        }
	}
}
