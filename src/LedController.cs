using UnityEngine;

/// <summary>The LED bars of an awning.</summary>
public class LedController : MonoBehaviour
{
    public GameObject[] LedBars;
    public Transform LedParent;

    public void Init(Awning awning)
    {
    }

    public void SetBars(bool isOn)
    {
    }

    public void Switch(bool isOn)
    {
    }

    public void Set(float width, float distance)
    {
    }
}
