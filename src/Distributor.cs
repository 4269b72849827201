using UnityEngine;

/// <summary>Places a number of add-on objects (spots, heaters, bars) at equal distances.</summary>
public class Distributor : MonoBehaviour
{
    public AddOnSwitcher[] AddOnObjects;

    public void Set(int count, int distance, int offset)
    {
    }

    public void Show(bool isOn)
    {
    }

    public void Switch(bool isOn)
    {
    }

    public void Switch(int[] indices, bool isOn)
    {
    }
}
