/*
 * Scores one cube question from six face buttons: each handler gives a point when
 * CubeMaster.instance.position equals its face's code (top 1, bottom 2, left 3, right 4, back 5,
 * front 6), then calls checkEnd. checkEnd removes this button set, counts the question and spawns
 * either the result canvas or a new cube generator.
 */
using UnityEngine;

public class CubeAnswerButtons : MonoBehaviour
{
    public GameObject resultCanvas, cubeGenerator;


    public void btnLeft_onClick()
    {

        if (CubeMaster.instance.position == 3)
        {
            CubeMaster.instance.correctAnswers++;
        }
        checkEnd();
    }

    public void btnRight_onClick()
    {

        if (CubeMaster.instance.position == 4)
        {
            CubeMaster.instance.correctAnswers++;
        }
        checkEnd();
    }

    public void btnFront_onClick()
    {

        if (CubeMaster.instance.position == 6)
        {
            CubeMaster.instance.correctAnswers++;
        }
        checkEnd();
    }

    public void btnBack_onClick()
    {

        if (CubeMaster.instance.position == 5)
        {
            CubeMaster.instance.correctAnswers++;
        }
        checkEnd();
    }

    public void btnTop_onClick()
    {

        if (CubeMaster.instance.position == 1)
        {
            CubeMaster.instance.correctAnswers++;
        }
        checkEnd();
    }

    public void btnBottom_onClick()
    {

        if (CubeMaster.instance.position == 2)
        {
            CubeMaster.instance.correctAnswers++;
        }
        checkEnd();
    }

    void checkEnd()
    {
        // Unity's Destroy takes effect at the end of the frame, so the rest of this method still
        // runs.
        Destroy(this.gameObject);
        CubeMaster.instance.question_counter++;

        // In realistic mode the speed drops at 10, 20, 25 and 30 questions, reaching -1 at 30;
        // other counts keep the last value.
        if (CubeMaster.instance.isRealistic)
        {
            if (CubeMaster.instance.question_counter == 10)
            {
                CubeMaster.instance.speed = 0.5f;
            }
            else if (CubeMaster.instance.question_counter == 20)
            {
                CubeMaster.instance.speed = 0.3f;
            }
            else if (CubeMaster.instance.question_counter == 25)
            {
                CubeMaster.instance.speed = 0f;
            }
            else if (CubeMaster.instance.question_counter == 30)
            {
                CubeMaster.instance.speed = -1.0f;
            }
        }

        if (CubeMaster.instance.question_counter == CubeMaster.instance.number_of_questions)
        {

            Instantiate(resultCanvas);
        }

        else
        {
            Instantiate(cubeGenerator);
        }


    }


}
