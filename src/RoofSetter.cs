using UnityEngine;

/// <summary>The roof of one bay, with the toggles that place its roof vents.</summary>
public class RoofSetter : MonoBehaviour
{
    public GameObject[] Toggles;

    public void HideToggles()
    {
        for (int i = 0; i < Toggles.Length; i++)
        {
            Toggles[i].SetActive(false);
        }
    }
}
