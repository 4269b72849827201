using UnityEngine;

/// <summary>The under-glazing of a terrace model: one system for each under system of the UBE.</summary>
public class UbeSetter : MonoBehaviour
{
    public UbeSystem[] UbeSystems;
}
