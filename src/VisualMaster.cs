using UnityEngine;

/// <summary>
/// Holds the shared state of the visual test: the delay, the sets of 20 answers and the colour mix.
/// </summary>
public class VisualMaster : MonoBehaviour
{
    public int delay;
    public int sets;
    public string colorMix;
    public bool isRealistic;
    public bool isStarted;
    public int correctAnswers;

    public GameObject visualGenerator;

    /// <summary>
    /// Assigned in Start, so it is null before then.
    /// </summary>
    public static VisualMaster instance { get; set; }

    private void Start()
    {
        instance = this;
        correctAnswers = 0;
    }

    public void startModule()
    {
        Instantiate(visualGenerator);
    }
}
