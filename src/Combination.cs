using UnityEngine;

/// <summary>Objects that are switched on and off together.</summary>
[System.Serializable]
public class Combination
{
    public GameObject[] objects;
}
