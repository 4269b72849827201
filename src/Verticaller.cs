using UnityEngine;

[RequireComponent(typeof(Extender))]

/// <summary>
/// Verticaller represents a single pillar (or vertical), and is controlled by Terrazzas. <br/>
/// Some verticals (also called "seconds") are attached to the main verticals: they will inherit some properties from the main pillar, but may have special characteristics for some specific cases (e.g. vertitext on terrazzas). <br/>
/// Verticals are made of different meshes, including the rails where the awning is attached. These meshes can be switched on and off, according to the kind of vertical chosen. <br/>
/// </summary>
public class Verticaller : MonoBehaviour
{
    public float vertitexTwoOffset = 0.06f;

    public GameObject Main;
    public Verticaller[] Seconds;
    public PartScaler[] WidthScalers = null;

    [Header("Zips - Rails - Ropes")]
    public VerticalObject[] VerticalObjects;

    public Extender[] Extenders;

    [Space(20)]
    public GameObject BoxSmall;
    public GameObject BoxLarge;
    [Space(20)]
    public GameObject[] VertiPlusObjects;

    private const float frontMaxWidth = 4; // meters
    private const float verticalSideOffset = 0.08f; // meters
    private const float vertitexSpecialExtraOffset = 0.01f; // meters
    private int secondsCount = 0;

    private bool isInitParts = false;

    /// <summary>
    /// Type and form index VerticalObjects and its formObjects, so both must be in range for the
    /// configured arrays.
    /// </summary>
    public void Appearance(int type = 0, int form = 0, bool isPlus = false)
    {
        Switch(type, form);

        for (int i = 0; i < VertiPlusObjects.Length; i++)
        {
            VertiPlusObjects[i].SetActive(isPlus);
        }

        if (Seconds.Length != 0)
        {
            // Switch second(s)
            for (int i = 0; i < Seconds.Length; i++)
            {
                Seconds[i].Switch(type, form);

                for (int j = 0; j < Seconds[i].VertiPlusObjects.Length; j++)
                {
                    Seconds[i].VertiPlusObjects[j].SetActive(isPlus);
                }
                // With the plus option the seconds are forced back to type 0 and form 0 after
                // their own switch, so the plus look overrides the chosen type.
                if (isPlus)
                {
                    Seconds[i].Switch(0, 0);
                }
            }
        }
        // Same override for the main vertical; it runs after the seconds so both end on the base
        // meshes.
        if (isPlus)
        {
            Switch(0, 0);
        }

        SetTiling();
    }

