using System.Collections;
using UnityEngine;

/// <summary>
/// One spatial question: counts it, picks the answer 1 to 10 and shows that place for the
/// master's delay, then hands over to the answer canvas.
/// </summary>
public class SpatialGenerator : MonoBehaviour
{
    /// <summary> Ten places, hidden at first; places[k] stands for answer k+1 </summary>
    public GameObject[] places;
    public GameObject answerCanvas;

    void Start()
    {
        SpatialMaster.instance.question_counter++;
        // Integer Random.Range excludes the maximum, so 1–10.
        SpatialMaster.instance.currentAnswer = Random.Range(1, 11);
        StartCoroutine(showPlace());
    }

    IEnumerator showPlace()
    {
        places[SpatialMaster.instance.currentAnswer - 1].SetActive(true);
        yield return new WaitForSeconds(SpatialMaster.instance.delay);
        Instantiate(answerCanvas);
        Destroy(this.gameObject);
    }
}
