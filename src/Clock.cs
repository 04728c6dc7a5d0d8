/*
 * Lays out one clock face for a perceptual question and, when asked, records its answer. Generate
 * shows either the rectangle face (child 1) or the circle face (child 0) and numbers its labels in
 * sequence. It then hides a random set of them, sized by
 * PerceptualMaster.instance.number_of_numbers_to_show, rotates the child at index 10 to one of
 * eight 45-degree steps, and can swap to a white-on-black scheme. When isTrue is set it appends
 * the number at that angle to PerceptualMaster.instance.correctAnswerList, so the shared count and
 * list must be ready before Generate runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class Clock : MonoBehaviour
{
    /// <summary>
    /// Face roots activated for clockType false and true respectively; the labels themselves are
    /// reached through child 0 and child 1 of this object, not through these fields.
    /// </summary>
    public GameObject Circle;
    public GameObject Rectangle;

    /// <summary>
    /// clockType picks the face (true: Rectangle and child 1, false: Circle and child 0);
    /// firstNumber is the text given to the first TextMesh found; isTrue adds this clock's answer
    /// to the shared list. Both branches run the same steps on their own face.
    /// </summary>
    public void Generate(bool clockType, Color color, int firstNumber, bool isTrue)
    {
        // Eight positions in 45-degree steps. The index into this array plus 2 is the child index
        // of the slot that angle points at, e.g. angles[1] = 315 goes with slot child 3, matching
        // the isTrue lookup below.
        int[] angles = {0, 315, 270, 225, 180, 135, 90, 45};
        // Default angle, kept as is when more than five numbers are shown.
        int correctAngle = angles[Random.Range(0, 8)];
        List<int> hideNumbers = new List<int>();
        
        if (clockType)
        {
            Rectangle.SetActive(true);
            // Numbers are written before any slot is hidden, because GetComponentsInChildren
            // without includeInactive skips inactive objects, so a label switched off first would
            // keep its old text.
            TextMesh[] texts = gameObject.transform.GetChild(1).GetComponentsInChildren<TextMesh>();
            foreach (TextMesh text in texts)
            {
                text.text = firstNumber.ToString();
                firstNumber++;
                // Labels count up and wrap from 8 back to 1, e.g. firstNumber 7 gives 7, 8, 1, 2,
                // 3, 4, 5, 6 in component order.
                if (firstNumber == 9)
                {
                    firstNumber = 1;
                }
            }
            
            int selectedHideNumber = 0;
            int index = 0;

            // Picks 8 minus the shown count distinct slot indices in 2..9, since Range's int max
            // is exclusive; e.g. 3 shown hides 5 slots and 8 shown hides none. The do/while
            // rerolls any duplicate.
            for (int i = 0; i < 8 - PerceptualMaster.instance.number_of_numbers_to_show; ++i)
            {
                do
                {
                    selectedHideNumber = Random.Range(2, 10);
                } while (hideNumbers.Contains(selectedHideNumber));
                
                hideNumbers.Add(selectedHideNumber);
            }
            
            // Sorting lets the next loop walk slots 2..9 once while advancing a single index into
            // the list.
            hideNumbers.Sort();

            for (int i = 2; i < 10; i++)
            {
                if (index < hideNumbers.Count && hideNumbers[index] == i)
                {
                    index++;
                    // Hiding a slot activates its child 0 and deactivates its child 1, the
                    // TextMesh read later; that label's text stays set.
                    gameObject.transform.GetChild(1).GetChild(i).GetChild(0).gameObject.SetActive(true);
                    gameObject.transform.GetChild(1).GetChild(i).GetChild(1).gameObject.SetActive(false);
                }
            }

            // With five or fewer shown, at least three slots are hidden, so this reroll ends. It
            // forces the angle onto a hidden slot, randomAngle + 2 being that slot's child index.
            // With six or more shown, the default angle may land on a visible label.
            if (PerceptualMaster.instance.number_of_numbers_to_show <= 5)
            {
                int randomAngle;
                do
                {
                    randomAngle = Random.Range(0, 8);
                } while (!hideNumbers.Contains(randomAngle + 2));
                
                correctAngle = angles[randomAngle];
            }
            
            // Child 10 turns about Z by the chosen angle.
            gameObject.transform.GetChild(1).GetChild(10).transform.rotation = Quaternion.Euler(new Vector3(0, 0, correctAngle));

            // Passing true includes inactive renderers, so hidden slot parts also get the color
            // scheme.
            Renderer[] renderers = gameObject.transform.GetChild(1).GetComponentsInChildren<Renderer>(true);
            foreach (Renderer renderer in renderers)
            {
                // Only black changes anything: frame-tagged materials go white, background-tagged
                // ones black and every TextMesh white. Any other color leaves the face as
                // authored.
                if (color == Color.black)
                {
                    if (renderer.tag == "PerceptualFrameColor")
                    {
                        renderer.material.SetColor("_Color", Color.white);
                    }
                    if (renderer.tag == "PerceptualBackgroundColor")
                    {
                        renderer.material.SetColor("_Color", Color.black);
                    }
                    if (renderer.GetComponent<TextMesh>() != null)
                    {
                        renderer.GetComponent<TextMesh>().color = Color.white;
                    }
                }
            }

            // Reads the label in the slot the angle points at (slot = 2 + the angle's index in
            // angles, e.g. 90 is angles[6], slot 8) and appends its parsed number. The text is
            // read from child 1 even when that slot is hidden.
            if (isTrue)
            {
                if (correctAngle == 0)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(1).GetChild(2).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 45)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(1).GetChild(9).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 90)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(1).GetChild(8).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 135)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(1).GetChild(7).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 180)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(1).GetChild(6).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 225)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(1).GetChild(5).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 270)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(1).GetChild(4).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 315)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(1).GetChild(3).GetChild(1).GetComponent<TextMesh>().text));
                }
            }
        }
        else
        {
            // Same steps as above on the circle face under child 0; a change to either branch
            // needs the matching change in the other.
            Circle.SetActive(true);
            TextMesh[] texts = gameObject.transform.GetChild(0).GetComponentsInChildren<TextMesh>();
            foreach (TextMesh text in texts)
            {
                text.text = firstNumber.ToString();
                firstNumber++;
                if (firstNumber == 9)
                {
                    firstNumber = 1;
                }
            }
            
            int selectedHideNumber = 0;
            int index = 0;

            for (int i = 0; i < 8 - PerceptualMaster.instance.number_of_numbers_to_show; ++i)
            {
                do
                {
                    selectedHideNumber = Random.Range(2, 10);
                } while (hideNumbers.Contains(selectedHideNumber));
                
                hideNumbers.Add(selectedHideNumber);
            }
            
            hideNumbers.Sort();

            for (int i = 2; i < 10; i++)
            {
                if (index < hideNumbers.Count && hideNumbers[index] == i)
                {
                    index++;
                    gameObject.transform.GetChild(0).GetChild(i).GetChild(0).gameObject.SetActive(true);
                    gameObject.transform.GetChild(0).GetChild(i).GetChild(1).gameObject.SetActive(false);
                }
            }

            if (PerceptualMaster.instance.number_of_numbers_to_show <= 5)
            {
                int randomAngle;
                do
                {
                    randomAngle = Random.Range(0, 8);
                } while (!hideNumbers.Contains(randomAngle + 2));
                
                correctAngle = angles[randomAngle];
            }
            
            gameObject.transform.GetChild(0).GetChild(10).transform.rotation = Quaternion.Euler(new Vector3(0, 0, correctAngle));

            Renderer[] renderers = gameObject.transform.GetChild(0).GetComponentsInChildren<Renderer>(true);
            foreach (Renderer renderer in renderers)
            {
                if (color == Color.black)
                {
                    if (renderer.tag == "PerceptualFrameColor")
                    {
                        renderer.material.SetColor("_Color", Color.white);
                    }
                    if (renderer.tag == "PerceptualBackgroundColor")
                    {
                        renderer.material.SetColor("_Color", Color.black);
                    }
                    if (renderer.GetComponent<TextMesh>() != null)
                    {
                        renderer.GetComponent<TextMesh>().color = Color.white;
                    }
                }
            }
            
            if (isTrue)
            {
                if (correctAngle == 0)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(0).GetChild(2).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 45)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(0).GetChild(9).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 90)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(0).GetChild(8).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 135)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(0).GetChild(7).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 180)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(0).GetChild(6).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 225)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(0).GetChild(5).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 270)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(0).GetChild(4).GetChild(1).GetComponent<TextMesh>().text));
                }
                else if (correctAngle == 315)
                {
                    PerceptualMaster.instance.correctAnswerList.Add(int.Parse(gameObject.transform.GetChild(0).GetChild(3).GetChild(1).GetComponent<TextMesh>().text));
                }
            }
        }
    }
}
