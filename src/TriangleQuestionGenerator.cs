/*
 * Drives the concentration rounds: it picks two distinct comparison rules, shows them for five
 * seconds, then shows triangles one at a time for the answer buttons to judge against the previous
 * triangle. generateQuestions starts each set and generateTriangle draws each triangle, raising
 * ConcentrationMaster.instance.question_counter. destroyObject, called by the buttons before the
 * next triangle, moves the current triangle into prevTriangle or clears it at a set's end. The
 * buttons reach this state through the static instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TriangleQuestionGenerator : MonoBehaviour
{

    public Text firstQuestion, secondQuestion;    // 화면에 보여지는 문제들
    private Color[] colors = { Color.red, Color.cyan, Color.yellow, Color.green };   // 삼각형의 대표 색 
    private int[] orientations = { 0, 90, 180, 270 };
    public Canvas questionCanvas;       // 질문이 나올 때 보이는 캔버스 
    public Canvas buttonsCanvas;        // 버튼의 대한 캔버스 

    public GameObject triangleGO;

    public List<int> curQuestions = new List<int>();   // 0은 orientation, 1는 색, 2는 dots
    public Triangle prevTriangle, curTriangle;   // 현재 삼각형과 직전 삼각형 
    public Sprite[] sprites;


    int rndDots;
    int rndColor;
    int rndOri;

    public static TriangleQuestionGenerator instance { get; set; }
    // Use this for initialization
    void Start()
    {
        // Only the first generator becomes instance and starts the coroutine; later ones do
        // neither.
        if (instance == null)
        {
            instance = this;
            ConcentrationMaster.instance.startTime = Time.time;
            StartCoroutine(generateQuestions());       // 문제 생성 (5초동안) 후, 문제를 풀기
        }
    }

    // 랜덤으로 2개의 문제 생성 후, 제 시된다 
    public IEnumerator generateQuestions()
    {
        // A fresh Triangle, with zero dots, zero rotation and a color equal to Color.clear, marks
        // that the set has no real previous triangle yet.
        prevTriangle = new Triangle();       // 이전 삼각형 초기화 
        buttonsCanvas.enabled = false;
        curQuestions.Clear();       // 문제 new 

        // Random.Range with ints excludes the upper bound, so rules are 0 to 2, and the loop below
        // redraws until the second rule differs from the first.
        int rule = Random.Range(0, 3);
        

        curQuestions.Add(rule);

        do           // 두 문제의 비교 대상 동일하면 안됨 ex) 색 동일한 & 색 다른 문제 나옴 
        {
            rule = Random.Range(0, 3);        // 무작위로 문제를 out
        } while (curQuestions.Contains(rule));

        curQuestions.Add(rule);
        // 문제 sync 
        switch (curQuestions[0])
        {
            case 0:
                firstQuestion.text = "Same orientation with previous one";
                break;
            case 1:
                firstQuestion.text = "Same color with previous one";
                break;
            case 2:
                firstQuestion.text = "Same number of dots with previous one";
                break;
        }

        switch (curQuestions[1])
        {
            case 0:
                secondQuestion.text = "Same orientation with previous one";
                break;
            case 1:
                secondQuestion.text = "Same color with previous one";
                break;
            case 2:
                secondQuestion.text = "Same number of dots with previous one";
                break;
        }

        questionCanvas.enabled = true;      // 문제 보이기 
        yield return new WaitForSeconds(5f);   // 5초 동안 문제보여주고 
        questionCanvas.enabled = false;     // 문제 허물기 

        generateTriangle();     // 문제를 제시 
        buttonsCanvas.enabled = true;       // 대답

    }


    public void generateTriangle()
    {
        ConcentrationMaster.instance.question_counter++;

        do              // 제시할 삼각형이 조건을 만족하는 지 확인
        { 
            // dots picks one of five sprites, and color and orientation one of four entries each;
            // these ranges must match the array lengths.
            rndDots = Random.Range(0, 5);
            rndColor = Random.Range(0, 4);
            rndOri = Random.Range(0, 4);


            curTriangle = new Triangle();       // new 
            curTriangle.dots = rndDots;
            curTriangle.color = colors[rndColor];
            curTriangle.rotation = orientations[rndOri];

        } while (!checkPrevious());      // 비교 후, false면 
        
        // 삼각형 만들기 
        SpriteRenderer triangleRenderer = triangleGO.GetComponent<SpriteRenderer>();
        // The chosen look is written onto triangleGO itself and a copy is then instantiated, so
        // the template keeps the last triangle's settings.
        triangleRenderer.sprite = sprites[rndDots];
        triangleRenderer.color = colors[rndColor];
        Vector3 v3 = triangleRenderer.transform.rotation.eulerAngles;
        v3.z = orientations[rndOri];
        triangleRenderer.transform.rotation = Quaternion.Euler(v3);

        
        Instantiate(triangleGO);       // 화면에 generate 

        
    }

    private bool checkPrevious()
    {
        if(prevTriangle == null)
        {
            return true;
        }

        // Rejects a triangle that matches the previous one on both asked properties, so at most
        // one of the top and bottom answers is right and the middle answer covers neither; the six
        // checks cover every ordered pair of distinct rules.
        if (curQuestions[0] == 0 && curQuestions[1] == 1 && (prevTriangle.rotation == curTriangle.rotation && prevTriangle.color == curTriangle.color))
        {
                return false;
        }

        if (curQuestions[0] == 0 && curQuestions[1] == 2 && (prevTriangle.rotation == curTriangle.rotation && prevTriangle.dots == curTriangle.dots))
        {
                return false;
        }

        if (curQuestions[0] == 1 && curQuestions[1] == 2 && ( prevTriangle.color == curTriangle.color && prevTriangle.dots == curTriangle.dots))
        {
                return false;
        }

        if (curQuestions[0] == 1 && curQuestions[1] == 0 && (prevTriangle.rotation == curTriangle.rotation && prevTriangle.color == curTriangle.color))
        {
                return false;
        }

        if (curQuestions[0] == 2 && curQuestions[1] == 1 && (prevTriangle.color == curTriangle.color && prevTriangle.dots == curTriangle.dots))
        {
            return false;
        }

        if (curQuestions[0] == 2 && curQuestions[1] == 0 && (prevTriangle.rotation == curTriangle.rotation && prevTriangle.dots == curTriangle.dots))
        {
            return false;
        }

        return true;
    }

    public void destroyObject(bool endOfSet)
    {
        // 마지막 문제면 
        if(endOfSet)
        {
            prevTriangle = null;
        }

        else
        {
            prevTriangle = curTriangle;     // 이전 삼각형에 대한 정보 저장 
        }
        
        // Only one object tagged Triangle is destroyed per call.
        Destroy(GameObject.FindGameObjectWithTag("Triangle"));      // 삼각형 destory 
    }
}

// 삼각형 정보
public class Triangle
{
    
    /// <summary>
    /// dots indexes sprites, and rotation is a z angle in degrees taken from orientations.
    /// </summary>
    public int dots;
    public Color color;
    public int rotation;
    
}
