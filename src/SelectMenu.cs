using UnityEngine;

/// <summary>The texture menu of My Home: wall or ground textures in groups.</summary>
public class SelectMenu : MonoBehaviour
{
    public void Set(string key, TextureGroup[] groups, bool isWall)
    {
    }
}
