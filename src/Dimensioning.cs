using UnityEngine;

/// <summary>The dimension lines of an awning.</summary>
public class Dimensioning : MonoBehaviour
{
    public void Set(int width, int depth, int height, int heightFront, bool visible)
    {
    }

    public void Pause()
    {
    }
}
