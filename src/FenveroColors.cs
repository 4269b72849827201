/// <summary>The colour sets of Resources/colors.json.</summary>
[System.Serializable]
public class FenveroColors
{
    public ColorSet[] colorSet;
}

[System.Serializable]
public class ColorSet
{
    public string _id;
    public FenveroColor[] color;
}

/// <summary>A named colour, r, g and b from 0 to 255.</summary>
[System.Serializable]
public class FenveroColor
{
    public string name;
    public int r;
    public int g;
    public int b;
}
