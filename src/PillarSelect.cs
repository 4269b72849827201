using UnityEngine;

/// <summary>The click target of a pillar in the 3D view: a click selects the pillar in PillarInspector.</summary>
public class PillarSelect : MonoBehaviour
{
    private object[] selection;

    /// <summary>Keeps the pillar's {set, index}.</summary>
    public void Set(object[] message)
    {
        selection = message;
    }

    /// <summary>ClickObject sends "Switch" to what it hits.</summary>
    public void Switch()
    {
        PillarInspector.Instance.Select(selection);
    }
}
