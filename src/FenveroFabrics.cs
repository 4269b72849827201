/// <summary>
/// The fabric groups of Resources/fabrics.json; a group's textures lie in Resources/fabrics/path.
/// </summary>
[System.Serializable]
public class FenveroFabrics
{
    public FabricGroup[] groups;
}

[System.Serializable]
public class FabricGroup
{
    public string key;
    public string path;
    public FenveroFabric[] fabrics;
}

[System.Serializable]
public class FenveroFabric
{
    public string name;
    public string front;
    public string back;
    public int tile;
}
