using UnityEngine;

/// <summary>A heater of an awning, shown as its heating type.</summary>
public class HeatingSwitcher : MonoBehaviour
{
    public void Set(int type)
    {
    }
}
