/*
 * Holds a serializable array of textures, so textures can be stored and set up in groups.
 */
using UnityEngine;

[System.Serializable]
public class TextureGroup
{
    public Texture[] textures;
}
