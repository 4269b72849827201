using UnityEngine;

/// <summary>The click target of one roof-vent slot: a click turns that vent on or off.</summary>
public class RoofVentToggle : MonoBehaviour
{
    private int system;
    private int index;
    private bool selected;

    public void Set(int newSystem, int newIndex, bool isSelected)
    {
        system = newSystem;
        index = newIndex;
        selected = isSelected;
    }

    /// <summary>ClickObject sends "Switch" to what it hits.</summary>
    public void Switch()
    {
        TerrazzaController.Instance.ToggleRoofVents(new object[] { system, index, !selected });
    }
}
