using UnityEngine;

/// <summary>
/// An awning as the customer configures it. Lengths are millimetres in ranges (x min, y max,
/// z value); heightFront and depth are metres, written back by the built model.
/// </summary>
[System.Serializable]
public class Awning
{
    public string name;
    public int index;
    public int type;
    public FenveroColor color;
    public Vector3Int width;
    public Vector3Int height;
    public Vector3Int ext;
    public Vector3Int angle;
    public int inOut;
    public int twoArms;
    public int consoleMinDist;
    public float heightFront;
    public float depth;
    public Led led;
    public AwningVolant volant;
    public Heating heating;
    public Decor decor;
    public string fabric;
    public int tiling;
}

/// <summary>
/// The valance of an awning, or of a terrace as an add-on: type 0 is none, 5 the plus volant
/// with its own fabric; ext indexes possibleExt (mm).
/// </summary>
[System.Serializable]
public class AwningVolant
{
    public bool available;
    public bool plus;
    public int type;
    public int[] allowedTypes;
    public int inOut;
    public int[] possibleExt;
    public int ext;
    public string fabric;
    public int tiling;
}
