using UnityEngine;

/// <summary>A button of the decoration menu.</summary>
public class AddDecoButton : MonoBehaviour
{
    public void Set(int index)
    {
    }
}
