using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the shared state of the perceptual test. Clock adds the answer of each clock to
/// correctAnswerList; PerceptualAnswerButtons scores against it.
/// </summary>
public class PerceptualMaster : MonoBehaviour
{
    public float speed;
    public int number_of_questions;
    /// <summary>
    /// How many numbers each clock shows.
    /// </summary>
    public int number_of_numbers_to_show;
    public int question_counter;
    public List<int> correctAnswerList = new List<int>();
    public bool isRealistic;
    public bool isStarted;
    public int correctAnswers;

    public GameObject perceptualGenerator;

    /// <summary>
    /// Assigned in Start, so it is null before then.
    /// </summary>
    public static PerceptualMaster instance { get; set; }

    private void Start()
    {
        instance = this;
        question_counter = 0;
        correctAnswers = 0;
    }

    public void startModule()
    {
        Instantiate(perceptualGenerator);
    }
}
