using UnityEngine;

/// <summary>A spline point of a fabric: pos 0 start, 1 sag in the middle, 2 end.</summary>
[System.Serializable]
public class PTSprites
{
    public int pos;
    public Transform point;
    public Vector3 up;
}
