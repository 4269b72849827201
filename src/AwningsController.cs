using UnityEngine;

/// <summary>The awning products; the fabric defaults are scene settings.</summary>
public class AwningsController : MonoBehaviour
{
    public string defaultFabricPath;
    public string defaultFabricName;
    public string defaultVolantPath;
    public string defaultPergoTexFabricName;
}
