using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the shared state of the rms test. ResultsCanvasScript averages correctDigits, one count
/// of correct digits per question.
/// </summary>
public class RmsMaster : MonoBehaviour
{
    public float speed;
    public int number_of_questions;
    public bool isRealistic;
    public bool isStarted;
    public List<int> correctDigits = new List<int>();

    public GameObject rmsGenerator;

    /// <summary>
    /// Assigned in Start, so it is null before then.
    /// </summary>
    public static RmsMaster instance { get; set; }

    private void Start()
    {
        instance = this;
        correctDigits.Clear();
    }

    public void startModule()
    {
        Instantiate(rmsGenerator);
    }
}
