/*
 * Runs the settings screen shown before a training module starts. Awake takes the module name from
 * MainButtons.Module, and loadSettings instantiates that module's master prefab, sets the
 * background and option labels, fills the dropdowns from the arrays below and restores saved
 * indices and the realistic toggle from PlayerPrefs. toggleRealistic locks the dropdowns onto
 * fixed picks and later restores the manual ones. startModule passes the dropdown indices to the
 * matching load method, which saves them, writes the looked-up values into that module's master
 * instance and starts it, and then destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ModulSettingManager : MonoBehaviour
{
    /// <summary>
    /// loadSettings indexes this list directly per module, so it needs at least six sprites in the
    /// order given.
    /// </summary>
    public List<Sprite> backgrounds = new List<Sprite>(); // 0 cube 1 Rms 2 concentration 3 visual 4 spatial 5 preceptual
    
    public GameObject cubeMaster;
    public GameObject rmsMaster;
    public GameObject concetrationMaster;
    public GameObject visualMaster;
    public GameObject spatialMaster;
    public GameObject perceptualMaster;
    
    public Image bgImage;

    public Text firstOptionText;
    public Text secondOptionText;
    public Text thirdOptionText;

    public Dropdown firstDrop;
    public Dropdown secondDrop;
    public Dropdown thirdDrop;
    
    public GameObject WarningPanel;
    
    /// <summary>
    /// Set by loadSettings and compared as a string by toggleRealistic and startModule. It stays
    /// null when the module name matched no branch, and startModule then only destroys this object.
    /// </summary>
    private string _curModule;
    private int _firstIndex;
    private int _secondIndex;
    
    /// <summary>
    /// True while realistic mode is on; only Awake and toggleRealistic change it, and each load
    /// method branches on it.
    /// </summary>
    private bool isRealistic;

    /// <summary>
    /// Manual dropdown picks saved when realistic mode is switched on and put back when it is
    /// switched off.
    /// </summary>
    private int prevFirstIndex;
    private int prevSecondIndex;
    private int prevThirdIndex;
    
    /// <summary>
    /// A dropdown's index is the index into its array, so reordering or resizing an array changes
    /// what an already saved pref selects. toggleRealistic picks the last entry of the first two
    /// lists in most modules, e.g. 30 from cubeQ.
    /// </summary>
    private float[] cubeDelays = new float[3] {1.0f, 0.5f, 0f};
    private int[] cubeQ = new int[6] {1, 5, 10, 15, 20, 30};
    
    private float[] rmsDelays = new float[3] {1.0f, 0.5f, 0.130f};
    private int[] rmsQ = new int[5] {1, 5, 10, 15, 25};
    
    private int[] concentrationSets = new int[3] {5, 7, 10};
    private int[] concentrationQ = new int[4] {10, 20, 30, 40};
    
    private int[] visualDelays = new int[2] {35, 25};
    private int[] visualSets = new int[2] {1, 2};
    /// <summary>
    /// Added as option text without a suffix; the selected string itself becomes
    /// VisualMaster.instance.colorMix.
    /// </summary>
    private List<string> colors = new List<string>(new[] {"One", "Two", "Three", "Four"});
    
    private int[] spatialQ = new int[4] {1, 5, 15, 30};
    private float[] spatialDelays = new float[4] {.35f, .5f, 1.0f, 1.5f};
    
    private float[] perceptualDelays = new float[4] {4f, 3f, 2.5f, 2f};
    private int[] perceptualQ = new int[5] {1, 5, 10, 15, 20};
    /// <summary>
    /// Shown as option text and parsed back to an int by loadPerceptual, so each entry must stay a
    /// plain integer string.
    /// </summary>
    private List<string> perceptualNumbersToShow = new List<string>(new[] {"1", "3", "5", "6", "7", "8"});

    /// <summary>
    /// Runs loadSettings on wake with isRealistic cleared, and starts with the warning panel
    /// hidden.
    /// </summary>
    void Awake()
    {
        isRealistic = false;
        
        loadSettings(MainButtons.Module);
        
        WarningPanel.SetActive(false);
    }

    /// <summary>
    /// Turns each entry into option text with a unit chosen by order: 1 seconds, 2 questions, 3
    /// sets; any other order gives an empty list. A float prints in its short form, e.g. 1.0f
    /// becomes "1 seconds", and an int 5 with order 2 becomes "5 questions".
    /// </summary>
    private List<string> setStringList<T>(T[] arr, int order)
    {
        List<string> returnList = new List<string>();
        
        for (int i = 0; i < arr.Length; i++)
        {
            if (order == 1)
                returnList.Add(arr[i] + " seconds");
            else if (order == 2)
                returnList.Add(arr[i] + " questions");
            else if (order == 3)
                returnList.Add(arr[i] + " sets");
        }

        return returnList;
    }

    /// <summary>
    /// Each branch repeats one pattern for its module; an unknown name leaves the screen unfilled
    /// and _curModule unset.
    /// </summary>
    private void loadSettings(string moduleName)
    {
        
        
        if (moduleName == "cube")
        {
            Debug.Log("En üst " + PlayerPrefs.GetInt("CubeRealistic"));
            
            // The master is created while settings are still being chosen; the load methods reach
            // it later through its static instance.
            Instantiate(cubeMaster);
            _curModule = "cube";

            // Set the backgroundImage
            bgImage.sprite = backgrounds[0];

            // Update options text
            firstOptionText.GetComponent<Text>().text = "Delay";
            secondOptionText.GetComponent<Text>().text = "Questions";
            
            // Add entries for dropdowns
            firstDrop.GetComponent<Dropdown>().AddOptions(setStringList(cubeDelays, 1));
            secondDrop.GetComponent<Dropdown>().AddOptions(setStringList(cubeQ, 2));

            // Disable the third dropdown
            
            thirdDrop.gameObject.SetActive(false);
            // Two-setting modules hide the third dropdown and its label; toggleRealistic and
            // loadPerceptual/loadVisual depend on which modules keep it.
            thirdOptionText.gameObject.SetActive(false);

            // Indices are assigned after AddOptions so they land within the filled list.
            // PlayerPrefs.GetInt returns 0 for a key never saved, so a first visit selects the
            // first option.
            firstDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("CubeDelay");
            secondDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("CubeQ");
            
            
            // Turning the toggle on raises its onValueChanged event if it was off; within this
            // class isRealistic itself changes only in toggleRealistic.
            if (PlayerPrefs.GetInt("CubeRealistic") == 1)
            {
                GameObject.Find("Toggle").GetComponent<Toggle>().isOn = true;
            }
            
            Debug.Log("En alt " + PlayerPrefs.GetInt("CubeRealistic"));
        }
        else if (moduleName == "rms")
        {
            Instantiate(rmsMaster);
            _curModule = "rms";
            
            // Set the backgroundImage
            bgImage.sprite = backgrounds[1];
            
            // Update options text
            firstOptionText.GetComponent<Text>().text = "Delay";
            secondOptionText.GetComponent<Text>().text = "Questions";

            // Add entries for dropdowns
            firstDrop.GetComponent<Dropdown>().AddOptions(setStringList(rmsDelays, 1));
            secondDrop.GetComponent<Dropdown>().AddOptions(setStringList(rmsQ, 2));
            
            // Disable the third dropdown
            thirdDrop.gameObject.SetActive(false);
            thirdOptionText.gameObject.SetActive(false);
            
            firstDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("RmsDelay");
            secondDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("RmsQ");
            
            if (PlayerPrefs.GetInt("RmsRealistic") == 1)
            {
                GameObject.Find("Toggle").GetComponent<Toggle>().isOn = true;
            }
        }
        else if (moduleName == "concentration")
        {
            Instantiate(concetrationMaster);
            _curModule = "concentration";
            
            // Set the backgroundImage
            bgImage.sprite = backgrounds[2];
            
            // Update options text
            firstOptionText.GetComponent<Text>().text = "Sets";
            secondOptionText.GetComponent<Text>().text = "Questions";

            // Add entries for dropdowns
            firstDrop.GetComponent<Dropdown>().AddOptions(setStringList(concentrationSets, 3));
            secondDrop.GetComponent<Dropdown>().AddOptions(setStringList(concentrationQ, 2));
            
            // Disable the third dropdown
            thirdDrop.gameObject.SetActive(false);
            thirdOptionText.gameObject.SetActive(false);

            firstDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("ConcentrationSet");
            secondDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("ConcentrationQ");
            
            if (PlayerPrefs.GetInt("ConcentrationRealistic") == 1)
            {
                GameObject.Find("Toggle").GetComponent<Toggle>().isOn = true;
            }
        }
        else if (moduleName == "visual")
        {
            Instantiate(visualMaster);
            _curModule = "visual";
            
            // Set the backgroundImage
            bgImage.sprite = backgrounds[3];
            
            // Update options text
            firstOptionText.GetComponent<Text>().text = "Delay";
            secondOptionText.GetComponent<Text>().text = "Set";
            // Visual and perceptual keep the third dropdown active and give it a label.
            thirdOptionText.GetComponent<Text>().text = "Colors";

            firstDrop.GetComponent<Dropdown>().AddOptions(setStringList(visualDelays, 1));
            
            // Add entries for dropdowns
            secondDrop.GetComponent<Dropdown>().AddOptions(setStringList(visualSets, 3));
            // This list is added as it stands, with no unit suffix.
            thirdDrop.GetComponent<Dropdown>().AddOptions(colors);

            firstDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("VisualDelay");
            secondDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("VisualSet");
            thirdDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("VisualColor");
            
            if (PlayerPrefs.GetInt("VisualRealistic") == 1)
            {
                GameObject.Find("Toggle").GetComponent<Toggle>().isOn = true;
            }
        }
        else if (moduleName == "spatial")
        {
            Instantiate(spatialMaster);
            _curModule = "spatial";
            
            // Set the backgroundImage
            bgImage.sprite = backgrounds[4];
            
            // Update options text
            firstOptionText.GetComponent<Text>().text = "Delay";
            secondOptionText.GetComponent<Text>().text = "Questions";

            // Add entries for dropdowns
            firstDrop.GetComponent<Dropdown>().AddOptions(setStringList(spatialDelays, 1));
            secondDrop.GetComponent<Dropdown>().AddOptions(setStringList(spatialQ, 2));
            
            // Disable the third dropdown
            thirdDrop.gameObject.SetActive(false);
            thirdOptionText.gameObject.SetActive(false);

            firstDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("SpatialDelay");
            secondDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("SpatialQ");
            
            
            if (PlayerPrefs.GetInt("SpatialRealistic") == 1)
            {
                GameObject.Find("Toggle").GetComponent<Toggle>().isOn = true;
            }
        }
        else if (moduleName == "perceptual")
        {
            Instantiate(perceptualMaster);
            _curModule = "perceptual";
            
            // Set the backgroundImage
            bgImage.sprite = backgrounds[5];
            
            // Update options text
            firstOptionText.GetComponent<Text>().text = "Delay";
            secondOptionText.GetComponent<Text>().text = "Questions";
            thirdOptionText.GetComponent<Text>().text = "Numbers Shown";

            // Add entries for dropdowns
            firstDrop.GetComponent<Dropdown>().AddOptions(setStringList(perceptualDelays, 1));
            
            secondDrop.GetComponent<Dropdown>().AddOptions(setStringList(perceptualQ, 2));
            thirdDrop.GetComponent<Dropdown>().AddOptions(perceptualNumbersToShow);

            firstDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("PerceptualDelay");
            secondDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("PerceptualQ");
            thirdDrop.GetComponent<Dropdown>().value = PlayerPrefs.GetInt("PerceptualNumber");
            
            if (PlayerPrefs.GetInt("PerceptualRealistic") == 1)
            {
                GameObject.Find("Toggle").GetComponent<Toggle>().isOn = true;
            }
        }
    }

    /// <summary>
    /// Flips realistic mode. On: locks the dropdowns, remembers their indices and selects fixed
    /// picks, mostly the last option of each. Off: unlocks them and restores the remembered
    /// indices.
    /// </summary>
    public void toggleRealistic()
    {
        if (!isRealistic)
        {
            isRealistic = true;
            firstDrop.interactable = false;
            secondDrop.interactable = false;
            
            prevFirstIndex = firstDrop.value;
            prevSecondIndex = secondDrop.value;
            
            // Last options, e.g. rms gets 0.130 seconds and 25 questions, concentration 10 sets
            // and 40 questions.
            firstDrop.value = firstDrop.options.Count - 1;
            secondDrop.value = secondDrop.options.Count - 1;

            // Special case for perceptual module
            if (_curModule == "perceptual")
            {
                // Perceptual takes the second-to-last delay instead: 4 entries give index 2, which
                // is 2.5 seconds.
                firstDrop.value = firstDrop.options.Count - 2;
            }
            
            // The third dropdown is touched only when active, so two-setting modules leave
            // prevThirdIndex unchanged.
            if (thirdDrop.gameObject.activeSelf)
            {
                thirdDrop.interactable = false;
                prevThirdIndex = thirdDrop.value;
                // Fixed third picks: index 2 is "Three" for visual, and index 1 is "3" numbers
                // shown for perceptual.
                thirdDrop.value = 2;
                if (_curModule == "perceptual")
                {
                    thirdDrop.value = 1;
                }
            }
        }
        else
        {
            isRealistic = false;
            firstDrop.interactable = true;
            secondDrop.interactable = true;

            firstDrop.value = prevFirstIndex;
            secondDrop.value = prevSecondIndex;
            
            // IsActive also needs the dropdown active in the hierarchy and enabled, a stricter
            // check than activeSelf above.
            if (thirdDrop.IsActive())
            {
                thirdDrop.interactable = true;
                thirdDrop.value = prevThirdIndex;
            }
        }
    }

    /// <summary>
    /// firstIndex and secondIndex are dropdown indexes into cubeDelays and cubeQ. In realistic
    /// mode the picks are not saved, so the last manual picks return next time.
    /// </summary>
    private void loadCube(int firstIndex, int secondIndex)
    {
        
        if (isRealistic)
        {
            CubeMaster.instance.isRealistic = true;
            // Realistic cube runs ignore the delay dropdown and use 1.0; the question count still
            // comes from the dropdown, which toggleRealistic set to 30.
            CubeMaster.instance.speed = 1.0f;
            PlayerPrefs.SetInt("CubeRealistic", 1);
        }
        else
        {
            CubeMaster.instance.isRealistic = false;
            CubeMaster.instance.speed = cubeDelays[firstIndex];
            PlayerPrefs.SetInt("CubeRealistic", 0);
            
            PlayerPrefs.SetInt("CubeDelay", firstIndex);
            PlayerPrefs.SetInt("CubeQ", secondIndex);
        }
        
        CubeMaster.instance.number_of_questions = cubeQ[secondIndex];
        CubeMaster.instance.isStarted = true;
        CubeMaster.instance.startModule();
    }

    private void loadRms(int firstIndex, int secondIndex)
    {
        if (isRealistic)
        {
            RmsMaster.instance.isRealistic = true;
            PlayerPrefs.SetInt("RmsRealistic", 1);
        }
        else
        {
            RmsMaster.instance.isRealistic = false;
            PlayerPrefs.SetInt("RmsRealistic", 0);
            
            PlayerPrefs.SetInt("RmsDelay", firstIndex);
            PlayerPrefs.SetInt("RmsQ", secondIndex);
        }
        // Speed comes from the dropdown in both modes; in realistic mode that is the last entry,
        // 0.130.
        RmsMaster.instance.speed = rmsDelays[firstIndex];
        RmsMaster.instance.number_of_questions = rmsQ[secondIndex];
        RmsMaster.instance.isStarted = true;
        RmsMaster.instance.startModule();
    }

    private void loadConcentration(int firstIndex, int secondIndex)
    {
        if (isRealistic)
        {
            ConcentrationMaster.instance.isRealistic = true;
            PlayerPrefs.SetInt("ConcentrationRealistic", 1);
        }
        else
        {
            ConcentrationMaster.instance.isRealistic = false;
            PlayerPrefs.SetInt("ConcentrationRealistic", 0);
            
            PlayerPrefs.SetInt("ConcentrationSet", firstIndex);
            PlayerPrefs.SetInt("ConcentrationQ", secondIndex);
        }

        // Sets and question count come from the dropdowns either way, 10 and 40 in realistic mode.
        ConcentrationMaster.instance.sets = concentrationSets[firstIndex];
        ConcentrationMaster.instance.number_of_questions = concentrationQ[secondIndex];
        ConcentrationMaster.instance.isStarted = true;
        ConcentrationMaster.instance.startModule();
    }

    private void loadVisual(int firstIndex, int secondIndex)
    {
        if (isRealistic)
        {
            VisualMaster.instance.isRealistic = true;
            PlayerPrefs.SetInt("VisualRealistic", 1);
        }
        else
        {
            VisualMaster.instance.isRealistic = false;
            PlayerPrefs.SetInt("VisualRealistic", 0);
            
            PlayerPrefs.SetInt("VisualSet", secondIndex);
            PlayerPrefs.SetInt("VisualDelay", firstIndex);
            // The color pick is read from thirdDrop directly because it is not passed in as an
            // argument.
            PlayerPrefs.SetInt("VisualColor", thirdDrop.GetComponent<Dropdown>().value);
        }
        
        VisualMaster.instance.delay = visualDelays[firstIndex];
        VisualMaster.instance.sets = visualSets[secondIndex];
        // Realistic mode gives the string "Three", from the fixed third index 2.
        VisualMaster.instance.colorMix = colors[thirdDrop.GetComponent<Dropdown>().value];
        VisualMaster.instance.isStarted = true;
        VisualMaster.instance.startModule();
    }

    private void loadSpatial(int firstIndex, int secondIndex)
    {
        if (isRealistic)
        {
            SpatialMaster.instance.isRealistic = true;
            PlayerPrefs.SetInt("SpatialRealistic", 1);
        }
        else
        {
            SpatialMaster.instance.isRealistic = false;
            PlayerPrefs.SetInt("SpatialRealistic", 0);
            
            PlayerPrefs.SetInt("SpatialDelay", firstIndex);
            PlayerPrefs.SetInt("SpatialQ", secondIndex);
        }
        
        // Realistic mode gives the last entries, a delay of 1.5 and 30 questions.
        SpatialMaster.instance.delay = spatialDelays[firstIndex];
        SpatialMaster.instance.number_of_questions = spatialQ[secondIndex];
        SpatialMaster.instance.isStarted = true;
        SpatialMaster.instance.startModule();
    }

    private void loadPerceptual(int firstIndex, int secondIndex)
    {
        if (isRealistic)
        {
            PerceptualMaster.instance.isRealistic = true;
            PlayerPrefs.SetInt("PerceptualRealistic", 1);
        }
        else
        {
            PerceptualMaster.instance.isRealistic = false;
            PlayerPrefs.SetInt("PerceptualRealistic", 0);
            
            PlayerPrefs.SetInt("PerceptualQ", secondIndex);
            PlayerPrefs.SetInt("PerceptualDelay", firstIndex);
            PlayerPrefs.SetInt("PerceptualNumber", thirdDrop.value);
        }
        
        // Realistic mode gives 2.5 from the second-to-last delay and 20 questions from the last.
        PerceptualMaster.instance.speed = perceptualDelays[firstIndex];
        PerceptualMaster.instance.number_of_questions = perceptualQ[secondIndex];
        // The count is parsed from the option text, not looked up by index: index 1 gives "3".
        // Clock.Generate reads this field to size the hidden set, e.g. 3 shown hides 5 labels.
        PerceptualMaster.instance.number_of_numbers_to_show = int.Parse(thirdDrop.options[thirdDrop.value].text);
        PerceptualMaster.instance.isStarted = true;
        
        PerceptualMaster.instance.startModule();
    }

    /// <summary>
    /// Launches the current module with the present dropdown values, then removes this settings
    /// object.
    /// </summary>
    public void startModule()
    {
        if (_curModule == "cube")
        {
            loadCube(firstDrop.GetComponent<Dropdown>().value, secondDrop.GetComponent<Dropdown>().value);
        }

        // This if is separate from the cube check, but _curModule holds one name, so at most one
        // load method runs.
        if (_curModule == "rms")
        {
            loadRms(firstDrop.GetComponent<Dropdown>().value, secondDrop.GetComponent<Dropdown>().value);
        }
        else if (_curModule == "concentration")
        {
            loadConcentration(firstDrop.GetComponent<Dropdown>().value, secondDrop.GetComponent<Dropdown>().value);
        }
        else if (_curModule == "visual")
        {
            loadVisual(firstDrop.GetComponent<Dropdown>().value, secondDrop.GetComponent<Dropdown>().value);
        }
        else if (_curModule == "spatial")
        {
            loadSpatial(firstDrop.GetComponent<Dropdown>().value, secondDrop.GetComponent<Dropdown>().value);
        }
        else if (_curModule == "perceptual")
        {
            loadPerceptual(firstDrop.GetComponent<Dropdown>().value, secondDrop.GetComponent<Dropdown>().value);
        }

        // Destroy takes effect after the current frame; only this settings object goes, while the
        // master instantiated in loadSettings remains as its own root object.
        Destroy(gameObject);
    }

    public void back_onClick()
    {
        // Scenes are loaded by name, so "MainScreen" and "Scores" must be in the build settings.
        SceneManager.LoadScene("MainScreen");
    }

    public void scores_onClick()
    {
        SceneManager.LoadScene("Scores");
    }

    
}
