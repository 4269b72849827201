using UnityEngine;

/// <summary>
/// The meshes of one pillar type: meshes and wallMeshes ordered first, middle, last.
/// </summary>
[System.Serializable]
public class PillarType
{
    public GameObject[] meshes;
    public GameObject[] wallMeshes;
    public Combination[] discharges;
    public Combination[] noDischarges;
}
