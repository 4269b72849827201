/*
 * Fills the awning panel from one Awning, with each inspector item chosen by its position: 0 is
 * the colour, 1 the fabric, 2 the decor, 3 the volant type, and 4 to 6 the plus volant's fabric,
 * height and in-out slider. Every item is switched on first, and items 3 to 6 are then hidden
 * again by the volant's availability or type. Sprites, keys and handlers come from the
 * ColorFabricController, VolantController, ProjectController and LanguageController instances, so
 * those must exist before Set is called.
 */
using UnityEngine;

/// <summary>
/// The awning's panel: its colour, fabric and decor, and its volant's type, fabric, height and
/// reach, as the terrace inspector shows a terrace's volant.
/// </summary>
public class AwningInspector : MonoBehaviour
{
    public InspectorSwitcher InspectorSwitcherScript;
    public InspectorItem[] AwningItems;

    public void Set(Awning awning)
    {
        AwningVolant volant = awning.volant;
        for (int i = 0; i < AwningItems.Length; i++)
        {
            InspectorItem item = AwningItems[i];
            item.gameObject.SetActive(true);
            switch (i)
            {
                case 0:
                    item.SetColorButton(0, awning.color, "color");
                    break;
                case 1:
                    item.SetFabricButton(0, -1, awning.fabric, ColorFabricController.Instance.FrontFabric.sharedMaterial.mainTexture, "fabricTexture");
                    break;
                case 2:
                    // The decor's mat value indexes both the sprite and the text key, so both
                    // arrays need an entry for every mat value.
                    item.SetVoidButton(ColorFabricController.Instance.CreateDecorMenu, ColorFabricController.Instance.DecorSprites[awning.decor.mat], sideText: "decorSelect", overallText: ColorFabricController.Instance.decorKeys[awning.decor.mat]);
                    break;
                case 3:
                    // The item is still filled while hidden, so VolantSprites and volantKeys must
                    // cover volant.type even when no volant is available.
                    item.gameObject.SetActive(volant.available);
                    item.SetVoidButton(VolantController.Instance.ShowMenu, VolantController.Instance.VolantSprites[volant.type], sideText: "volantType", overallText: VolantController.Instance.volantKeys[volant.type]);
                    break;
                case 4:
                    // The plus volant has a fabric, a height and a reach of its own.
                    item.gameObject.SetActive(volant.available && volant.type == 5);
                    item.SetFabricButton(1, -1, volant.fabric, ProjectController.Instance.PlusFrontMaterials[0].mainTexture, "fabricTexture");
                    break;
                case 5:
                    item.gameObject.SetActive(volant.available && volant.type == 5);
                    // Heights are in millimetres and are shown in metres in the language's
                    // culture; for example, 200 shows as "0.2 m" and 1500 as "1.5 m".
                    string[] heights = new string[volant.possibleExt.Length];
                    for (int j = 0; j < heights.Length; j++)
                    {
                        heights[j] = (volant.possibleExt[j] * 0.001f).ToString("0.##", LanguageController.Instance.culture) + " m";
                    }
                    item.SetDropdown(VolantController.Instance.SwitchExtend, heights, volant.ext, "volantHeight");
                    break;
                case 6:
                    item.gameObject.SetActive(volant.available && volant.type == 5);
                    // The value passed is the millimetres of the chosen height, for example 1500
                    // when ext is 2, together with the volant's inOut.
                    item.SetSlider(VolantController.Instance, "IndexInOut", volant.possibleExt[volant.ext], volant.inOut, key: "previewState");
                    break;
            }
        }
        // The switch and the refresh run only after every item is set, so the panel appears with
        // its translated texts already filled in.
        InspectorSwitcherScript.Switch();
        LanguageController.Instance.Refresh();
    }
}
