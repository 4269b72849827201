using UnityEngine;

public class VolantPlusSetter : MonoBehaviour
{
    
    public GameObject Plus;
    public GameObject Standard;
    public Transform VolantPlus;
    public Transform PlusBar;
    public Renderer[] PlusRenderers;
    public MeshFilter[] MeshFilters;

    /// <summary>
    /// UVs for the four quad corners; the rotated set swaps the 0,1 and 1,0 corners to turn the
    /// texture a quarter.
    /// </summary>
    private readonly Vector2[] standardUVs = new Vector2[4]
    {
        Vector2.zero, new Vector2(0, 1),
        Vector2.one, new Vector2(1, 0)
    };
    private readonly Vector2[] rotatedUVs = new Vector2[4]
    {
        Vector2.zero, new Vector2(1, 0),
        Vector2.one, new Vector2(0, 1)
    };

    private bool isRotate = false; // Whether plus are rotated

    public void Show(bool isOn, bool shouldRotate)
    {
        if (Plus != null)
        {
            Plus.SetActive(isOn);
        }
        if (Standard != null)
        {
            Standard.SetActive(isOn);
        }
        VolantPlus.gameObject.SetActive(isOn);
        PlusBar.gameObject.SetActive(isOn);

        // Rotation needs both the fabric setting and the caller's request.
        isRotate = ColorFabricController.Instance.rotateOnVerticals & shouldRotate;
        RotateUV(isRotate);
    }
    public void RotateUV(bool rotate)
    {
        // Rotated
        if (rotate)
        {
            // The two meshes always get opposite UV sets, so one is rotated whenever the other is
            // not.
            MeshFilters[0].mesh.uv = rotatedUVs;
            MeshFilters[1].mesh.uv = standardUVs;
        }
        // Not rotated
        else
        {
            MeshFilters[0].mesh.uv = standardUVs;
            MeshFilters[1].mesh.uv = rotatedUVs;
        }
    }
    public void SetTiling()
    {
        // Tiling correction
        float tiling;
        // If first 3D it uses the standard tiling, if it's subsequent (terrazza) uses specific tiling
        if (ProjectController.Instance.isTerrazza)
        {
            tiling = ProjectController.Instance.actualProject.terrazza.addOns.volant.tiling;
        }
        else
        {
            tiling = ProjectController.Instance.actualProject.awning.volant.tiling;
        }

        // With the constant 100, a 3 m parent and tiling 50 gives v = 6.
        float v = VolantPlus.parent.localScale.z / tiling * 100; // Parent always has z of 1 (sposa upperlower), 2 (terrazza front), 3 (awning) or 5 (sposa std) meters, while each part has more or less scale, but value 100 is always a constant
        float u = VolantPlus.localScale.y / tiling * 100;

        for (int i = 0; i < PlusRenderers.Length; i++)
        {
            // Rotated UVs swap the axes, so the scale components are swapped to match.
            if (isRotate)
            {
                // sharedMaterial changes every object using this material, not just this renderer.
                PlusRenderers[i].sharedMaterial.SetTextureScale("_MainTex", new Vector2(u, v));
            }
            else
            {
                PlusRenderers[i].sharedMaterial.SetTextureScale("_MainTex", new Vector2(v, u));
            }
        }
    }

    /// <summary>
    /// Aligns the volant part to the vertical current angle
    /// </summary>
    public void SetVertical(float angle)
    {
        if (VolantPlus != null)
        {
            VolantPlus.localEulerAngles = Vector3.forward * angle;
        }
        if (PlusBar != null)
        {
            PlusBar.parent.localEulerAngles = Vector3.forward * angle;
            // The bar sits at the bottom edge of the plus part, so it follows the part's height in
            // the y scale.
            PlusBar.localPosition = new Vector3(PlusBar.localPosition.x, -VolantPlus.localScale.y, PlusBar.localPosition.z);
        }
    } // Sets the vertical angle

    /// <summary>
    /// Sets the scale of the plus part
    /// </summary>
    public void InOut(float value)
    {
        // Only y is scaled; the value is in meters from the controller's millimeter conversion.
        VolantPlus.localScale = new Vector3(1, value, 1);

        if (PlusBar != null)
        {
            PlusBar.localPosition = new Vector3(PlusBar.localPosition.x, -VolantPlus.localScale.y, PlusBar.localPosition.z);
        }

        SetTiling();
    }
}
