/*
 * Scene singleton holding module settings and results; CubeGenerator reads speed and writes
 * position through instance, and startModule spawns a generator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CubeMaster : MonoBehaviour
{
    public float speed;
    public int number_of_questions;
    public int question_counter;
    public bool isRealistic;
    public int exitCounter;

    public int position;
    public int correctAnswers;
    public bool isStarted;

    public GameObject CubeGenerator;

    public static CubeMaster instance { get; set; }

    private void Start()
    {
        // Assigned in Start, so instance stays null until this runs.
        instance = this;
        question_counter = 0;
        correctAnswers = 0;
    }

    public void startModule()
    {
        Instantiate(CubeGenerator);
    }
}