    /// <summary>
    /// Tiles all mesh extenders and verticaller seconds
    /// </summary>
    private void SetTiling()
    {
        if (Extenders != null)
        {
            for (int i = 0; i < Extenders.Length; i++)
            {
                Extenders[i].SetTiling();
            }
        }

        if (Seconds.Length != 0)
        {
            for (int i = 0; i < Seconds.Length; i++)
            {
                // Only seconds below secondsCount are tiled, so secondsCount must be set by
                // ScaleWidth before this tiling is meaningful.
                if (i < secondsCount)
                {
                    for (int j = 0; j < Seconds[i].Extenders.Length; j++)
                    {
                        Seconds[i].Extenders[j].SetTiling();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the main vertical position and size according to pillar offsets, if the spline doesn't use seconds <br/>
    /// Sets the main and second vertical positions and size according to pillar offsets, if the spline does use seconds <br/>
    /// </summary>
    public void ScaleWidth(float[] pillarOffsets, Vertical vertical, float systemWidth, int side)
    {
        // Span from first to last pillar offset; offsets are in meters and assumed sorted
        // ascending, e.g. offsets 0, 2.5, 6 give 6.
        float pillarWidth = pillarOffsets[pillarOffsets.Length - 1] - pillarOffsets[0];

        // Default scales must be captured before any WidthScalers.Set call, otherwise later
        // scaling would start from an already scaled state.
        InitParts();

        // Initialize widths
        float mainBarWidth = pillarWidth;
        float firstOffset = 0;
        float sideOffset = 0;
        int visiblePillars;

        int cat = ProjectController.Instance.actualProject.terrazza.cat;
        // Sets the offset based on the category
        if (cat == (int)Category.Blade)
        {
            sideOffset = verticalSideOffset;
        }
        else
        {
            sideOffset = vertitexTwoOffset;
        }

        // Reset each call, because Show and SetTiling read secondsCount and would otherwise keep
        // the previous layout.
        secondsCount = 0;

        // If this corresponds to a spine
        if (Seconds.Length != 0)
        {
            float[] secondShift;
            int[] secondPillarIndex;
            float[] finalBarWidth;
            // If it's sposa and at least 3 pillars are active
            if (cat == (int)Category.Blade)
            {
                // Category 5 uses at most one second, and only when more than two pillars are
                // visible on this side.
                visiblePillars = TerrazzaController.Instance.VisiblePillars(side);
                if (visiblePillars > 2)
                {
                    secondsCount++;
                }
            }
            // Spina
            else if (cat == 2)
            {
                // For the spine (cat 2), seconds are counted by the selected pillars
                int activeCount = TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].activeCount;
                // Category 2 uses one second fewer than the active pillars; with zero active
                // pillars this goes negative and the array allocation below would throw.
                secondsCount = activeCount - 1;
            }
            // If it's not sposa, seconds count is by 4 meters
            else
            {
                // Other categories add one second per full 4 meters, e.g. 9.2 m gives 2 seconds
                // and 3.9 m gives 0.
                secondsCount = Mathf.FloorToInt(pillarWidth / frontMaxWidth);
            }

            secondShift = new float[secondsCount];
            secondPillarIndex = new int[secondsCount];
            finalBarWidth = new float[secondsCount];

            for (int i = 0; i < Seconds.Length; i++)
            {
                // For each second which is enabled
                if (i < secondsCount)
                {
                    if (pillarOffsets.Length > 2)
                    {
                        // If it's sposa
                        if (cat == (int)Category.Blade)
                        {
                            visiblePillars = TerrazzaController.Instance.VisiblePillars(side);
                            if (visiblePillars < 4)
                            {
                                // For category 5 the second starts at pillar 1 with fewer than
                                // four visible pillars, otherwise at pillar 2.
                                secondPillarIndex[0] = 1;
                            }
                            else
                            {
                                secondPillarIndex[0] = 2;
                            }
                        }
                        // If it's spina
                        else
                        {
                            // Pillars are split evenly among main and seconds, e.g. 7 offsets and
                            // 2 seconds give part 2, so indices 2 and 4.
                            int part = pillarOffsets.Length / (Seconds.Length + 1);
                            secondPillarIndex[i] = part * (i + 1);
                        }
                    }
                }
            }

            for (int i = 0; i < Seconds.Length; i++)
            {
                // For each second which is enabled
                if (i < secondsCount)
                {
                    // If there are at least 3 pillars
                    if (pillarOffsets.Length > 2)
                    {
                        Seconds[i].gameObject.SetActive(true);

                        // Main vertical width is halved if there is a second
                        mainBarWidth = pillarOffsets[1] - pillarOffsets[0];

                        // If this is the main second
                        if (i == 0)
                        {
                            // If willit's a second side vertical
                            if (secondsCount == 1)
                            {
                                // Second bar width is based on number of pillars in between
                                finalBarWidth[i] = pillarOffsets[pillarOffsets.Length - 1] - pillarOffsets[secondPillarIndex[0]];
                            }
                            // If it's an up-down vertical (it will have 2 seconds), first second is limited to 4 meters
                            else
                            {
                                // Second bar width is based on number of pillars in between
                                finalBarWidth[i] = pillarOffsets[secondPillarIndex[i + 1]] - pillarOffsets[secondPillarIndex[i]];
                            }
                        }
                        else
                        {
                            // If there are spine, second width is based on number of pillars in between
                            if (cat == 2)
                            {
                                // Reads secondPillarIndex[1], so it assumes at least two seconds exist in
                                // this branch.
                                finalBarWidth[i] = pillarOffsets[secondPillarIndex[1]] - pillarOffsets[secondPillarIndex[0]];
                            }
                            else
                            {
                                // Second bar width is automatically set to 4 meters or less
                                finalBarWidth[i] = pillarOffsets[pillarOffsets.Length - 1] - pillarOffsets[secondPillarIndex[1]];
                            }
                        }

                        // Sets the width and position for terrazza verticals
                        if (cat != 0)
                        {
                            // Non-zero categories extend each bar by the side offset so adjacent
                            // bars overlap at the pillar; the second also shifts back by that
                            // amount.
                            mainBarWidth += sideOffset;
                            finalBarWidth[i] += sideOffset;
                            secondShift[i] = sideOffset;
                        }

                        // Sets the position and width of parts (rail, bar, vertitas)
                        Seconds[i].Main.transform.localPosition = new Vector3(Seconds[i].Main.transform.localPosition.x, Seconds[i].Main.transform.localPosition.y, pillarOffsets[secondPillarIndex[i]] - secondShift[i]);
                        for (int j = 0; j < Seconds[i].WidthScalers.Length; j++)
                        {
                            // WidthScalers take millimeters, so meter widths are multiplied by
                            // 1000.
                            Seconds[i].WidthScalers[j].Set(finalBarWidth[i] * 1000);
                        }

                        Show(true);
                        vertical.selected = true;
                    }
                    // If there's less than 3 pillars
                    else
                    {
                        // Disable this vertical
                        Show(false);
                        vertical.selected = false;
                    }
                }
                // Reset the "selected" state for the remainig verticals
                else
                {
                    // Seconds beyond the count still reset the vertical to visible and selected;
                    // Show hides the seconds past secondsCount anyway.
                    Show(true);
                    vertical.selected = true;
                }
            }

            // If this is a spine
            if (cat == 2)
            {
                // Terrazza size represents the full spine size
                float terrazzaSize = TerrazzaController.Instance.actualTerrazzas.widthSize;
                // Pillar count doesn't take account of the 2 on the sides
                int pillarCount = TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].activeCount;

                // Main pillar loses the side offset
                mainBarWidth -= sideOffset;
                // Seconds count is the number of active pillars minus 2
                secondsCount = pillarCount - 2;
                ShowSecond(secondsCount);

                // Center all seconds pillars
                for (int i = 0; i < secondsCount; i++)
                {
                    Seconds[i].Main.transform.localPosition = new Vector3(Seconds[i].Main.transform.localPosition.x,
                                                                           Seconds[i].Main.transform.localPosition.y, 
                                                                           ((terrazzaSize * (i + 1) / (pillarCount - 1)) / 1000) - sideOffset);
                }

                // Separate longer seconds
                for (int i = 0; i < secondsCount; i++)
                {
                    for (int j = 0; j < Seconds[i].WidthScalers.Length; j++)
                    {
                        if (i == secondsCount - 1)
                        {
                            // Last pillars follow whole range rules
                            Seconds[i].WidthScalers[j].Set(terrazzaSize / (pillarCount - 1) + (2 * 29));
                        }
                        else
                        {
                            // Other pillars are wider
                            Seconds[i].WidthScalers[j].Set(terrazzaSize / (pillarCount - 1) + (4 * 29));
                        }
                    }
                }
            }
        }
        // If this pillar has no seconds
        if (Seconds.Length != secondsCount && cat != 0)
        {
            // Pillar on the left side (pillars in the north and south walls)
            if (pillarOffsets[0] > 0)
            {
                // Pillar is to the left
                firstOffset = -sideOffset;
                // Width covers the difference
                mainBarWidth += sideOffset;
            }
            // Pillar on the right side
            if (pillarOffsets[pillarOffsets.Length - 1] < systemWidth)
            {
                // Width covers the difference
                mainBarWidth += sideOffset;
            }
        }

        // Sets the position and width of parts (rail, bar, vertitas)
        Main.transform.localPosition = new Vector3(Main.transform.localPosition.x, Main.transform.localPosition.y, pillarOffsets[0] + firstOffset);
        for (int i = 0; i < WidthScalers.Length; i++)
        {
            WidthScalers[i].Set(mainBarWidth * 1000);
        }
        SetTiling();
    }

    private void InitParts()
    {
        if (!isInitParts)
        {
            isInitParts = true;

            // For each part
            for (int i = 0; i < WidthScalers.Length; i++)
            {
                // Save the default localScale and position
                WidthScalers[i].Offsets();
            }

            if (Seconds.Length != 0)
            {
                for (int i = 0; i < Seconds.Length; i++)
                {
                    Seconds[i].InitParts();
                }
            }
        }
    }

    /// <summary>
    /// Shows or hide the main vertical and, by extension, all its seconds
    /// </summary>
    public void Show(bool isOn)
    {
        Main.SetActive(isOn);

        if (Seconds.Length != 0)
        {
            for (int i = 0; i < Seconds.Length; i++)
            {
                Seconds[i].Show(isOn && i < secondsCount);
            }
        }
    }

    /// <summary>
    /// Shows second(s) according to prehidings from WebController
    /// </summary>
    /// <param name="activeSeconds"></param>
    public void ShowSecond(int activeSeconds)
    {
        // A count larger than the Seconds array is ignored entirely rather than clamped.
        if (Seconds.Length != 0 && activeSeconds <= Seconds.Length)
        {
            for (int i = 0; i < Seconds.Length; i++)
            {
                if (i < activeSeconds)
                {
                    Seconds[i].Show(true);
                }
                else
                {
                    Seconds[i].Show(false);
                }
            }
        }
    }

    /// <summary>
    /// Sets the correct meshes for each vertical object (rail, bar, zip, vertitas, rope)
    /// </summary>
    public void Switch(int type, int form)
    {
        // Disables the mesh of all parts
        for (int i = 0; i < VerticalObjects.Length; i++)
        {
            for (int j = 0; j < VerticalObjects[i].mainObjects.Length; j++)
            {
                VerticalObjects[i].mainObjects[j].SetActive(false);
            }
            for (int j = 0; j < VerticalObjects[i].formObjects.Length; j++)
            {
                for (int k = 0; k < VerticalObjects[i].formObjects[j].objects.Length; k++)
                {
                    VerticalObjects[i].formObjects[j].objects[k].SetActive(false);
                }
            }
        }
        // Sets the active mesh for the current mounting type
        for (int i = 0; i < VerticalObjects[type].mainObjects.Length; i++)
        {
            VerticalObjects[type].mainObjects[i].SetActive(true);
        }
        // Sets the active mesh for the current mounting form (same for all mounting types)
        for (int i = 0; i < VerticalObjects[type].formObjects[form].objects.Length; i++)
        {
            VerticalObjects[type].formObjects[form].objects[i].SetActive(true);
        }

        // Boxes
        if (ProjectController.Instance.actualProject.terrazza.cat != (int)Category.Blade)
        {
            if (type == (int)VConfig.Wall)
            {
                BoxSmall.SetActive(false);
                BoxLarge.SetActive(true);
            }
            else
            {
                BoxSmall.SetActive(true);
                BoxLarge.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Changes the position of the second vertical (used for terrazzas)
    /// </summary>
    public void ChangeSecondPos(float zValue)
    {
        for (int i = 0; i < Seconds.Length; i++)
        {
            Seconds[i].transform.localPosition = new Vector3(Seconds[i].transform.localPosition.x, Seconds[i].transform.localPosition.y, zValue);
        }
    }

    /// <summary>
    /// Sets the inOut value for extenders
    /// </summary>
    public void InOut(float value)
    {
        for (int i = 0; i < Extenders.Length; i++)
        {
            Extenders[i].InOut(value);
        }
    }
}
