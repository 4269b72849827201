using UnityEngine;

/// <summary>A decoration placed in My Home, with the handles that move, scale and turn it.</summary>
public class DecoHandler : MonoBehaviour
{
    public void Set(Decoration decoration, Transform decoPrefab)
    {
    }

    public void Activate(bool isOn)
    {
    }
}
