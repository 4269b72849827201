using UnityEngine;

/// <summary>A shading fabric that extends along its rails.</summary>
public class Extender : MonoBehaviour
{
    public void SetTiling()
    {
    }

    public void InOut(float value)
    {
    }
}
