using UnityEngine;

/// <summary>The search box of the colour and fabric menus.</summary>
public class Searcher : MonoBehaviour
{
    public static Searcher Instance;
    private void Awake()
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

    private void OnApplicationQuit()
    {
        Instance = null;
    }

    public void ResetColors()
    {
    }

    public void FinishColors()
    {
    }

    public void ResetFabrics()
    {
    }

    public void FinishFabrics()
    {
    }
}
