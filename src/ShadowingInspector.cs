/*
 * Fills a tabbed shadowing inspector from one terrazza's shadowing data. Set walks six sections in
 * a fixed order: verticals, PlazaViva, subports, toppers, roofs and four-sided blade verticals.
 * For each section it shows or hides the header and content, then sets up the section's items as
 * dropdowns, toggles, sliders, input fields or fabric buttons. Each control is bound, by delegate
 * or by method name, to TerrazzaController or ShadowingController, which make the actual changes.
 * A parallel bool array records which sections are visible and is handed to InspectorSwitcher
 * before it switches, followed by a language refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ShadowingInspector : MonoBehaviour
{
    /// <summary>
    /// Passed to the roof extend input field as the argument after the extend key; the roof section
    /// is its only user here.
    /// </summary>
    readonly string mm = "# [mm]";
    readonly string[] roofLabelKeys = { "nrOfRoofsegments", "pergotexSegmentWidth", "nrOfroofFramesPergotex2", "previewState", "pergotexSegmentWidth", "nrOfroofFramesPergotex2", "previewState" };

    /// <summary>
    /// Receives the per-section availability flags at the end of Set and is then told to switch, so
    /// it must be assigned before Set is called.
    /// </summary>
    public InspectorSwitcher InspectorSwitcherScript;

    [Space(20)]
    public GameObject[] Headers;
    public GameObject[] Contents;

    [Header("3 Sides")]
    public InspectorItem[] RoofItems;
    /// <summary>
    /// Slots 0 to 11 each have a case in Set; any slot past 11 is hidden by the reset loop and
    /// never configured.
    /// </summary>
    public InspectorItem[] VerticalItems;
    /// <summary>
    /// Slot 0 is the combi button; slots 1 to 5 appear or not depending on the chosen combi.
    /// </summary>
    public InspectorItem[] PlazaVivaItems;
    /// <summary>
    /// Laid out in groups of four per subport (subport toggle, LED toggle, LED switch, height
    /// slider), with the final slot reserved for the fabric button.
    /// </summary>
    public InspectorItem[] SubItems;
    /// <summary>
    /// Laid out in groups of three per topper (topper toggle, extend input, height slider), with
    /// the final slot reserved for the fabric button.
    /// </summary>
    public InspectorItem[] TopItems;

    [Header("4 Sides")]
    public InspectorItems[] SideItems;
    /// <summary>
    /// Single fabric button shared by all sides of a blade terrazza.
    /// </summary>
    public InspectorItem SideMaterialItem;

    /// <summary>
    /// Rebuilds every section for the given terrazza and finishes by publishing availability. It
    /// can be called again after any change, because most sections first hide their items and then
    /// re-activate only those that apply. Sections drop out on null arrays (verticals, subs, tops)
    /// or on category checks, but terrazza.shadowing itself and the roof data are read without null
    /// checks.
    /// </summary>
    public void Set(Terrazza terrazza)
    {
        var s = terrazza.shadowing;
        // One flag per header; both branches of every section set their own index, so no entry
        // relies on the default false.
        var available = new bool[Headers.Length];

        // Verticals
        if (s.verticals == null || terrazza.cat == (int)Category.Blade)
        {
            // Blade terrazzas use the four-sided section 5 instead, so this section is hidden for
            // them even when verticals exist.
            Headers[0].gameObject.SetActive(false);
            Contents[0].gameObject.SetActive(false);
            available[0] = false;
        }
        else
        {
            Headers[0].gameObject.SetActive(true);
            Contents[0].gameObject.SetActive(true);
            available[0] = true;

            // Hide every slot first so the cases below only need to switch on what applies; a case
            // that skips its body leaves its slot hidden.
            for (int i = 0; i < VerticalItems.Length; i++)
            {
                VerticalItems[i].gameObject.SetActive(false);
            }

            // Shared offset subtracted in every vertical height value computed below.
            var verticalSliderOffset = ShadowingController.Instance.verticalSliderOffset;

            for (int i = 0; i < VerticalItems.Length; i++)
            {
                // Reset for each slot so a limit flag from one slot never carries into the next
                // toggle.
                bool clampedLimit = false;

                // Toggles and sliders pass the vertical index to the controllers: 2 in cases 2 and
                // 3, 3 in cases 4 and 5, 0 in cases 6 and 7, 1 in cases 8 and 9.
                switch (i)
                {
                    // The dropdown only appears when there is more than one type to choose from;
                    // with a single type the slot stays hidden.
                    case 0:
                        // Verticals left
                        if (terrazza.shadowing.verticals[2].possibleTypes.Length > 1)
                        {
                            VerticalItems[i].gameObject.SetActive(true);
                            VerticalItems[i].SetDropdown(
                                TerrazzaController.Instance.VerticalsType,
                                TerrazzaController.Instance.vertitexTypeOptions[LanguageController.Instance.actualLng],
                                s.verticals[0].type,
                                "guides",
                                null
                            );
                        }
                        break;

                    // Same rule for forms: a single possible form needs no choice, so the slot
                    // stays hidden.
                    case 1:
                        // Verticals left type
                        if (terrazza.shadowing.verticals[2].possibleForms.Length > 1)
                        {
                            VerticalItems[i].gameObject.SetActive(true);
                            VerticalItems[i].SetDropdown(
                                TerrazzaController.Instance.VerticalsForm,
                                TerrazzaController.Instance.vertitexFormOptions[LanguageController.Instance.actualLng],
                                s.verticals[0].form,
                                "cassette",
                                null
                            );
                        }
                        break;

                    case 2:
                        // Verticals front
                        if (s.verticals[2].available)
                        {
                            // With a single front, the limit is tested against the sum of all
                            // width segments; otherwise only the first segment counts. For
                            // example, widths of 3500 and 3000 sum to 6500, which is over 6000, so
                            // a selected front vertical gets clampedLimit true.
                            if (TerrazzaController.Instance.actualTerrazzas.singleFront)
                            {
                                var length = 0;

                                for (int j = 0; j < terrazza.widths.Length; j++)
                                {
                                    length += terrazza.widths[j].vector.z;
                                }

                                clampedLimit = length > 6000 && s.verticals[2].selected;
                            }
                            else
                            {
                                clampedLimit = terrazza.widths[0].vector.z > 6000 && s.verticals[2].selected;
                            }

                            VerticalItems[i].gameObject.SetActive(true);
                            // clampedLimit is computed before the toggle is configured and is
                            // passed as its last argument.
                            VerticalItems[i].SetToggle(
                                TerrazzaController.Instance,
                                nameof(TerrazzaController.SelectVertical),
                                2,
                                s.verticals[2].selected,
                                s.verticals[2].key,
                                null,
                                clampedLimit
                            );
                        }
                        break;

                    case 3:
                        // Verticals front height
                        if (s.verticals[2].selected)
                        {
                            VerticalItems[i].gameObject.SetActive(true);
                            // The third argument is the front height minus wall 1 minus the shared
                            // offset. For example, 2500 - 200 - 100 gives 2200. It is followed by
                            // the vertical's current inOut and index 2.
                            VerticalItems[i].SetSlider(
                                 ShadowingController.Instance,
                                 nameof(ShadowingController.VerticalsInOut),
                                 terrazza.heightFront.vector.z - terrazza.walls[1].vector.z - verticalSliderOffset,
                                 s.verticals[2].inOut,
                                 2,
                                 "vertitexHeightPreview",
                                 null,
                                 0
                             );
                        }
                        break;

                    case 4:
                        // Layouts with fewer than four verticals have no index 3; continue moves
                        // straight to the next slot, leaving this one hidden.
                        if (s.verticals.Length < 4)
                            continue;

                        // Verticals right
                        if (s.verticals[3].available)
                        {
                            // This test uses only the second width segment and the selection: a
                            // widths[1] z of 6200 with index 3 selected sets the flag.
                            clampedLimit = terrazza.widths[1].vector.z > 6000 && s.verticals[3].selected;

                            VerticalItems[i].gameObject.SetActive(true);
                            VerticalItems[i].SetToggle(
                                TerrazzaController.Instance,
                                nameof(TerrazzaController.SelectVertical),
                                3,
                                s.verticals[3].selected,
                                s.verticals[3].key,
                                null,
                                clampedLimit
                            );
                        }
                        break;

                    case 5:
                        // Also needs a fourth vertical; without one the slot stays hidden.
                        if (s.verticals.Length < 4)
                            continue;

                        // Verticals right height
                        if (s.verticals[3].selected)
                        {
                            VerticalItems[i].gameObject.SetActive(true);
                            VerticalItems[i].SetSlider(
                                 ShadowingController.Instance,
                                 nameof(ShadowingController.VerticalsInOut),
                                 terrazza.heightFront.vector.z - terrazza.walls[1].vector.z - verticalSliderOffset,
                                 s.verticals[3].inOut,
                                 3,
                                 "vertitexHeightPreview",
                                 null,
                                 0
                             );
                        }
                        break;

                    case 6:
                        // Verticals left
                        if (s.verticals[0].available)
                        {
                            // The depth tests for indices 0 and 1 do not look at selection. Depth
                            // plus building wall over 6000 is enough; for example 5800 + 300 =
                            // 6100 sets the flag.
                            clampedLimit = terrazza.depths[0].vector.z + terrazza.bldgWalls[0].vector.z > 6000;

                            VerticalItems[i].gameObject.SetActive(true);
                            VerticalItems[i].SetToggle(
                                TerrazzaController.Instance,
                                nameof(TerrazzaController.SelectVertical),
                                0,
                                s.verticals[0].selected,
                                s.verticals[0].key,
                                null,
                                clampedLimit
                            );
                        }
                        break;

                    case 7:
                        // Verticals left height
                        if (s.verticals[0].selected)
                        {
                            VerticalItems[i].gameObject.SetActive(true);
                            // This slider uses walls[0] and the one in case 9 uses walls[2], while
                            // the sliders for indices 2 and 3 use walls[1].
                            VerticalItems[i].SetSlider(
                                 ShadowingController.Instance,
                                 nameof(ShadowingController.VerticalsInOut),
                                 terrazza.heightFront.vector.z - terrazza.walls[0].vector.z - verticalSliderOffset,
                                 s.verticals[0].inOut,
                                 0,
                                 "vertitexHeightLeftPreview",
                                 null,
                                 0
                             );
                        }
                        break;

                    case 8:
                        // Verticals right
                        if (s.verticals[1].available)
                        {
                            // Takes the last depth and the last building wall segment; with a
                            // single segment, index 0 is that same last entry. For example, depths
                            // of 2000 and 4500 with one wall of 300 give 4800, which stays under
                            // 6000.
                            int depth = 0;
                            if (terrazza.depths.Length > 1)
                            {
                                depth = terrazza.depths[terrazza.depths.Length - 1].vector.z;
                            }
                            else
                            {
                                depth = terrazza.depths[0].vector.z;
                            }
                            if (terrazza.bldgWalls.Length > 1)
                            {
                                depth += terrazza.bldgWalls[terrazza.bldgWalls.Length - 1].vector.z;
                            }
                            else
                            {
                                depth += terrazza.bldgWalls[0].vector.z;
                            }

                            clampedLimit = depth > 6000;

                            VerticalItems[i].gameObject.SetActive(true);
                            VerticalItems[i].SetToggle(
                                TerrazzaController.Instance,
                                nameof(TerrazzaController.SelectVertical),
                                1,
                                s.verticals[1].selected,
                                s.verticals[1].key,
                                null,
                                clampedLimit
                            );
                        }
                        break;

                    case 9:
                        // Verticals right height
                        if (s.verticals[1].selected)
                        {
                            VerticalItems[i].gameObject.SetActive(true);
                            VerticalItems[i].SetSlider(
                                 ShadowingController.Instance,
                                 nameof(ShadowingController.VerticalsInOut),
                                 terrazza.heightFront.vector.z - terrazza.walls[2].vector.z - verticalSliderOffset,
                                 s.verticals[1].inOut,
                                 1,
                                 "vertitexHeightPreviewRightSide",
                                 null,
                                 0
                             );
                        }
                        break;

                    case 10:
                        // Verticals material
                        VerticalItems[i].gameObject.SetActive(true);
                        // The material slot is always shown; fabric group 1 is the vertical
                        // fabric, passed together with the first vertical material's texture.
                        VerticalItems[i].SetFabricButton(
                            1,
                            -1,
                            terrazza.shadowing.verticalFabric.fabric,
                            ProjectController.Instance.VerticalMaterials[0].mainTexture,
                            "fabricTexture",
                            null
                        );
                        break;

                    case 11:
                        // VertiPlus
                        if (terrazza.shadowing.verticals[2].plus.available)
                        {
                            VerticalItems[i].gameObject.SetActive(true);
                            // This toggle overload takes the controller's VertiPlus delegate
                            // directly instead of a target object, method name and index.
                            VerticalItems[i].SetToggle(
                                TerrazzaController.Instance.VertiPlus,
                                terrazza.shadowing.verticals[0].plus.selected,
                                nameof(TerrazzaController.VertiPlus),
                                null,
                                false
                            );
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        // PlazaViva
        if (terrazza.cat == 3 && terrazza.index == 0)
        {
            // PlazaViva applies only to category 3 at index 0; every other terrazza hides section
            // 1 in the else branch.
            var shadowingController = ShadowingController.Instance;
            var terrazzaController = TerrazzaController.Instance;
            var pv = s.pvCombi;

            // A negative combi hides the section; from here on combi must be a valid index into
            // PlazaVivaCombis and combiKeys.
            if (pv.combi < 0)
            {
                Headers[1].gameObject.SetActive(false);
                Contents[1].gameObject.SetActive(false);
                available[1] = false;
            }
            else
            {
                Headers[1].gameObject.SetActive(true);
                Contents[1].gameObject.SetActive(true);
                available[1] = true;

                // Starts at 1: slot 0, the combi button, is configured below but its active state
                // is left as the scene has it.
                for (int i = 1; i < PlazaVivaItems.Length; i++)
                {
                    PlazaVivaItems[i].gameObject.SetActive(false);
                }

                // PlazaViva sliders take fixed values rather than the verticals' own data: front
                // height minus 115 (2600 gives 2485), with 1000 passed next.
                var heightStart = terrazza.heightFront.vector.z - 115;
                var heightLimit = 1000;

                for (int i = 0; i < PlazaVivaItems.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            // Combi
                            PlazaVivaItems[i].SetVoidButton(
                                shadowingController.ShowCombiMenu,
                                shadowingController.PlazaVivaCombis[pv.combi],
                                null,
                                "plazaVivaCombis",
                                shadowingController.combiKeys[pv.combi],
                                null
                            );
                            break;

                        case 1:
                            // Combi 0 shows only the combi button; continue skips the form
                            // dropdown, the fabric button and, through the checks below, every
                            // height slider.
                            if (pv.combi == 0)
                                continue;

                            // Verticals left type
                            PlazaVivaItems[i].gameObject.SetActive(true);
                            PlazaVivaItems[i].SetDropdown(
                                terrazzaController.VerticalsFormPV,
                                TerrazzaController.Instance.vertitexFormOptions[LanguageController.Instance.actualLng],
                                pv.form,
                                "cassette",
                                null
                            );
                            break;

                        case 2:
                            if(pv.combi == 0)
                                continue;

                            // Verticals front material
                            PlazaVivaItems[i].gameObject.SetActive(true);
                            PlazaVivaItems[i].SetFabricButton(
                                1,
                                -1,
                                terrazza.shadowing.verticalFabric.fabric,
                                ProjectController.Instance.VerticalMaterials[0].mainTexture,
                                "fabricTexture",
                                null
                            );
                            break;

                        case 3:
                            // Which height sliders appear depends on the combi: front for 1, 3, 4,
                            // 7 and 8; left for 1, 2, 3 and 5; right for 1, 2, 4 and 6. For
                            // example, combi 1 shows all three and combi 7 only the front.
                            if (pv.combi != 1 && pv.combi != 3 && pv.combi != 4 && pv.combi != 7 && pv.combi != 8)
                                continue;

                            // Verticals front height
                            PlazaVivaItems[i].gameObject.SetActive(true);
                            PlazaVivaItems[i].SetSlider(
                                shadowingController,
                                nameof(shadowingController.VerticalsInOut),
                                heightStart,
                                heightLimit,
                                2,
                                "vertitexHeightPreview",
                                null,
                                0
                            );
                            break;

                        case 4:
                            if (pv.combi != 1 && pv.combi != 2 && pv.combi != 3 && pv.combi != 5)
                                continue;

                            // Verticals left height
                            PlazaVivaItems[i].gameObject.SetActive(true);
                            PlazaVivaItems[i].SetSlider(
                                shadowingController,
                                nameof(shadowingController.VerticalsInOut),
                                heightStart,
                                heightLimit,
                                0,
                                "vertitexHeightPreviewLeftSide",
                                null,
                                0
                            );
                            break;

                        case 5:
                            if (pv.combi != 1 && pv.combi != 2 && pv.combi != 4 && pv.combi != 6)
                                continue;

                            // Verticals right height
                            PlazaVivaItems[i].gameObject.SetActive(true);
                            PlazaVivaItems[i].SetSlider(
                                shadowingController,
                                nameof(shadowingController.VerticalsInOut),
                                heightStart,
                                heightLimit,
                                1,
                                "vertitexHeightPreviewRightSide",
                                null,
                                0
                            );
                            break;

                        default:
                            break;
                    }
                }
            }
        }
        else
        {
            // Terrazzas that are not category 3 at index 0 get no PlazaViva section.
            Headers[1].gameObject.SetActive(false);
            Contents[1].gameObject.SetActive(false);
            available[1] = false;
        }

        // Subports
        if (s.subs == null)
        {
            Headers[2].gameObject.SetActive(false);
            Contents[2].gameObject.SetActive(false);
            available[2] = false;
        }
        else
        {
            Headers[2].gameObject.SetActive(true);
            Contents[2].gameObject.SetActive(true);
            available[2] = true;

            // The final SubItems slot is the fabric button, so both loops stop before count - 1
            // and that slot is handled after them.
            var count = SubItems.Length;

            for (int i = 0; i < count - 1; i++)
            {
                SubItems[i].gameObject.SetActive(false);
            }

            // For each slot i, the inner loop finds the subport j whose group of four contains it.
            // i = 4j is the subport toggle, 4j+1 the LED toggle once the subport is selected, 4j+2
            // the LED on/off switch once the LED is also selected, and 4j+3 the height slider. For
            // example, slot 6 belongs to subport 1 and shows only when that subport and its LED
            // are selected. Slots beyond 4 × subs.Length stay hidden.
            for (int i = 0; i < count - 1; i++)
            {
                for (int j = 0; j < terrazza.shadowing.subs.Length; j++)
                {
                    if (i == j * 4)
                    {
                        SubItems[i].gameObject.SetActive(true);
                        SubItems[i].SetToggle(
                            ShadowingController.Instance,
                            nameof(ShadowingController.SelectSubber),
                            j,
                            terrazza.shadowing.subs[j].selected,
                            terrazza.shadowing.subs[j].key,
                            null,
                            false
                        );
                    }
                    else if (i == j * 4 + 1 && terrazza.shadowing.subs[j].selected)
                    {
                        SubItems[i].gameObject.SetActive(true);
                        SubItems[i].SetToggle(
                            ShadowingController.Instance,
                            nameof(ShadowingController.SelectLed),
                            j,
                            terrazza.shadowing.subs[j].led.selected,
                            terrazza.shadowing.subs[j].led.key,
                            null,
                            false
                        );
                    }
                    else if (i == j * 4 + 2 && terrazza.shadowing.subs[j].selected && terrazza.shadowing.subs[j].led.selected)
                    {
                        SubItems[i].gameObject.SetActive(true);
                        SubItems[i].SetToggle(
                            ShadowingController.Instance,
                            nameof(ShadowingController.SwitchLed),
                            j,
                            terrazza.shadowing.subs[j].led.isOn,
                            "switchLED",
                            null,
                            false
                        );
                    }
                    else if (i == j * 4 + 3 && terrazza.shadowing.subs[j].selected)
                    {
                        SubItems[i].gameObject.SetActive(true);
                        // The subport slider takes its values from the subport's own inOut y and z
                        // rather than from a computed height.
                        SubItems[i].SetSlider(
                             ShadowingController.Instance,
                             nameof(ShadowingController.SubsInOut),
                             terrazza.shadowing.subs[j].inOut.vector.y,
                             terrazza.shadowing.subs[j].inOut.vector.z,
                             j,
                             "vertitexHeightPreview",
                             null,
                             0
                         );
                    }
                }
            }

            // Configured on every rebuild with fabric group 2 and the first sub material's
            // texture; Set does not change its active state.
            SubItems[count - 1].SetFabricButton(
                2,
                -1,
                terrazza.shadowing.subFabric.fabric,
                ProjectController.Instance.SubMaterials[0].mainTexture,
                "fabricTexture",
                null
            );
        }

        // Toppers
        if (s.tops == null)
        {
            Headers[3].gameObject.SetActive(false);
            Contents[3].gameObject.SetActive(false);
            available[3] = false;
        }
        else
        {
            Headers[3].gameObject.SetActive(true);
            Contents[3].gameObject.SetActive(true);
            available[3] = true;

            // Same layout as the subports: the final TopItems slot is the fabric button and is
            // excluded from both loops.
            var count = TopItems.Length;

            for (int i = 0; i < count - 1; i++)
            {
                TopItems[i].gameObject.SetActive(false);
            }

            // Same matching scheme in groups of three: 3j is the topper toggle, 3j+1 the extend
            // input and 3j+2 the height slider, the last two only for selected toppers. For
            // example, slot 4 is topper 1's extend field.
            for (int i = 0; i < count - 1; i++)
            {
                for (int j = 0; j < terrazza.shadowing.tops.Length; j++)
                {
                    if (i == j * 3)
                    {
                        TopItems[i].gameObject.SetActive(true);
                        TopItems[i].SetToggle(
                            ShadowingController.Instance,
                            nameof(ShadowingController.SelectTopper),
                            j,
                            terrazza.shadowing.tops[j].selected,
                            terrazza.shadowing.tops[j].key,
                            null,
                            false
                        );
                    }
                    else if (i == j * 3 + 1 && terrazza.shadowing.tops[j].selected)
                    {
                        var clampedLimit = false;

                        // The clamp flag for topper j is used up on reading: it is removed from
                        // topExtendClamped here. The field is therefore flagged on this rebuild
                        // only, and a later Set shows it unflagged unless the index is added
                        // again.
                        if (ProjectController.Instance.topExtendClamped.Contains(j))
                        {
                            clampedLimit = true;
                            ProjectController.Instance.topExtendClamped.Remove(j);
                        }

                        TopItems[i].gameObject.SetActive(true);
                        // The field calls TopsExtend with the topper index as its argument and
                        // starts with the current extend z as its text.
                        TopItems[i].ConfigureInputField(
                             ShadowingController.Instance,
                             nameof(ShadowingController.TopsExtend),
                             new object[] { j },
                             false,
                             clampedLimit,
                             "pvOverhang",
                             null,
                             terrazza.shadowing.tops[j].extend.vector.z.ToString()
                         );
                    }
                    else if (i == j * 3 + 2 && terrazza.shadowing.tops[j].selected)
                    {
                        TopItems[i].gameObject.SetActive(true);
                        TopItems[i].SetSlider(
                             ShadowingController.Instance,
                             nameof(ShadowingController.TopsInOut),
                             terrazza.shadowing.tops[j].inOut.vector.y,
                             terrazza.shadowing.tops[j].inOut.vector.z,
                             j,
                             "vertitexHeightPreview",
                             null,
                             0
                         );
                    }
                }
            }

            // Configured on every rebuild with fabric group 3 and the first top material's
            // texture.
            TopItems[count - 1].SetFabricButton(
                3,
                -1,
                terrazza.shadowing.topFabric.fabric,
                ProjectController.Instance.TopMaterials[0].mainTexture,
                "fabricTexture",
                null
            );
        }

        // Roofs
        if (terrazza.cat == 99)
        {
            // Roofs are shown only for category 99, and then only when the roof is marked
            // available.
            if (!s.roof.available)
            {
                Headers[4].gameObject.SetActive(false);
                Contents[4].gameObject.SetActive(false);
                available[4] = false;
            }
            else
            {
                Headers[4].gameObject.SetActive(true);
                Contents[4].gameObject.SetActive(true);
                available[4] = true;

                var colorFabric = ColorFabricController.Instance;
                var shadowingController = ShadowingController.Instance;
                var terrazzaController = TerrazzaController.Instance;

                // Unlike the other sections there is no hide-all pass here: each case sets its
                // slot's active state itself, and slots past 10 keep whatever state they already
                // had.
                for (int i = 0; i < RoofItems.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            RoofItems[i].gameObject.SetActive(true);
                            // Fabric group 0 is the roof, shown with the texture of the first
                            // front-fabric material.
                            RoofItems[i].SetFabricButton(
                                0,
                                -1,
                                terrazza.shadowing.roof.fabric,
                                colorFabric.FrontFabric.materials[0].mainTexture,
                                "fabricTexture",
                                null
                            );
                            break;

                        case 1:
                            if (s.roof.extraColor.available)
                            {
                                RoofItems[i].gameObject.SetActive(true);
                                // The null is cast to UnityAction<bool> so the call resolves to
                                // the delegate overload of SetToggle.
                                RoofItems[i].SetToggle(
                                    (UnityEngine.Events.UnityAction<bool>)null,
                                    s.roof.extraColor.selected,
                                    "useShadowingBarColor",
                                    null,
                                    false
                                );
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        case 2:
                            if (s.roof.extraColor.available)
                            {
                                // The color button is configured whenever extra color is available
                                // but is visible only while extra color is selected.
                                RoofItems[i].gameObject.SetActive(s.roof.extraColor.selected);
                                RoofItems[i].SetColorButton(
                                    2,
                                    s.roof.color,
                                    "shadowingBarColor",
                                    null
                                );
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        case 3:
                            // Slots 3, 4, 5, 7 and 8 are only shown or hidden here, and their
                            // contents are not set by this method. Slot 3 needs more than one
                            // segment in y; the others need more than one in z.
                            if (s.roof.segments.vector.y > 1)
                            {
                                RoofItems[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        case 4:
                            if (s.roof.segments.vector.z > 1)
                            {
                                RoofItems[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        case 5:
                            if (s.roof.segments.vector.z > 1)
                            {
                                RoofItems[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        case 6:
                            RoofItems[i].gameObject.SetActive(true);
                            // Slot 6 always shows the slider for roof index 0; slot 9 adds index 1
                            // only when there is more than one z segment.
                            RoofItems[i].SetSlider(
                                 shadowingController,
                                 nameof(ShadowingController.RoofsInOut),
                                 s.roof.inOuts[0].vector.y,
                                 s.roof.inOuts[0].vector.z,
                                 0,
                                 "vertitexBetweenPillarsHeightPreview",
                                 null,
                                 0
                             );
                            break;

                        case 7:
                            if (s.roof.segments.vector.z > 1)
                            {
                                RoofItems[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        case 8:
                            if (s.roof.segments.vector.z > 1)
                            {
                                RoofItems[i].gameObject.SetActive(true);
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        case 9:
                            if (s.roof.segments.vector.z > 1)
                            {
                                RoofItems[i].gameObject.SetActive(true);
                                RoofItems[i].SetSlider(
                                     shadowingController,
                                     nameof(ShadowingController.RoofsInOut),
                                     s.roof.inOuts[0].vector.y,
                                     s.roof.inOuts[0].vector.z,
                                     1,
                                     "vertitexBetweenPillarsHeightPreview",
                                     null,
                                     0
                                 );
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        case 10:
                            if(terrazza.cat == 3)
                            {
                                var clampedLimit = false;

                                // The roof's clamp flag at index 0 is used up on reading, in the
                                // same way as the toppers' flags.
                                if (ProjectController.Instance.roofExtendClamped.Contains(0))
                                {
                                    clampedLimit = true;
                                    ProjectController.Instance.roofExtendClamped.Remove(0);
                                }

                                RoofItems[i].gameObject.SetActive(true);
                                RoofItems[i].ConfigureInputField(
                                     terrazzaController.RoofExtend,
                                     false,
                                     clampedLimit,
                                     terrazza.shadowing.roof.extend.key,
                                     mm,
                                     terrazza.shadowing.roof.extend.vector.z.ToString()
                                 );
                            }
                            else
                            {
                                RoofItems[i].gameObject.SetActive(false);
                            }
                            break;

                        default:
                            break;
                    }
                }
            }
        }
        else
        {
            Headers[4].gameObject.SetActive(false);
            Contents[4].gameObject.SetActive(false);
            available[4] = false;
        }

        // Verticals
        if (terrazza.cat == (int)Category.Blade)
        {
            // Blade terrazzas use one toggle and one height slider per side. s.verticals and
            // terrazza.walls need an entry for every side in SideItems.
            Headers[5].gameObject.SetActive(true);
            Contents[5].gameObject.SetActive(true);
            available[5] = true;

            // Same shared offset as the verticals section, subtracted in each side's height value.
            var verticalSliderOffset = ShadowingController.Instance.verticalSliderOffset;

            for (int i = 0; i < SideItems.Length; i++)
            {
                // Hide both slots of this side before deciding which to show, as the verticals
                // section does.
                for (int j = 0; j < SideItems[i].sideItems.Length; j++)
                {
                    SideItems[i].sideItems[j].gameObject.SetActive(false);
                }

                for (int j = 0; j < SideItems[i].sideItems.Length; j++)
                {
                    bool clampedLimit = false;

                    switch (j)
                    {
                        case 0:
                            // Verticals side x
                            if (s.verticals[i].available)
                            {
                                // The limit test uses side i's length and selection.
                                clampedLimit = TerrazzaController.Instance.actualTerrazzas.SideLength(terrazza, i) > 6000 && s.verticals[i].selected;

                                SideItems[i].sideItems[j].gameObject.SetActive(true);
                                SideItems[i].sideItems[j].SetToggle(
                                    TerrazzaController.Instance,
                                    nameof(TerrazzaController.SelectVertical),
                                    i,
                                    s.verticals[i].selected,
                                    s.verticals[i].key,
                                    null,
                                    clampedLimit
                                );
                            }
                            break;

                        case 1:
                            // Verticals side x height
                            if (s.verticals[i].selected)
                            {
                                SideItems[i].sideItems[j].gameObject.SetActive(true);
                                // This value uses terrazza.height instead of heightFront, minus
                                // wall i and the shared offset. For example, 2400 - 250 - 100
                                // gives 2050.
                                SideItems[i].sideItems[j].SetSlider(
                                     ShadowingController.Instance,
                                     nameof(ShadowingController.VerticalsInOut),
                                     terrazza.height.vector.z - terrazza.walls[i].vector.z - verticalSliderOffset,
                                     s.verticals[i].inOut,
                                     i,
                                     "vertitexHeightPreview",
                                     null,
                                     0
                                 );
                            }
                            break;

                        default:
                            break;
                    }
                }
            }

            // Verticals material
            SideMaterialItem.SetFabricButton(
                1,
                -1,
                terrazza.shadowing.verticalFabric.fabric,
                ProjectController.Instance.VerticalMaterials[0].mainTexture,
                "fabricTexture",
                null
            );
        }
        else
        {
            Headers[5].gameObject.SetActive(false);
            Contents[5].gameObject.SetActive(false);
            available[5] = false;
        }

        // Availability is set before Switch so that Switch works with the flags just computed; the
        // language refresh runs last, after every item has received its key.
        InspectorSwitcherScript.SetAvailables(available);
        InspectorSwitcherScript.Switch();
        LanguageController.Instance.Refresh();
    }
}
