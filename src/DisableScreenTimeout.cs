/*
 * Keeps the screen from sleeping; DontDestroyOnLoad preserves this object across scene loads.
 */
using UnityEngine;

public class DisableScreenTimeout : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(this);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

}
