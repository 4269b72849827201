using UnityEngine;

/// <summary>The meshes of an awning's fabric, front and back side.</summary>
public static class MeshCreator
{
    public static Mesh CreateFrontMesh()
    {
        return null;
    }

    public static Mesh CreateBackMesh()
    {
        return null;
    }
}
