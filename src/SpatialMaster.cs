using UnityEngine;

/// <summary>
/// Holds the shared state of the spatial test. SpatialGenerator counts each question and sets
/// currentAnswer; SpatialAnswerButtons scores against it.
/// </summary>
public class SpatialMaster : MonoBehaviour
{
    public float delay;
    public int number_of_questions;
    public int question_counter;
    public int currentAnswer;
    public bool isRealistic;
    public bool isStarted;
    public int correctAnswers;

    public GameObject SpatialGenerator;

    /// <summary>
    /// Assigned in Start, so it is null before then.
    /// </summary>
    public static SpatialMaster instance { get; set; }

    private void Start()
    {
        instance = this;
        question_counter = 0;
        correctAnswers = 0;
    }

    public void startModule()
    {
        Instantiate(SpatialGenerator);
    }
}
