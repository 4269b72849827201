/*
 * Keeps one shared instance that records each frame whether the pointer is clear of UI objects.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PointerManager : MonoBehaviour
{
    public bool isValidPointer;

    public static PointerManager Instance;

    /// <summary>
    /// A later duplicate destroys its own GameObject, keeping the first instance.
    /// </summary>
    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    void OnApplicationQuit()
    {
        Instance = null;
    }

    void Update()
    {
        isValidPointer = false;

        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        isValidPointer = true;
    }
}
