using UnityEngine;

/// <summary>
/// The LEDs of an awning: the LED bars, and spots under LedParent spread along the width; the
/// first spot is the one the others are made from.
/// </summary>
public class LedController : MonoBehaviour
{
    public GameObject[] LedBars;
    public Transform LedParent;

    private Light[] spots = new Light[0];
    private bool isOn;

    /// <summary>Makes as many spots as the awning's widest width can take.</summary>
    public void Init(Awning awning)
    {
        Transform first = LedParent.GetChild(0);
        int count = Mathf.Max(1, awning.width.y / awning.led.distance);
        spots = new Light[count];
        spots[0] = first.GetComponent<Light>();
        for (int i = 1; i < count; i++)
        {
            spots[i] = Instantiate(first, LedParent).GetComponent<Light>();
        }
    }

    public void SetBars(bool isOn)
    {
        for (int i = 0; i < LedBars.Length; i++)
        {
            LedBars[i].SetActive(isOn);
        }
    }

    public void Switch(bool on)
    {
        isOn = on;
        for (int i = 0; i < spots.Length; i++)
        {
            spots[i].enabled = on;
        }
    }

    /// <summary>One spot every distance metres along width metres, the row centred.</summary>
    public void Set(float width, float distance)
    {
        int count = Mathf.Min(spots.Length, Mathf.FloorToInt(width / distance));
        for (int i = 0; i < spots.Length; i++)
        {
            spots[i].gameObject.SetActive(i < count);
            spots[i].transform.localPosition = Vector3.forward * (width - count * distance + distance) * 0.5f + Vector3.forward * distance * i;
            spots[i].enabled = isOn;
        }
    }
}
