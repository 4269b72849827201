/*
 * Keeps one static Instance: a second copy destroys its GameObject in Awake, and the reference is
 * cleared when the application quits.
 */
using UnityEngine;
using UnityEngine.Networking;

public class CoroutineHandler : MonoBehaviour
{
    public static CoroutineHandler Instance = null;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
    }

    void OnApplicationQuit()
    {
        Instance = null;
    }
}
