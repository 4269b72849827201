using UnityEngine;

/// <summary>
/// The 3D model of a terrace product, on the root of its prefab: it lays out its parts from the
/// terrace's values.
/// </summary>
public class Terrazzas : MonoBehaviour
{
    public TerrazzaSystem[] Systems;
    public PillarSystem[] PillarSystems;
    public UbeSetter ube;
    public bool singleFront;

    [HideInInspector]
    public bool[][] hiddenPillars;
    [HideInInspector]
    public float[][] pillarOffsets;
    [HideInInspector]
    public float widthSize;

    public void Setup(Terrazza terrazza, bool initialSetup)
    {
    }

    public void SetFabricBarTop(bool isOn)
    {
    }

    public void SetFabricBarLow(bool isOn)
    {
    }
}
