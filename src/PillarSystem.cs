/*
 * Lays out one row of pillars along a terrace edge. Set first decides how many pillars are active:
 * ordinary categories use the spacing tables via PillarCount, category 4 uses a fixed two or
 * three, and Blade uses the count stored on pillarSet and also moves and turns the whole row to
 * one of four sides. It then walks every PillarSetter, hides those past the count, and works out
 * each active pillar's position, corner variant and wall placement before forwarding them to
 * PillarSetter.Set. Along the way it writes counts, side offsets, align availability and hidden
 * flags back into the shared configuration, and returns the unclamped z positions through
 * newOffsets. Category and set come from the last Init call.
 */
using UnityEngine;

public class PillarSystem : MonoBehaviour
{
    /// <summary>
    /// Ascending depth upper bounds; PillarCount takes the first bound not below depth as the
    /// column into the chosen spacing table.
    /// </summary>
    readonly int[] depths = new int[]
    {
        1500, 2000, 2500, 3000, 3500,
        4000, 4500, 5000, 5500, 6000
    };

    #region pillar distances
    /// <summary>
    /// Maximum pillar spacing per category row and depth column, for model 0 without steel. The
    /// other three tables share this layout, and PillarCount picks one of the four by model and
    /// steel.
    /// </summary>
    readonly int[][] noSteel = new int[][]
    {
        // nachlauf
        new int[]{
            5000, 4500, 4200, 3950, 3750,
            3500, 3300, 3200, 3100, 3050
        },
        // 2-Samrtspace
        new int[]{
            6560, 5970, 5540, 5220, 4970,
            4750, 4440, 4290, 4160, 4040
        },
        // 3cross
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
        // 3cross
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
        // 4
        new int[]{
            7001, 7001, 7001, 7001, 7001,
            7001, 7001, 7001, 7001, 7001
        },
        // 5 - L
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
    };

    readonly int[][] noSteelPlus = new int[][]
    {
        // nachlauf
        new int[]{
            4350, 3800, 3450, 3150, 3000,
            2750, 2650, 2550, 2470, 2400
        },
        // 2-Samrtspace
        new int[]{
            5540, 5220, 4970, 4750, 4580,
            4420, 4160, 4040, 3940, 3840
        },
        // 3cross
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
        // 3cross
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
        // 4
        new int[]{
             7001, 7001, 7001, 7001, 7001,
            7001, 7001, 7001, 7001, 7001
        },
        // 5 - L
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
    };

