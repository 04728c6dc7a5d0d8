/*
 * Holds the shared state of the concentration module behind a static instance set in Start, which
 * the generator and answer buttons read and write.
 */
using UnityEngine;

public class ConcentrationMaster : MonoBehaviour
{
    public GameObject concentrationGenerator;

    public int sets;
    public int number_of_questions;
    public int question_counter;
    public bool isRealistic;
    public float startTime;
    public int exitCounter;
    public bool isStarted;
    public int correctAnswers;
    public static ConcentrationMaster instance { get; set; }
    // Use this for initialization
    void Start()
    { 
        instance = this;
        question_counter = 0;
        correctAnswers = 0; // 맞춘 문제수 

    }

    /// <summary>
    /// Spawns a copy of concentrationGenerator as a child of this object.
    /// </summary>
    public void startModule()
    {
        GameObject generator = Instantiate(concentrationGenerator);
        generator.transform.SetParent(gameObject.transform);
    }
}
