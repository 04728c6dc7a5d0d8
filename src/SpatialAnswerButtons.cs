using UnityEngine;

/// <summary> Scrip that has a definition of all 10 buttons </summary>
public class SpatialAnswerButtons : MonoBehaviour {
    /// <summary> Default prefab that is instantiated after button press </summary>
    public GameObject SpatialGenerator;
    /// <summary> Result canvas prefab </summary>
    public GameObject ResultCanvas;
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnOne_onClick()
    {
        // A point is added only when the pressed number matches currentAnswer. A wrong press still
        // moves on to the next question.
        if (SpatialMaster.instance.currentAnswer == 1)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnTwo_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 2)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnThree_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 3)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnFour_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 4)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnFive_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 5)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnSix_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 6)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnSeven_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 7)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnEight_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 8)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnNine_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 9)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }
    /// <summary> Function for button pressed and evaluation of validity of that choice </summary>
    public void btnTen_onClick()
    {
        if (SpatialMaster.instance.currentAnswer == 10)
        {
            SpatialMaster.instance.correctAnswers++;
        }
        CheckEnd();
    }

    /// <summary> Function that checks if player has finished required number of questions,
    /// if it has displays result canvas else instantiates default prefab </summary>
    private void CheckEnd()
    {
        // Check if it has finished
        Destroy(this.gameObject);
        // Destroy takes effect at the end of the frame, so the code below still runs after it is
        // called.
        if (SpatialMaster.instance.isRealistic)
        {
            // In realistic mode the delay drops by 0.5 when the counter reads 10 and again at 20,
            // making later questions faster.
            if (SpatialMaster.instance.question_counter == 10 || SpatialMaster.instance.question_counter == 20)
            {
                SpatialMaster.instance.delay -= 0.5f;
            }
        }
        // Another generator is created until the counter equals number_of_questions, and then the
        // result canvas takes its place. A counter that passes the target without matching it
        // never ends the round.
        if (SpatialMaster.instance.number_of_questions != SpatialMaster.instance.question_counter)
        {
            Instantiate(SpatialGenerator);
        }
        else
        {
            Instantiate(ResultCanvas);
        }
    }
}
