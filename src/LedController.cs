using UnityEngine;

/// <summary>
/// The LEDs of an awning: the LED bars, and the spots of the Distributor on LedParent, spread
/// along the width; its first spot is the one the others are made from.
/// </summary>
public class LedController : MonoBehaviour
{
    public GameObject[] LedBars;
    public Transform LedParent;

    private Distributor spots;

    /// <summary>Makes as many spots as the awning's widest width can take.</summary>
    public void Init(Awning awning)
    {
        spots = LedParent.GetComponent<Distributor>();
        AddOnSwitcher first = spots.AddOnObjects[0];
        spots.AddOnObjects = new AddOnSwitcher[Mathf.Max(1, awning.width.y / awning.led.distance)];
        spots.AddOnObjects[0] = first;
        for (int i = 1; i < spots.AddOnObjects.Length; i++)
        {
            spots.AddOnObjects[i] = Instantiate(first, LedParent);
        }
    }

    public void SetBars(bool isOn)
    {
        for (int i = 0; i < LedBars.Length; i++)
        {
            LedBars[i].SetActive(isOn);
        }
    }

    public void Switch(bool isOn)
    {
        spots.Switch(isOn);
    }

    /// <summary>One spot every distance metres along width metres, the row centred.</summary>
    public void Set(float width, float distance)
    {
        int count = Mathf.Min(spots.AddOnObjects.Length, Mathf.FloorToInt(width / distance));
        int step = Mathf.RoundToInt(distance * 1000);
        spots.Set(count, step, (Mathf.RoundToInt(width * 1000) - (count - 1) * step) / 2);
    }
}
