/*
 * Switches one add-on between an on and an off look by swapping the renderer's shared material
 * and, when a spot light is assigned, enabling or disabling it, and Set tilts that light around
 * its local X axis.
 */
using UnityEngine;

public class AddOnSwitcher : MonoBehaviour
{
    public Renderer AddOnRenderer;
    public Material OnMaterial;
    public Material OffMaterial;
    public Light Spot;
    public Transform SpotTransform;
    public Transform SpotParent;
    public bool spotToParentsCenterX = false;

    public void Set(float angle)
    {
        // Only the X Euler angle is replaced, and the current Y and Z angles are kept.
        Transform t = Spot.transform;
        t.localEulerAngles = new Vector3(angle, t.localEulerAngles.y, t.localEulerAngles.z);
    }

    public void Switch(bool on)
    {
        if (on) {
            AddOnRenderer.sharedMaterial = OnMaterial;
        }
        else {
            AddOnRenderer.sharedMaterial = OffMaterial;
        }
        if (Spot != null) {
            Spot.enabled = on;
            if(spotToParentsCenterX == true) {
                // Places the spot at half the parent's local X scale, so a parent X scale of 4
                // puts the spot at x = 2.
                SpotTransform.localPosition = Vector3.right * SpotParent.localScale.x * 0.5f;
            }
        }
    }
}
