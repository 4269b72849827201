using UnityEngine;

/// <summary>
/// The customer's house around the product: wall and ground textures, window colour, wall type,
/// decorations, the sun, and whether the building is hidden.
/// </summary>
[System.Serializable]
public class MyHome
{
    public int wall;
    public int wallGroup;
    public int type;
    public int ground;
    public int groundGroup;
    public FenveroColor window;
    public Decoration[] decos;
    public int sunDir;
    public float sunInt;
    public BoolValue hide;
}

/// <summary>A decoration object: position in thousandths of a metre, scale in thousandths.</summary>
[System.Serializable]
public class Decoration
{
    public int type;
    public Vector3Int pos;
    public int scale;
    public int angle;
}
