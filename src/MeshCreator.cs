using UnityEngine;

/// <summary>
/// The meshes of an awning's fabric: one quad each side, corners 0, 1, 2, 3 in turn, so that 0 to
/// 1 runs along the width and 0 to 3 along the extension.
/// </summary>
public static class MeshCreator
{
    public static Mesh CreateFrontMesh()
    {
        return CreateQuad(new int[] { 0, 1, 2, 0, 2, 3 });
    }

    /// <summary>The same quad facing the other way.</summary>
    public static Mesh CreateBackMesh()
    {
        return CreateQuad(new int[] { 0, 2, 1, 0, 3, 2 });
    }

    private static Mesh CreateQuad(int[] triangles)
    {
        Mesh mesh = new Mesh();
        mesh.vertices = new Vector3[] { Vector3.zero, Vector3.forward, Vector3.forward + Vector3.right, Vector3.right };
        mesh.uv = new Vector2[] { Vector2.zero, new Vector2(1, 0), Vector2.one, new Vector2(0, 1) };
        mesh.triangles = triangles;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        return mesh;
    }
}
