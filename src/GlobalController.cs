/*
 * Keeps a single GlobalController: the first one to wake becomes Instance, and any later copy
 * destroys its whole GameObject. TestsMainController reads its IsDebug flag.
 */
using UnityEngine;

public class GlobalController : MonoBehaviour
{
    public bool IsDebug;
    public bool UseAnimations;

    private static GlobalController _instance;
    public static GlobalController Instance => _instance;

    private void Awake()
    {
        if(_instance != null && _instance != this)
        {
            Destroy(gameObject);
        }

        else
        {
            _instance = this;
        }

    }
}
