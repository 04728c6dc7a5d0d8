using UnityEngine;

/// <summary> Number buttons 1 to 8 that answer the clocks of one perceptual question in order </summary>
public class PerceptualAnswerButtons : MonoBehaviour
{
    /// <summary> Generator prefab that is instantiated for the next question </summary>
    public GameObject PerceptualGenerator;
    /// <summary> Result canvas prefab </summary>
    public GameObject ResultCanvas;

    /// <summary> How many clocks of this question are answered </summary>
    private int answered;

    public void btnOne_onClick() { Answer(1); }
    public void btnTwo_onClick() { Answer(2); }
    public void btnThree_onClick() { Answer(3); }
    public void btnFour_onClick() { Answer(4); }
    public void btnFive_onClick() { Answer(5); }
    public void btnSix_onClick() { Answer(6); }
    public void btnSeven_onClick() { Answer(7); }
    public void btnEight_onClick() { Answer(8); }

    /// <summary> Scores one answer against the next clock's number; the last one ends the question </summary>
    private void Answer(int number)
    {
        if (PerceptualMaster.instance.correctAnswerList[answered] == number)
        {
            PerceptualMaster.instance.correctAnswers++;
        }
        answered++;
        if (answered == PerceptualMaster.instance.correctAnswerList.Count)
        {
            CheckEnd();
        }
    }

    /// <summary> Instantiates the next question's generator, or the result canvas after the last question </summary>
    private void CheckEnd()
    {
        Destroy(this.gameObject);
        if (PerceptualMaster.instance.number_of_questions != PerceptualMaster.instance.question_counter)
        {
            Instantiate(PerceptualGenerator);
        }
        else
        {
            Instantiate(ResultCanvas);
        }
    }
}
