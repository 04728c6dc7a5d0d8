using System.Collections;
using UnityEngine;

/// <summary>
/// One perceptual question: counts it and shows four clocks, each with a random type, black or
/// white, and a random first number, for the master's speed, then hands over to the answer canvas.
/// </summary>
public class PerceptualGenerator : MonoBehaviour
{
    public Clock[] clocks;
    public GameObject answerCanvas;

    void Start()
    {
        PerceptualMaster.instance.question_counter++;
        PerceptualMaster.instance.correctAnswerList.Clear();
        foreach (Clock clock in clocks)
        {
            Color color = Random.Range(0, 2) == 0 ? Color.black : Color.white;
            // Each clock records its answer, so a question has one answer per clock.
            clock.Generate(Random.Range(0, 2) == 1, color, Random.Range(1, 9), true);
        }
        StartCoroutine(showClocks());
    }

    IEnumerator showClocks()
    {
        yield return new WaitForSeconds(PerceptualMaster.instance.speed);
        Instantiate(answerCanvas);
        Destroy(this.gameObject);
    }
}
