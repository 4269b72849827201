using UnityEngine;

/// <summary>Shows one section of an inspector at a time, skipping unavailable sections.</summary>
public class InspectorSwitcher : MonoBehaviour
{
    public void SetAvailables(bool[] available)
    {
    }

    public void Switch()
    {
    }

    public void Switch(int index)
    {
    }
}
