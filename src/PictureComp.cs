using UnityEngine;

/// <summary>The camera pose of a picture, in thousandths of a metre and of a degree.</summary>
[System.Serializable]
public class PictureComp
{
    public Vector3Int pos;
    public Vector3Int rot;
}
