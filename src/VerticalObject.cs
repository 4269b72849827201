using UnityEngine;

/// <summary>The meshes of one vertical type, and of each form of it.</summary>
[System.Serializable]
public class VerticalObject
{
    public GameObject[] mainObjects;
    public Combination[] formObjects;
}
