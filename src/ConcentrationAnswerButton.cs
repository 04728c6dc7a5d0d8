/*
 * Scores the answer buttons of the concentration game, where each triangle is judged against the
 * one before it under the two rules in TriangleQuestionGenerator.curQuestions. btnGeneralDown
 * records a press and btnGeneralUp acts on it through the top, middle or bottom handler, which
 * counts the answer, updates ConcentrationMaster.instance.correctAnswers and calls checkEnd.
 * checkEnd then shows the next triangle, starts a new set of rules, or swaps the buttons for the
 * result canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ConcentrationAnswerButton : MonoBehaviour {

    public Button btnUp, btnMid, btnBottom;
    public GameObject resultCanvas;
    int number_of_questions;
    public int sets, questions; 
    int totalQuestion;
    /// <summary>
    /// Static, so it is shared by all instances; the first press sets it and only a handler clears
    /// it, so a second button is not recorded before the first is released.
    /// </summary>
    static bool blockButton;

    List<int> buttonPressOrder;


    void Awake()
    {
        buttonPressOrder = new List<int>();
        blockButton = false;
        sets = ConcentrationMaster.instance.sets;
        questions = ConcentrationMaster.instance.number_of_questions;
        totalQuestion = ConcentrationMaster.instance.number_of_questions * ConcentrationMaster.instance.sets;
        ConcentrationMaster.instance.correctAnswers = 0;    // 0 점
    }

    
    void checkEnd()
    {
        // question_counter is raised by generateTriangle, so with questions = 5 it reads 5 after
        // the fifth triangle and 10 after the tenth, each closing a set.
        if (ConcentrationMaster.instance.question_counter % questions == 0 && ConcentrationMaster.instance.question_counter != 0)
        {

            // Passing true drops the previous triangle so the next set begins with nothing to
            // compare against.
            TriangleQuestionGenerator.instance.destroyObject(true);
            
            //게임종료
            if (number_of_questions == totalQuestion)
            {
                Destroy(this.gameObject);       // 버튼 캔버스를 삭제하고 
                Instantiate(resultCanvas);     // 결과화면 
            }

            //다음 문제로 
            else
            {
                // The top and bottom buttons stay off for the first triangle of a set, which has
                // no predecessor; btnMid_onClick turns them back on.
                if(btnUp.interactable)
                {
                    btnUp.interactable = false;
                }
                if(btnBottom.interactable)
                {
                    btnBottom.interactable = false;
                }
                StartCoroutine(TriangleQuestionGenerator.instance.generateQuestions());
                
            }
        }

        else
        {
            // The current triangle must become the previous one before generateTriangle overwrites
            // curTriangle, so these two calls cannot be swapped.
            TriangleQuestionGenerator.instance.destroyObject(false);
            TriangleQuestionGenerator.instance.generateTriangle();


        }
    }

    public void btnGeneralDown(Button btn)
    {
        if(btn.interactable)
        {
            if(btn.name == "btnUp" && !blockButton)
            {
                blockButton = true;
                buttonPressOrder.Add(0);
            }
            else if(btn.name == "btnMid" && !blockButton)
            {
                blockButton = true;
                buttonPressOrder.Add(1);
            }
            else if(btn.name == "btnBottom" && !blockButton)
            {
                blockButton = true;
                buttonPressOrder.Add(2);
            }
            
        }
        
    }

    public void btnGeneralUp()
    {
        if(buttonPressOrder.Count == 0)
        {
            return;
        }
        
        // Only the first recorded press is acted on, and the list is cleared afterwards so the
        // next release starts empty.
        if(buttonPressOrder[0] == 0)
        {
            btnUp_onClick();
        }
        else if(buttonPressOrder[0] == 1)
        {
            btnMid_onClick();
        }
        else if(buttonPressOrder[0] == 2)
        {
            btnBottom_onClick();
        }

        buttonPressOrder.Clear();
    }

    public void btnUp_onClick()
    {
        blockButton = false;
        number_of_questions++;
        

        Triangle previous = TriangleQuestionGenerator.instance.prevTriangle;
        Triangle cur = TriangleQuestionGenerator.instance.curTriangle;
        

        // The top button claims the first rule holds: 0 compares rotation, 1 color, 2 dots, and
        // each check adds a point only when that property matches.
        if (TriangleQuestionGenerator.instance.curQuestions[0] == 0)
        {
            checkOrientation(previous, cur);
        }

        else if (TriangleQuestionGenerator.instance.curQuestions[0] == 1)
        {
            checkColor(previous, cur);
        }

        else if (TriangleQuestionGenerator.instance.curQuestions[0] == 2)
        {
            checkDots(previous, cur);
        }
        
        Debug.Log(ConcentrationMaster.instance.correctAnswers);
        checkEnd();
    }

    public void btnBottom_onClick()
    {
        blockButton = false;
        number_of_questions++;

       
        Triangle previous = TriangleQuestionGenerator.instance.prevTriangle;
        Triangle cur = TriangleQuestionGenerator.instance.curTriangle;

        if (TriangleQuestionGenerator.instance.curQuestions[1] == 0)
        {
            checkOrientation(previous, cur);
        }

        else if (TriangleQuestionGenerator.instance.curQuestions[1] == 1)
        {
            checkColor(previous, cur);
        }

        else if (TriangleQuestionGenerator.instance.curQuestions[1] == 2)
        {
            checkDots(previous, cur);
        }


        Debug.Log(ConcentrationMaster.instance.correctAnswers);
        checkEnd();
    }

    public void btnMid_onClick()
    {
        blockButton = false;
        number_of_questions++;

        if (!btnUp.interactable)
        {
            btnUp.interactable = true;
        }
        
        if (!btnBottom.interactable)
        {
            btnBottom.interactable = true;
        }

        int beforeMid = ConcentrationMaster.instance.correctAnswers;

        // A Triangle made with new has the default color, which equals Color.clear and is not
        // among the generator's colors, so on the first triangle of a set the comparisons are
        // skipped and the middle answer scores.
        if (TriangleQuestionGenerator.instance.prevTriangle.color != Color.clear)
        {
            Triangle previous = TriangleQuestionGenerator.instance.prevTriangle;
            Triangle cur = TriangleQuestionGenerator.instance.curTriangle;
            
            for (int j = 0; j < 2; j++)
            {
                if (TriangleQuestionGenerator.instance.curQuestions[j] == 0)
                {
                    checkOrientation(previous, cur);
                }

                else if (TriangleQuestionGenerator.instance.curQuestions[j] == 1)
                {
                    checkColor(previous, cur);
                }

                else if (TriangleQuestionGenerator.instance.curQuestions[j] == 2)
                {
                    checkDots(previous, cur);
                }
            }
        }

        // The middle button claims neither rule holds: if no check added a point it earns one,
        // otherwise the added points are taken back. With orientation and color, a red 0° triangle
        // after a red 90° one gains a point in checkColor, so the score returns to beforeMid.
        if(beforeMid == ConcentrationMaster.instance.correctAnswers)
        {
            ConcentrationMaster.instance.correctAnswers++;
        }
        
        else
        {
            ConcentrationMaster.instance.correctAnswers = beforeMid;
        }

        Debug.Log(ConcentrationMaster.instance.correctAnswers);
        checkEnd();
    }

    public void checkOrientation(Triangle previous, Triangle cur)
    {
        if (previous.rotation == cur.rotation)
        {
            ConcentrationMaster.instance.correctAnswers++;
        }
    }

    public void checkColor(Triangle previous, Triangle cur)
    {
        if (previous.color == cur.color)
        {
            ConcentrationMaster.instance.correctAnswers++;
        }
    }

    public void checkDots(Triangle previous, Triangle cur)
    {
        if (previous.dots == cur.dots)
        {
            ConcentrationMaster.instance.correctAnswers++;
        }
    }
}
