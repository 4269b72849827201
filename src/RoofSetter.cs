using UnityEngine;

/// <summary>The roof of one bay, with its roof vents and the toggles that place them.</summary>
public class RoofSetter : MonoBehaviour
{
    public GameObject[] Toggles;
    public GameObject[] Vents;

    /// <summary>
    /// One vent slot for each field between two roof frames, in the middle of its field: the
    /// selected vents are shown, and while showToggles every slot shows its toggle.
    /// </summary>
    public void Set(RoofVents roofVents, int frameCount, int width, bool showToggles, int system)
    {
        int fields = frameCount - 1;
        for (int i = 0; i < Toggles.Length; i++)
        {
            bool inRoof = i < fields && i < roofVents.vents.Length;
            bool selected = inRoof && roofVents.vents[i].selected;
            Vector3 position = Vector3.forward * width * (i + 0.5f) / fields * 0.001f;
            Vents[i].transform.localPosition = position;
            Vents[i].SetActive(selected);
            Toggles[i].transform.localPosition = position;
            Toggles[i].SetActive(inRoof && showToggles && roofVents.vents[i].available);
            Toggles[i].GetComponent<RoofVentToggle>().Set(system, i, selected);
        }
    }

    public void HideToggles()
    {
        for (int i = 0; i < Toggles.Length; i++)
        {
            Toggles[i].SetActive(false);
        }
    }
}
