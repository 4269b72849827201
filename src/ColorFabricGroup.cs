using UnityEngine;

/// <summary>One group of the colour or fabric menu: a header and its items, two a row.</summary>
public class ColorFabricGroup : MonoBehaviour
{
    public void SetColors(FenveroColor[] colors, int setIndex, string id, GameObject groupObject)
    {
    }

    public void SetFabrics(FabricGroup group, string key, string infoKey, int menuType, GameObject groupObject)
    {
    }
}