    readonly int[][] steelTwo = new int[][]
    {
        // nachlauf
        new int[]{
            7000, 6600, 6250, 6000, 5750,
            5550, 5350, 5200, 5050, 4900
        },
        // 2-Samrtspace
        new int[]{
            7000, 7000, 7000, 7000, 6710,
            6420, 5750, 5560, 5390, 5240
        },
        // 3cross
        new int[]{
            6400, 5990, 5570, 5240, 4990,
            4770, 4770, 4770, 4770, 4770
        },
        // 3cross
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
        // 4
        new int[]{
            7001, 7001, 7001, 7001, 7001,
            7001, 7001, 7001, 7001, 7001
        },
        // 5 - L
        new int[]{
             5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
    };

    readonly int[][] steelTwoPlus = new int[][]
    {
        // nachlauf
        new int[]{
            6650, 6000, 5550, 5150, 4900,
            4550, 4400, 4250, 4150, 4050
        },
        // 2-Samrtspace
        new int[]{
            7000, 7000, 6710, 6420, 6180,
            5970, 5390, 5240, 5100, 4980
        },
        // 3cross
        new int[]{
            6400, 5990, 5570, 5240, 4990,
            4770, 4770, 4770, 4770, 4770
        },
        // 3cross
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
        // 4
        new int[]{
             7001, 7001, 7001, 7001, 7001,
            7001, 7001, 7001, 7001, 7001
        },
        // 5 - L
        new int[]{
            5100, 4750, 4410, 4160, 3960,
            3790, 3790, 3790, 3790, 3790
        },
    };
    #endregion

    /// <summary>
    /// Minimum end inset in scene units that Set forces on the first and last pillar when type is
    /// 1.
    /// </summary>
    readonly float originaleStartEndOffset = 0.05f;

    /// <summary>
    /// Added to depth or width before scaling when the row is positioned.
    /// </summary>
    public int xOffset;
    public PillarSetter[] PillarSetters;

    /// <summary>
    /// Number of pillars used by the last Set; localOffsets and the hiding in the main loop follow
    /// it.
    /// </summary>
    public int activeCount;

    int category;
    int set;

    /// <summary>
    /// Example: cat 0, model 0, no steel, width 7000, depth 2200. The first bound not below 2200 is
    /// 2500, which is column 2 with spacing 4200. IntCeil(7000, 4200) is 2, and one more end pillar
    /// gives 3.
    /// </summary>
    int PillarCount(int cat, int width, int depth, bool steel, int model)
    {
        // Both branches replace this allocation with a table row; any model other than 0 uses the
        // Plus tables.
        int[] distances = new int[depths.Length];
        if (model == 0)
        {
            if (steel)
                distances = steelTwo[cat];
            else
                distances = noSteel[cat];
        }
        else
        {
            if (steel)
                distances = steelTwoPlus[cat];
            else
                distances = noSteelPlus[cat];
        }

        // A depth above 6000 matches no bound and takes the deepest bound's spacing.
        int space = distances[distances.Length - 1];
        for (int i = 0; i < depths.Length; i++)
        {
            if (depth <= depths[i])
            {
                space = distances[i];
                break;
            }
        }

        return IntCeil(width, space) + 1;
    }

    /// <summary>
    /// Ceiling division for a positive value and divider: 7000 over 4200 gives 2, and 8400 over
    /// 4200 also gives 2. A value of 0 gives 1, because -1 divided by the divider truncates to 0.
    /// </summary>
    int IntCeil(int value, int divider)
    {
        return (((value - 1) / divider) + 1);
    }

    public void Init(int newCategory, int newSet)
    {
        category = newCategory;
        set = newSet;
    }

    public void LedStripe(int type)
    {
        for (int i = 0; i < PillarSetters.Length; i++)
        {
            PillarSetters[i].LedStripe(type);
        }
    }

    /// <summary>
    /// width is the row length along local z and depth the offset across it, and both are
    /// multiplied by 0.001 for positions. side only matters for Blade, where it picks the edge and
    /// indexes hiddenPillars. roofBarOffsets holds the aligned offsets for the first and last
    /// pillar.
    /// </summary>
    public void Set(Terrazza terrazza, PillarSet pillarSet, bool steelInGutters, int width, int depth, int frontHeight, int wallHeight, int type, int[] roofBarOffsets, bool hideLast, bool hideFirst, out float[] newOffsets, int side = -1)
    {
        float[] localOffsets = null;

        // Blade rows are placed per side further down instead.
        if (terrazza.cat != (int)Category.Blade)
            transform.localPosition = Vector3.right * (depth + xOffset) * 0.001f;

        if (terrazza.cat == 4)
        {
            // A middle pillar is added when the first width exceeds 4500 with the third vertical
            // shading selected, or when it exceeds 5500 with front type 1 on the third
            // under-system.
            bool hasPillarInMiddle = false;
            if (terrazza.widths[0].vector.z > 4500 &&
                terrazza.shadowing.verticals[2].selected)
            {
                hasPillarInMiddle = true;
            }
            if (terrazza.widths[0].vector.z > 5500 &&
                terrazza.ube.underSystems[2].frontTypes[0] == 1) // 0: halb; 1: Nähe-Studio
            {
                hasPillarInMiddle = true;
            }

            if (hasPillarInMiddle)
            {
                activeCount = 3;
                pillarSet.count.vector.z = 3;
            }
            else
            {
                activeCount = 2;
                pillarSet.count.vector.z = 2;
            }
        }
        else if (terrazza.cat == (int)Category.Blade)
        {
            activeCount = pillarSet.count.vector.z;

            // A fresh flag array for this side, one entry per pillar, which the main loop below
            // fills.
            TerrazzaController.Instance.actualTerrazzas.hiddenPillars[side] = new bool[activeCount];

            if (activeCount > 0)
            {
                Vector3 newLocalPosition = Vector3.zero;
                float newLocalRotation = 0f;

                // Sides 0 and 2 run along the depth, so width takes the depth value and the row
                // turns 270 or 90 degrees. Sides 1 and 3 keep the width, and side 3 starts from
                // the far end turned 180 degrees.
                switch (side)
                {
                    case 0:
                        newLocalPosition = Vector3.forward * (width + xOffset) * 0.001f;
                        newLocalPosition += Vector3.right * (depth) * 0.001f;
                        newLocalRotation = 270f;
                        width = depth;
                        break;
                    case 1:
                        newLocalPosition = Vector3.right * (depth + xOffset) * 0.001f;
                        break;
                    case 2:
                        newLocalPosition = Vector3.forward * xOffset * 0.001f;
                        newLocalRotation = 90f;
                        width = depth;
                        break;
                    case 3:
                        newLocalPosition = Vector3.right * xOffset * 0.001f;
                        newLocalPosition += Vector3.forward * width * 0.001f;
                        newLocalRotation = 180f;
                        break;
                }

                transform.localPosition = newLocalPosition;
                transform.localEulerAngles = Vector3.up * newLocalRotation;
            }

        }
        else
        {
            for (int i = 0; i < PillarSetters.Length; i++)
            {
                activeCount = PillarCount(terrazza.cat, width, depth, steelInGutters, terrazza.model.index);

                // Never fewer than two pillars, one for each end.
                activeCount = Mathf.Max(2, activeCount);

                pillarSet.count.vector.x = activeCount;
                // The upper limit is one pillar per 500 of width, capped at 8: width 3000 allows
                // 6, and width 5000 allows 8.
                pillarSet.count.vector.y = Mathf.Min(Mathf.FloorToInt(width * 0.002f), 8);

                // The stored count is kept only within the computed range. With x 3 and y 6 a
                // stored 4 stays, while a stored 2 or 7 falls back to 3.
                if (pillarSet.count.vector.z >= pillarSet.count.vector.x && pillarSet.count.vector.z <= pillarSet.count.vector.y)
                    activeCount = pillarSet.count.vector.z;
            }
        }

        localOffsets = new float[activeCount];

        for (int i = 0; i < PillarSetters.Length; i++)
        {
            int pillarSideAtBuilding = -1;
            bool isSideAtBuilding = false;
            bool hideSidePillar = false;
            // A Blade pillar is hidden when a home is shown, wall mounting is off, and it stands
            // either on the building side or at an end of a neighbouring side that
            // CheckAdjacentSide accepts.
            if (terrazza.cat == (int)Category.Blade && i < activeCount)
            {
                // Turns the terrace rotation into the index of the side facing the building, e.g.
                // rotation 90 gives side 2.
                pillarSideAtBuilding = 3 - (terrazza.rotation / 90);

                if (ProjectController.Instance.actualProject.myHome != null)
                {
                    isSideAtBuilding = !ProjectController.Instance.actualProject.myHome.hide.selected && pillarSideAtBuilding == side;

                    if (ProjectController.Instance.actualProject.myHome.hide.selected == false)
                    {
                        if (terrazza.terrazzaPillars.atWall.selected)
                        {
                            hideSidePillar = false;
                        }
                        else
                        {
                            if (isSideAtBuilding)
                            {
                                hideSidePillar = true;
                            }
                            else
                            {
                                hideSidePillar = CheckAdjacentSide(terrazza, side, pillarSideAtBuilding, i);
                            }
                        }
                    }
                }

                TerrazzaController.Instance.actualTerrazzas.hiddenPillars[side][i] = hideSidePillar;
            }

            // A pillar hidden by hideFirst or hideLast is still initialised and configured below;
            // only its object is inactive.
            if (i < activeCount && !hideSidePillar)
            {
                if (i == 0 && hideFirst)
                {
                    PillarSetters[i].gameObject.SetActive(false);
                }
                else if (i == activeCount - 1 && hideLast)
                {
                    PillarSetters[i].gameObject.SetActive(false);
                }
                else
                {
                    PillarSetters[i].gameObject.SetActive(true);
                }

                PillarSetters[i].Init(set, i);

                float offsetBasic = 0f;
                // An aligned end pillar takes its offset from roofBarOffsets and stores it back
                // into sideOffset, while an aligned middle pillar keeps offset 0.
                if (pillarSet.pillars[i].alignPillar.selected)
                {
                    if (i == 0)
                    {
                        pillarSet.pillars[i].sideOffset.vector.z = roofBarOffsets[0];
                        offsetBasic = roofBarOffsets[0] * 0.001f;
                    }
                    else if (i == activeCount - 1)
                    {
                        pillarSet.pillars[i].sideOffset.vector.z = roofBarOffsets[1];
                        offsetBasic = roofBarOffsets[1] * 0.001f;
                    }
                }
                else
                {
                    offsetBasic = pillarSet.pillars[i].sideOffset.vector.z * 0.001f;
                }

                // width divided by activeCount - 1 is integer division before scaling, so
                // remainders are dropped: width 5000 with 3 pillars gives 2500, which is 2.5
                // apart.
                float localPosZ = width / (activeCount - 1) * 0.001f;
                // Recorded before the type 1 clamp below, so newOffsets holds the unclamped
                // positions.
                localOffsets[i] = localPosZ * i + offsetBasic;

                // The first pillar gets an offset of at least 0.05. The last always gets a
                // negative offset whose size is at least 0.05.
                if (type == 1) // originale, 30 mm offset bottom
                {
                    if (i == 0) // left or front
                    {
                        offsetBasic = Mathf.Max(offsetBasic, originaleStartEndOffset);
                    }
                    else if (i == activeCount - 1) // right or back
                    {
                        offsetBasic = -Mathf.Max(Mathf.Abs(offsetBasic), originaleStartEndOffset);
                    }
                }

                // Corner variant sent as lmr: 0 for a first pillar without side offset, 2 for a
                // last pillar without side offset, and 1 otherwise.
                int pillarCornerType = 1;
                if (i == 0)
                {
                    if (pillarSet.pillars[i].sideOffset.vector.z == 0)
                    {
                        pillarCornerType = 0;
                    }
                }
                else if (i == activeCount - 1)
                {
                    if (pillarSet.pillars[i].sideOffset.vector.z == 0)
                    {
                        pillarCornerType = 2;
                    }
                }

                int atWallIndex = -1;
                bool flipped = false;
                // Column 0 of the wall tables is the building side, and an end pillar next to it
                // takes column pillarSideAtBuilding + 1. Sides 0 and 3 mirror the placement.
                if (terrazza.cat == (int)Category.Blade && terrazza.terrazzaPillars.atWall.selected)
                {
                    if (isSideAtBuilding)
                    {
                        atWallIndex = 0;
                    }
                    else if (IsSidePillarAtBuilding(terrazza, side, pillarSideAtBuilding, i))
                    {
                        atWallIndex = pillarSideAtBuilding + 1;
                    }
                    flipped = side == 0 || side == 3;
                }

                // The pillar base sits at wallHeight, and its height is passed as frontHeight
                // minus wallHeight.
                PillarSetters[i].Set(localPosZ * i + offsetBasic, wallHeight * 0.001f, frontHeight - wallHeight, category, type, pillarCornerType, atWallIndex, flipped, pillarSet.pillars[i].useDischarge.selected);

                // resetten für compare
                if (i == 0)
                {
                    pillarSet.pillars[i].sideOffset.vector.x = 0;
                }
                else if (i == activeCount - 1)
                {
                    pillarSet.pillars[i].sideOffset.vector.y = 0;
                }
                else
                {
                    // Middle pillars get -1000 and 1000 in x and y, while each end pillar has only
                    // one of the two components zeroed.
                    pillarSet.pillars[i].sideOffset.vector.x = -1000;
                    pillarSet.pillars[i].sideOffset.vector.y = 1000;
                }

                // Only visible end pillars of ordinary categories can be aligned; in category 4
                // and Blade the availability is left as it was.
                if (terrazza.cat != 4 && terrazza.cat != (int)Category.Blade)
                {
                    if (i == 0 && !hideFirst)
                    {
                        pillarSet.pillars[i].alignPillar.available = true;
                    }
                    else if (i == activeCount - 1 && !hideLast)
                    {
                        pillarSet.pillars[i].alignPillar.available = true;
                    }
                    else
                    {
                        pillarSet.pillars[i].alignPillar.available = false;
                    }
                }
            }
            else
            {
                PillarSetters[i].gameObject.SetActive(false);
            }
        }

        newOffsets = localOffsets;
    }

    /// <summary>
    /// With all false only the first pillar is highlighted, and the others are left as they are.
    /// </summary>
    public void Highlight(bool isOn, bool all)
    {
        if (all)
        {
            for (int i = 0; i < PillarSetters.Length; i++)
            {
                PillarSetters[i].Highlight(isOn);
            }
        }
        else
        {
            PillarSetters[0].Highlight(isOn);
        }
    }

    /// <summary>
    /// Only switches the given pillar on; turning it off goes through Highlight(bool, bool).
    /// </summary>
    public void Highlight(int index)
    {
        PillarSetters[index].Highlight(true);
    }

    public void ClickMe(bool isOn)
    {
        for (int i = 0; i < PillarSetters.Length; i++)
        {
            PillarSetters[i].ClickMe(isOn);
        }
    }

    /// <summary>
    /// Decides whether a Blade pillar on a side other than the building side is hidden. End pillars
    /// over an under-system front of type 1 stay visible, as does any pillar on a side with
    /// vertical shading. Otherwise only the first pillar of the side before the building side and
    /// the last pillar of the side after it are hidden.
    /// </summary>
    bool CheckAdjacentSide(Terrazza terrazza, int side, int sideAtBuilding, int pillarIndex)
    {
        int uSystemIndex = -1;
        if (pillarIndex == 0)
        {
            uSystemIndex = 0;
        }
        else if (pillarIndex == TerrazzaController.Instance.VisiblePillars(side) - 1)
        {
            // The last visible pillar maps to the under-system just before it, since there is one
            // fewer under-system than pillars.
            uSystemIndex = pillarIndex - 1;
        }

        if (uSystemIndex >= 0)
        {
            if (terrazza.ube.underSystems[side].frontTypes[uSystemIndex] == 1) // 0: halb; 1: Nähe-Studio
            {
                return false;
            }
        }

        if (terrazza.shadowing.verticals[side].selected)
        {
            return false;
        }

        int sideBefore = -1;
        int sideAfter = -1;
        // Sides wrap around: with four pillar sets and building side 0 the neighbours are 3 and 1,
        // and with building side 3 they are 2 and 0.
        if (sideAtBuilding == 0)
        {
            sideBefore = terrazza.terrazzaPillars.pillarSets.Length - 1;
            sideAfter = sideAtBuilding + 1;
        }
        else if (sideAtBuilding == terrazza.terrazzaPillars.pillarSets.Length - 1)
        {
            sideBefore = sideAtBuilding - 1;
            sideAfter = 0;
        }
        else
        {
            sideBefore = sideAtBuilding - 1;
            sideAfter = sideAtBuilding + 1;
        }

        if (pillarIndex == 0 && side == sideBefore)
        {
            return true;
        }
        if (pillarIndex == terrazza.terrazzaPillars.pillarSets[side].count.vector.z - 1 && side == sideAfter)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs the same neighbour test as CheckAdjacentSide without the shading and under-system
    /// checks, and picks wall-mounted placement in Set. The building side itself returns false.
    /// </summary>
    bool IsSidePillarAtBuilding(Terrazza terrazza, int side, int sideAtBuilding, int pillarIndex)
    {
        if (side == sideAtBuilding)
        {
            return false;
        }

        int sideBefore = -1;
        int sideAfter = -1;

        if (sideAtBuilding == 0)
        {
            sideBefore = terrazza.terrazzaPillars.pillarSets.Length - 1;
            sideAfter = sideAtBuilding + 1;
        }
        else if (sideAtBuilding == terrazza.terrazzaPillars.pillarSets.Length - 1)
        {
            sideBefore = sideAtBuilding - 1;
            sideAfter = 0;
        }
        else
        {
            sideBefore = sideAtBuilding - 1;
            sideAfter = sideAtBuilding + 1;
        }

        if (pillarIndex == 0 && side == sideBefore)
        {
            return true;
        }
        if (pillarIndex == terrazza.terrazzaPillars.pillarSets[side].count.vector.z - 1 && side == sideAfter)
        {
            return true;
        }

        return false;
    }
}
