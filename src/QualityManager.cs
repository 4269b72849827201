using UnityEngine;

/// <summary>Rendering quality: the reflection probe of the scene and the bloom effect.</summary>
public class QualityManager : MonoBehaviour
{
    public ReflectionProbe Probe;

    public static QualityManager Instance;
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

    public void RefreshReflection()
    {
    }

    public void SetBloom(bool isOn)
    {
    }
}
