using UnityEngine;

/// <summary>One bay of a terrace model, between two roof girders.</summary>
public class TerrazzaSystem : MonoBehaviour
{
    public RoofSetter roof;
    public WallController walls;
    public Distributor HeatingsBack;
    public Distributor HeatingsFront;
    public CabrioRoof cabrio;
    /// <summary>The top of the bay, shown while selected; its extension and reach follow its scalers.</summary>
    public GameObject Top;
    /// <summary>The sub of the bay, shown while selected, with its fabric let down to its height and its LED.</summary>
    public GameObject Sub;
    public Transform SubFabric;
    public AddOnSwitcher SubLed;
}
