using UnityEngine;

/// <summary>Rendering quality: the reflection probe of the scene and the bloom effect.</summary>
public class QualityManager : MonoBehaviour
{
    public ReflectionProbe Probe;
    /// <summary>The bloom effect of the camera.</summary>
    public GameObject Bloom;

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

    /// <summary>Renders the reflection probe again, after the light or the surroundings changed.</summary>
    public void RefreshReflection()
    {
        Probe.RenderProbe();
    }

    public void SetBloom(bool isOn)
    {
        Bloom.SetActive(isOn);
    }
}
