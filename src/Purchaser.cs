using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys a locked module from the store. A paid answer sets the module's PlayerPrefs flag, which
/// MainButtons polls to hide the buy button.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public static Purchaser Instance { get; set; }

    void Awake()
    {
        Instance = this;
    }

    public void BuyRms()
    {
        BuyProduct("rmsGame");
    }

    public void BuyConcentration()
    {
        BuyProduct("concentrationGame");
    }

    public void BuyVisual()
    {
        BuyProduct("visualGame");
    }

    public void BuySpatial()
    {
        BuyProduct("spatialGame");
    }

    public void BuyPerceptual()
    {
        BuyProduct("perceptualGame");
    }

    /// <summary> The product id is the module's flag name </summary>
    void BuyProduct(string flag)
    {
        Store.Buy(flag, paid =>
        {
            if (paid)
            {
                PlayerPrefs.SetInt(flag, 1);
            }
        });
    }
}
