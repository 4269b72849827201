using UnityEngine;

/// <summary>A heater of an awning: it shows the parts of its heating type, none for type 0.</summary>
public class HeatingSwitcher : MonoBehaviour
{
    /// <summary>The parts of each heating type, by type.</summary>
    public GameObject[] Types;

    public void Set(int type)
    {
        for (int i = 0; i < Types.Length; i++)
        {
            Types[i].SetActive(i == type);
        }
    }
}
