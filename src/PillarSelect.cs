using UnityEngine;

/// <summary>The click target of a pillar in the 3D view.</summary>
public class PillarSelect : MonoBehaviour
{
    public void Set(object[] message)
    {
    }
}
