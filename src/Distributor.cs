using System;
using UnityEngine;

/// <summary>
/// Places a number of add-on objects (spots, heaters, blades) at equal distances along its z axis:
/// item i sits at offset + i * distance (mm), so the offset is where the first item sits.
/// </summary>
public class Distributor : MonoBehaviour
{
    public AddOnSwitcher[] AddOnObjects;

    private int count;

    /// <summary>Places the first count items and shows them; the others are hidden.</summary>
    public void Set(int newCount, int distance, int offset)
    {
        count = newCount;
        for (int i = 0; i < AddOnObjects.Length; i++)
        {
            Transform t = AddOnObjects[i].transform;
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, (offset + distance * i) * 0.001f);
            AddOnObjects[i].gameObject.SetActive(i < count);
        }
    }

    public void Show(bool isOn)
    {
        for (int i = 0; i < AddOnObjects.Length; i++)
        {
            AddOnObjects[i].gameObject.SetActive(isOn && i < count);
        }
    }

    public void Switch(bool isOn)
    {
        for (int i = 0; i < AddOnObjects.Length; i++)
        {
            AddOnObjects[i].Switch(isOn);
        }
    }

    /// <summary>The items at the given indices are switched to isOn, every other item to the opposite.</summary>
    public void Switch(int[] indices, bool isOn)
    {
        for (int i = 0; i < AddOnObjects.Length; i++)
        {
            AddOnObjects[i].Switch(Array.IndexOf(indices, i) >= 0 ? isOn : !isOn);
        }
    }
}
