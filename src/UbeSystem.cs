using UnityEngine;

/// <summary>One under system of a terrace model; its W50 glazings are laid out like pillar rows.</summary>
public class UbeSystem : MonoBehaviour
{
    public PillarSystem[] Fifties;

    public void ClickMe(bool isOn)
    {
        for (int i = 0; i < Fifties.Length; i++)
        {
            Fifties[i].ClickMe(isOn);
        }
    }
}
