using UnityEngine;

/// <summary>The model of each product of one category, by product index.</summary>
[System.Serializable]
public class TerrazzaPrefabs
{
    public Transform[] prefabs;
}
