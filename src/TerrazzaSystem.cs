using UnityEngine;

/// <summary>One bay of a terrace model, between two roof girders.</summary>
public class TerrazzaSystem : MonoBehaviour
{
    public RoofSetter roof;
    public WallController walls;
    public Distributor HeatingsBack;
    public Distributor HeatingsFront;
    public CabrioRoof cabrio;
}
