/*
 * Steps through the pillars (type 0) or the elements of one ube part (type 1) of the current
 * terrazza, highlights the chosen one and fills matching controls. Set readies the texts, hides
 * the top menus and picks a starting side. Build then counts the items of the current side or
 * part, pulls actualIndex back into range, moves the highlights and calls BuildUI for the n of m
 * texts and item rows. LastSide, NextSide, Last, Next and Select change the shared side, index and
 * count fields before rebuilding; Close clears the highlights and shows the top menus again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PillarInspector : MonoBehaviour
{
    /// <summary>
    /// Sides run from 0 to 3 in a ring; LastSide, NextSide and BeautyShot wrap at this count.
    /// </summary>
    readonly int actualSideCount = 4;
    /// <summary>
    /// Each row holds one string per language and is read with
    /// LanguageController.Instance.actualLng, so every row needs an entry for each language index
    /// in use.
    /// </summary>
    readonly string[] lngSideObjects = new string[] { "Side", "Seite", "Côté", "Zijde" };
    readonly string[][] sideNumbers = new string[][] { new string[] { "S1", "S1", "C1", "Z1" }, new string[] { "S2", "S2", "C2", "Z2" }, new string[] { "S3", "S3", "C3", "Z3" }, new string[] { "S4", "S4", "C4", "Z4" } };
    /// <summary>
    /// The first index is type: row 0 labels pillars and row 1 labels ube elements.
    /// </summary>
    readonly string[][] lngObjects = new string[][] { new string[] { "Pillar", "Pfosten", "Montant", "Staander" }, new string[] { "GE", "UBE", "Châssis", "OBE" } };
    /// <summary>
    /// Header and info keys are likewise picked by type, so type must be 0 or 1.
    /// </summary>
    readonly string[] lngHeaderKeys = new string[] { "usePillarOffset", "w50fixed" };
    readonly string[] lngInfoKeys = new string[] { "pillarOffset-help", "w50fixed-help" };
    readonly string[] lngOf = new string[] { "of", "von", "sur", "van" };

    public ClickObject ClickObjectScript;

    public LanguageEntry Header;
    public LanguageEntry InfoText;

    public GameObject PillarUI;
    public RectTransform SideUI;

    public GameObject[] TopMenus;

    public Text CycleText;
    public Text SideCycleText;

    /// <summary>
    /// For pillars, Build sets this to {side, index}, which SetIndices may turn into {1, index in
    /// the second set}; for ube items it is {system, part, element}.
    /// </summary>
    public int[] actualIndices;
    int actualSideIndex;
    int actualIndex;
    int actualCount;
    // The first item's index: on a side next to the building the first pillar may be hidden.
    int firstIndex;
    /// <summary>
    /// This is -1 unless the terrazza is Blade and the home is shown; in that case it is the side,
    /// from 0 to 3, that faces the building.
    /// </summary>
    int sideAtBuilding;
    /// <summary>
    /// Height of the side panel; it grows by sideUIextra when the at-building toggle is shown, from
    /// 222 to 322.
    /// </summary>
    const float sideUIsize = 222f;
    const float sideUIextra = 100f;
    int type;

    public static PillarInspector Instance;

    public InspectorItem[] PillarItems;
    public InspectorItem SidePillarShowItem, SidePillarCountItem;

    public InspectorItem[] UbeItems;

    private void Awake()
    {
        // A second instance destroys its own object and leaves the first one in place.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    private void OnApplicationQuit()
    {
        // Clearing the static reference on quit lets a later run register a new instance.
        Instance = null;
    }

    public void Set(int type, int system, int part)
    {
        // Entry point for ube items: the element slot starts at 0, and the type 1 branch of Build
        // reads this three-element array.
        actualIndices = new int[] { system, part, 0 };
        Set(type, 4);
    }

    public void Set(int newType, int side = 0)
    {
        type = newType;
        ClickObjectScript.Set(type);

        Header.key = lngHeaderKeys[type];
        LanguageController.Instance.AddEntry(Header);

        InfoText.key = lngInfoKeys[type];
        LanguageController.Instance.AddEntry(InfoText);

        PillarUI.SetActive(true);

        // Top menus stay hidden while the inspector is open; Close shows them again.
        for (int i = 0; i < TopMenus.Length; i++)
        {
            TopMenus[i].SetActive(false);
        }

        actualCount = 0;

        actualSideIndex = 0;
        // For Blade, the start is side 0 unless side 0 faces the building, in which case it is
        // side 1. For example, rotation 270 gives sideAtBuilding 3 - 3 = 0, so the start is side
        // 1.
        if (ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade)
        {
            SideAtBuilding(out sideAtBuilding);
            if (sideAtBuilding == 0)
                actualSideIndex = 1;
            else
                actualSideIndex = 0;

            BeautyShot(actualSideIndex);
        }
        else
        {
            // Other categories always use shot 1.
            ProjectController.Instance.BeautyShot(ProjectController.Instance.actualProject.terrazza, 1);
        }

        // The index is reset before Build so that it does not carry over from an earlier use and
        // starts at the first visible pillar.
        ResetToFirst();
        Build();
    }

    public void Build()
    {
        Terrazza terr = ProjectController.Instance.actualProject.terrazza;
        // Recomputed on every build so that it follows the current rotation and hide flag.
        SideAtBuilding(out sideAtBuilding);

        actualCount = 0;
        if (type == 0)
        {
            // For Blade, only the current side's system gets ClickMe(true). The count is that
            // system's activeCount when the home is hidden, and otherwise the side's visible
            // pillars.
            if (terr.cat == (int)Category.Blade)
            {
                for (int i = 0; i < TerrazzaController.Instance.actualTerrazzas.PillarSystems.Length; i++)
                {
                    TerrazzaController.Instance.actualTerrazzas.PillarSystems[i].ClickMe(i == actualSideIndex);
                }

                if (ProjectController.Instance.actualProject.myHome.hide.selected)
                {
                    actualCount = TerrazzaController.Instance.actualTerrazzas.PillarSystems[actualSideIndex].activeCount;
                }
                else
                {
                    actualCount = TerrazzaController.Instance.VisiblePillars(actualSideIndex);
                }
            }
            else
            {
                // Other categories mark every system and add up their counts, so all pillars form
                // one list: sets with 3 and 2 active give 5.
                for (int i = 0; i < TerrazzaController.Instance.actualTerrazzas.PillarSystems.Length; i++)
                {
                    TerrazzaController.Instance.actualTerrazzas.PillarSystems[i].ClickMe(true);
                    actualCount += TerrazzaController.Instance.actualTerrazzas.PillarSystems[i].activeCount;
                }
            }

            //swap pillars on north side when glazed end:
            if (terr.cat == 0 || terr.cat == 1)
            {
                if (terr.index == 1)
                {
                    if (actualSideIndex > 0)
                    {
                        // Here the index is moved into the joined numbering by adding set 0's
                        // activeCount: with 3 active in set 0, pillar 1 of set 1 becomes 4.
                        actualIndex += TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].activeCount;
                    }
                }
            }

            firstIndex = terr.cat == (int)Category.Blade ? TerrazzaController.Instance.FirstVisiblePillar(actualSideIndex) : 0;
            // The valid range runs from firstIndex to firstIndex + actualCount - 1. With
            // firstIndex 1 and count 3, an index of 0 or 4 falls back to the first pillar, as
            // happens after a lowered count.
            if (actualIndex < firstIndex || actualIndex >= firstIndex + actualCount)
            {
                ResetToFirst();
            }

            for (int i = 0; i < TerrazzaController.Instance.actualTerrazzas.PillarSystems.Length; i++)
            {
                TerrazzaController.Instance.actualTerrazzas.PillarSystems[i].Highlight(false, true);
            }

            // Rebuilt as {side, index}; for categories 0 and 1, SetIndices then splits a joined
            // index into {1, rest}, which BuildUI uses to find the pillar.
            actualIndices = new int[] { actualSideIndex, actualIndex };
            SetIndices(actualSideIndex, actualIndex);
        }
        else
        {
            // For ube items only the element slot follows actualIndex; system and part stay as Set
            // or Select left them.
            actualIndices[2] = actualIndex;

            //deactivate highlighted ube:
            for (int i = 0; i < TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems.Length; i++)
            {
                TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[i].ClickMe(false);
            }

            TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[actualIndices[0]].ClickMe(true);
            // The element count is the z component of the selected part's count vector in the
            // project data.
            actualCount = ProjectController.Instance.actualProject.terrazza.ube.underSystems[actualIndices[0]].fiftys[actualIndices[1]].count.vector.z;
            firstIndex = 0;
            // An element past a lowered count snaps back to the first one.
            if (actualIndex >= actualCount)
            {
                actualIndex = actualIndices[2] = 0;
            }
        }

        if (type == 0)
        {
            for (int i = 0; i < TerrazzaController.Instance.actualTerrazzas.PillarSystems.Length; i++)
            {
                TerrazzaController.Instance.actualTerrazzas.PillarSystems[i].Highlight(false, true);
            }

            //swap pillars on north side when glazed end:
            if (terr.cat < 2 && terr.index == 1)
            {
                // The joined index is split back for highlighting: with 3 active in set 0, index 4
                // highlights pillar 1 of set 1, while index 2 highlights pillar 2 of set 0.
                if (actualIndex >= TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].activeCount)
                {
                    int index = actualIndex - TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].activeCount;
                    TerrazzaController.Instance.actualTerrazzas.PillarSystems[1].Highlight(index);
                }
                else
                {
                    TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].Highlight(actualIndex);
                }
            }
            else
            {
                // Otherwise the index refers directly to the current side's set.
                TerrazzaController.Instance.actualTerrazzas.PillarSystems[actualSideIndex].Highlight(actualIndex);
            }
        }
        else
        {
            // All parts of the selected system are unhighlighted before the chosen element of the
            // chosen part is highlighted.
            for (int i = 0; i < TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[actualIndices[0]].Fifties.Length; i++)
            {
                TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[actualIndices[0]].Fifties[i].Highlight(false, true);
            }

            TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[actualIndices[0]].Fifties[actualIndices[1]].Highlight(actualIndices[2]);
        }

        BuildUI();
    }

    public void LastSide()
    {
        // Steps back one side, wrapping from 0 to 3, and steps once more if it lands on the
        // building side: with side 2 at the building, side 3 goes to 1.
        actualSideIndex--;
        if (actualSideIndex < 0)
            actualSideIndex = actualSideCount - 1;

        if (IsSideAtBuilding())
        {
            actualSideIndex--;
            if (actualSideIndex < 0)
                actualSideIndex = actualSideCount - 1;
        }

        ResetToFirst();

        BeautyShot(actualSideIndex);

        Build();
    }

    public void NextSide()
    {
        actualSideIndex++;

        // The building side is skipped before the wrap check and again after wrapping to 0: with
        // side 3 at the building, side 2 goes to 3, then 4, then 0.
        if (IsSideAtBuilding() && actualSideIndex == sideAtBuilding)
            actualSideIndex++;

        if (actualSideIndex >= actualSideCount)
        {
            actualSideIndex = 0;

            if (actualSideIndex == sideAtBuilding)
                actualSideIndex++;
        }

        // Indices from the previous side do not apply to the new one, so it starts at its first
        // pillar.
        ResetToFirst();

        BeautyShot(actualSideIndex);

        Build();
    }

    void ResetToFirst()
    {
        // On Blade sides the first pillar may be hidden, so the start is the first visible one.
        if (ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade)
            actualIndex = TerrazzaController.Instance.FirstVisiblePillar(actualSideIndex);
        else
            actualIndex = 0;
    }

    /// <summary>
    /// The parameter shares the field's name and callers pass the field itself, so this writes
    /// sideAtBuilding.
    /// </summary>
    void SideAtBuilding(out int sideAtBuilding)
    {
        sideAtBuilding = -1;

        if (ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade && !ProjectController.Instance.actualProject.myHome.hide.selected)
        {
            // Rotation is taken in steps of 90: rotation 0 gives side 3, 90 gives 2, 180 gives 1
            // and 270 gives 0.
            sideAtBuilding = 3 - ProjectController.Instance.actualProject.terrazza.rotation / 90;
        }
    }

    bool IsSideAtBuilding()
    {
        // With the home hidden, no side counts as being at the building.
        if (ProjectController.Instance.actualProject.myHome.hide.selected)
        {
            return false;
        }
        else
        {
            return sideAtBuilding == actualSideIndex;
        }
    }

    /// <summary>
    /// Sides form a ring of four, so side 0 neighbours sides 3 and 1, and side 3 neighbours sides 2
    /// and 0. With the building on side 1, sides 0 and 2 are adjacent and side 3 is not.
    /// </summary>
    bool IsAdjacentSide()
    {
        // With no building side, nothing is adjacent.
        if (sideAtBuilding < 0)
            return false;

        bool isAdjacent = false;
        if (actualSideIndex == 0)
        {
            if (sideAtBuilding == actualSideCount - 1 || sideAtBuilding == 1)
                isAdjacent = true;
        }
        else if (actualSideIndex == actualSideCount - 1)
        {
            if (sideAtBuilding == actualSideIndex - 1 || sideAtBuilding == 0)
                isAdjacent = true;
        }
        else
        {
            if (sideAtBuilding == actualSideIndex - 1 || sideAtBuilding == actualSideIndex + 1)
                isAdjacent = true;
        }

        return isAdjacent;
    }

    void BeautyShot(int side)
    {
        // The shot comes from actualSideIndex plus the rotation in quarter turns, wrapped once:
        // side 2 at rotation 180 gives 4, which wraps to 0.
        int shotID = actualSideIndex + ProjectController.Instance.actualProject.terrazza.rotation / 90;
        if (shotID >= actualSideCount)
        {
            shotID -= actualSideCount;
        }

        ProjectController.Instance.BeautyShot(ProjectController.Instance.actualProject.terrazza, shotID);
    }

    public void Last()
    {
        // With one item or none there is nothing to step to.
        if (actualCount > 1)
        {
            actualIndex--;
            if (actualSideIndex == sideAtBuilding)
                actualSideIndex--;

            // Stepping below firstIndex wraps to the last item: with firstIndex 1 and count 3, it
            // wraps to 3.
            if (actualIndex < firstIndex)
                actualIndex = firstIndex + actualCount - 1; //go to last
            Build();
        }
    }

    public void Next()
    {
        if (actualCount > 1)
        {
            actualIndex++;

            // Stepping past the last item wraps back to firstIndex.
            if (actualIndex >= firstIndex + actualCount)
                actualIndex = firstIndex; //reset to first

            Build();
        }
    }

    public void Close()
    {
        // Scene highlights are cleared only for terrazza projects; the top menus are restored in
        // every case.
        if (ProjectController.Instance.isTerrazza)
        {
            ClickObjectScript.SetDefault();

            PillarUI.SetActive(false);

            if (type == 0)
            {
                for (int i = 0; i < TerrazzaController.Instance.actualTerrazzas.PillarSystems.Length; i++)
                {
                    TerrazzaController.Instance.actualTerrazzas.PillarSystems[i].Highlight(false, true);

                    TerrazzaController.Instance.actualTerrazzas.PillarSystems[i].ClickMe(false);
                }
            }
            else
            {
                for (int i = 0; i < TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems.Length; i++)
                {
                    TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[i].ClickMe(false);

                    for (int j = 0; j < TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[i].Fifties.Length; j++)
                    {
                        TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[i].Fifties[j].Highlight(false, true);
                    }
                }
            }
        }

        for (int i = 0; i < TopMenus.Length; i++)
        {
            TopMenus[i].SetActive(true);
        }
    }

    /// <summary>
    /// message comes from a click in the scene: {system, index} for pillars and {system, part,
    /// element} for ube items.
    /// </summary>
    public void Select(object[] message)
    {
        if (type == 0)
        {
            //swap pillars on north side when glazed end:
            if (ProjectController.Instance.actualProject.terrazza.cat < 2 && ProjectController.Instance.actualProject.terrazza.index == 1)
            {
                int system = (int)message[0];
                // A click on set 1 is turned into the joined numbering on side 0: with 3 active in
                // set 0, pillar 0 of set 1 becomes index 3.
                if (system == 1)
                {
                    actualSideIndex = 0;
                    actualIndex = (int)message[1] + TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].activeCount;
                }
                else
                {
                    actualSideIndex = (int)message[0];
                    actualIndex = (int)message[1];
                }
            }
            else
            {
                actualSideIndex = (int)message[0];
                actualIndex = (int)message[1];
            }
        }
        else
        {
            // Build reads the ube indices from actualIndices, so the clicked system and part
            // replace the earlier ones.
            actualIndices = new int[] { (int)message[0], (int)message[1], (int)message[2] };
            actualIndex = actualIndices[2];
        }

        Build();
    }

    void BuildUI()
    {
        int index;

        //sideContent:
        if (ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade)
        {
            // The side panel is shown only for Blade terrazzas.
            SideUI.gameObject.SetActive(true);

            float size = sideUIsize;

            // The at-building toggle is shown only on a side next to the building, and it adds
            // sideUIextra to the panel height.
            if (IsAdjacentSide())
            {
                SidePillarShowItem.gameObject.SetActive(true);

                SidePillarShowItem.SetToggle(TerrazzaController.Instance.PillarsAtBuilding, ProjectController.Instance.actualProject.terrazza.terrazzaPillars.atWall.selected, "pillarsAtBldg");
                size += sideUIextra;
            }
            else
            {
                SidePillarShowItem.gameObject.SetActive(false);
            }

            SidePillarCountItem.gameObject.SetActive(true);
            int visibleCount = TerrazzaController.Instance.VisiblePillars(actualSideIndex);
            // IsClamped consumes the side's flag, so the field is reported as clamped on this
            // build only.
            SidePillarCountItem.ConfigureInputField(TerrazzaController.Instance, "PillarCount", new object[] { actualSideIndex }, false, IsClamped(ProjectController.Instance.pillarCountClamped, actualSideIndex), ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[actualSideIndex].count.key, null, visibleCount.ToString());

            SideUI.sizeDelta = new Vector2(SideUI.sizeDelta.x, size);

            // The number part is wrapped in a rich text size tag, and both tables are indexed by
            // the current language.
            SideCycleText.text = lngSideObjects[LanguageController.Instance.actualLng] + "<size=36> " + sideNumbers[actualSideIndex][LanguageController.Instance.actualLng] + "</size>";
        }
        else
        {
            SideUI.gameObject.SetActive(false);
        }

        // Shown as one-based from the first item, capped at the count: index 0 of 5 shows 1.
        index = Mathf.Min(actualIndex - firstIndex + 1, actualCount);
        CycleText.text = lngObjects[type][LanguageController.Instance.actualLng] + "<size=36> " + index.ToString() + " </size>" + lngOf[LanguageController.Instance.actualLng] + "<size=36> " + actualCount.ToString() + "</size>";

        //action:
        if (type == 0)
        {
            for (int u = 0; u < UbeItems.Length; u++)
            {
                UbeItems[u].gameObject.SetActive(false);
            }

            // actualIndices picks the pillar, so once SetIndices has split a joined index, this
            // reads from pillar set 1.
            Pillar pillar = ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[actualIndices[0]].pillars[actualIndices[1]];
            for (int i = 0; i < PillarItems.Length; i++)
            {
                switch (i)
                {
                    case 0: //align
                        if (pillar.alignPillar.available)
                        {
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].SetToggle(TerrazzaController.Instance.AlignFirstPillar, pillar.alignPillar.selected, "alignPillar");
                        }
                        else
                        {
                            PillarItems[i].gameObject.SetActive(false);
                        }
                        continue;

                    case 1: //use offset
                        // The offset toggle is hidden for an aligned pillar and shown only when
                        // sideOffset.y is above 0.
                        if (pillar.alignPillar.selected)
                        {
                            PillarItems[i].gameObject.SetActive(false);
                        }
                        else if (pillar.sideOffset.vector.y > 0)
                        {
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].SetToggle(TerrazzaController.Instance.EnablePillarOffset, pillar.useOffset.selected, "usePillarOffset");
                        }
                        else
                        {
                            PillarItems[i].gameObject.SetActive(false);
                        }
                        continue;

                    case 2: //offset value
                        // The offset value is shown either for an aligned pillar or when the
                        // offset toggle is on; only the aligned case passes true as the second
                        // argument.
                        if (pillar.alignPillar.selected)
                        {
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].ConfigureInputField(TerrazzaController.Instance.PillarSideOffset, true, false, "pillarOffsetValue", "# [mm]", pillar.sideOffset.vector.z.ToString());
                        }
                        else if (pillar.useOffset.selected)
                        {
                            PillarItems[i].gameObject.SetActive(true);
                            int shownOffset = pillar.sideOffset.vector.z;
                            // On the last active pillar of its set, the offset is shown negated:
                            // with 4 active, pillar 3 storing -50 shows 50.
                            if (actualIndices[1] == TerrazzaController.Instance.actualTerrazzas.PillarSystems[actualIndices[0]].activeCount - 1)
                            {
                                shownOffset *= -1;
                            }
                            PillarItems[i].ConfigureInputField(TerrazzaController.Instance.PillarSideOffset, false, IsClamped(ProjectController.Instance.pillarSideOffsetClamped, 0), "pillarOffsetValue", "# [mm]", shownOffset.ToString());
                        }
                        else
                        {
                            PillarItems[i].gameObject.SetActive(false);
                        }
                        continue;

                    case 3: //use discharge
                        if (pillar.useDischarge.available)
                        {
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].SetToggle(TerrazzaController.Instance.PillarDischarge, pillar.useDischarge.selected, "useDischarge");
                        }
                        else
                        {
                            PillarItems[i].gameObject.SetActive(false);
                        }
                        continue;
                }
            }
        }
        else
        {
            for (int i = 0; i < PillarItems.Length; i++)
            {
                PillarItems[i].gameObject.SetActive(false);
            }

            int elementIndex = actualIndices[2];
            WFiftyElement ubeElement = ProjectController.Instance.actualProject.terrazza.ube.underSystems[actualIndices[0]].fiftys[actualIndices[1]].elements[elementIndex];
            // The indices are boxed into an object array for the UbeController callbacks.
            object[] actIndices = new object[] { actualIndices[0], actualIndices[1], actualIndices[2] };

            for (int i = 0; i < UbeItems.Length; i++)
            {
                switch (i)
                {
                    case 0: //type
                        UbeItems[i].gameObject.SetActive(true);
                        UbeItems[i].SetDropdown(UbeController.Instance, nameof(UbeController.WFiftyElementType), actIndices, UbeController.Instance.fiftyTypes[LanguageController.Instance.actualLng], ubeElement.type, "type");
                        continue;

                    case 1: //fix width true false
                        // The auto-width toggle is hidden for Empty elements, the width field is
                        // also hidden when autoWidth is on, and the height field is shown only for
                        // Fixed elements.
                        if (ubeElement.type == W50ElementType.Empty)
                        {
                            UbeItems[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            UbeItems[i].gameObject.SetActive(true);
                            UbeItems[i].SetToggle(UbeController.Instance, nameof(UbeController.WFiftyElementAutoWidth), actIndices, ubeElement.autoWidth, "w50fixedAuto");
                        }

                        continue;

                    case 2: //width
                        if (ubeElement.type == W50ElementType.Empty || ubeElement.autoWidth)
                        {
                            UbeItems[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            UbeItems[i].gameObject.SetActive(true);
                            UbeItems[i].ConfigureInputField(UbeController.Instance, nameof(UbeController.WFiftyElementWidth), actIndices, false, IsClamped(ProjectController.Instance.ubeElementWidthClamped, elementIndex), "width", "# [mm]", ubeElement.width.vector.z.ToString());
                        }
                        continue;

                    case 3: //height
                        if (ubeElement.type == W50ElementType.Fixed)
                        {
                            UbeItems[i].gameObject.SetActive(true);
                            UbeItems[i].ConfigureInputField(UbeController.Instance, nameof(UbeController.WFiftyElementHeight), actIndices, false, IsClamped(ProjectController.Instance.ubeElementHeightClamped, elementIndex), "w50fixedHeight", "# [mm]", ubeElement.height.vector.z.ToString());
                        }
                        else
                        {
                            UbeItems[i].gameObject.SetActive(false);
                        }
                        continue;
                }
            }
        }

        //refresh language:
        LanguageController.Instance.Refresh();
    }

    void SetIndices(int side, int index)
    {
        // Categories above 1 keep actualIndices as {side, index}.
        if (ProjectController.Instance.actualProject.terrazza.cat > 1)
            return;

        if (type == 0)
        {
            // In the joined list of two sets, an index past the first set's pillars is a pillar of
            // the second set.
            if (index >= TerrazzaController.Instance.actualTerrazzas.PillarSystems[side].activeCount)
            {
                actualIndices = new int[] { 1, index - TerrazzaController.Instance.actualTerrazzas.PillarSystems[side].activeCount };
            }
        }
        else
        {
            actualIndices[2] = index;
        }
    }

    bool IsClamped(List<int> clampedList, int index)
    {
        // Acts as a one-shot flag: a found index is removed and reported once, so the next call
        // returns false until the index is added again. List.Remove takes one copy, so duplicates
        // report once each.
        if (clampedList.Contains(index))
        {
            clampedList.Remove(index);
            return true;
        }
        return false;
    }
}
