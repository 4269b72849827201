using UnityEngine;

public class PictureUI : MonoBehaviour
{
    /// <summary>What a drag does to the picture camera.</summary>
    public enum Tasks
    {
        Free,
        Near,
        Pan,
        Rotate,
        Far
    }
}
