using UnityEngine;

/// <summary>
/// A shading fabric that extends down along its rails: the fabric is scaled in y to the extension
/// and the bottom bar sits at its lower edge.
/// </summary>
public class Extender : MonoBehaviour
{
    public Transform Fabric;
    public Transform Bar;
    public Renderer FabricRenderer;

    /// <summary>Tiles the fabric texture over the fabric's size in metres, as the volant does.</summary>
    public void SetTiling()
    {
        float tiling = ProjectController.Instance.actualProject.terrazza.shadowing.verticalFabric.tiling;
        Vector3 size = Fabric.lossyScale;
        FabricRenderer.sharedMaterial.SetTextureScale("_MainTex", new Vector2(size.z / tiling * 100, size.y / tiling * 100));
    }

    /// <summary>Extends the fabric to value metres.</summary>
    public void InOut(float value)
    {
        Fabric.localScale = new Vector3(Fabric.localScale.x, value, Fabric.localScale.z);
        Bar.localPosition = new Vector3(Bar.localPosition.x, -value, Bar.localPosition.z);
        SetTiling();
    }
}
