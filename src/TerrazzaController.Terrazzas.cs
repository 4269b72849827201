/*
 * Builds the fixed catalogue of terrazza product configurations for the controller, filling the
 * Terrazzas array slot by slot and, when asked, building the product-selection UI afterwards.
 * Slots 0 to 3 are full pent-roof configurations whose options are stored as flags (available,
 * selected) and as Vector3Int ranges in Min, Max, Current order. Most of their per-section arrays
 * have one element per roof section: slot 0 has one section, slots 1 and 2 have two, and slot 3
 * has three. Slots 4 to 8 carry only key, index, group, colour and model. Slots 9 to 11 are clones
 * of slots 0, 2 and 3, moved to group 1 with a "Plus" product model, so they depend on those
 * sources being built first.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;

// Terrazza products
// - Pent roof range:
// [] Type A
// [] Type A (Offset from Eaves)
// [] Type A (Offset from wall)
// [] Type A (Balcony Cutout)
// - N range:
// [] Type M
// [] Type N
// [] Type R
// -L range: 
// [] Type A (Pent roof with sloping roof)
// [] Type A (Slopes off Eave)
// [] Type L
// [] Type X
public partial class TerrazzaController : MonoBehaviour
{
    /// <summary>
    /// Fills slots 0 to 11 in a fixed order: first the four detailed pent-roof entries, then the
    /// five entries that set only cat, key, index, group, color and model, then the three Plus
    /// clones, and last the optional UI build. The order matters because slots 9, 10 and 11 call
    /// Clone on slots 0, 2 and 3, and calling it on a still-null slot would throw. With includeUI
    /// false the whole array is still built; only the CreateTerrazzaUI call is skipped. In every
    /// entry, index equals its array slot and cat is 0.
    /// </summary>
    public void CreateTerrazzas(bool includeUI)
    {
        // Each call makes a new array, so Terrazzas stops referring to any entries built by an
        // earlier call. terrazzaCount must be at least 12 because slots up to 11 are assigned
        // below. With a smaller value, the first out-of-range assignment throws
        // IndexOutOfRangeException after the earlier slots are already set. Any slots beyond 11
        // stay null. Index fields pick from the arrays beside them: roofGirder index 1 selects
        // "Type L" from { "Type S", "Type L" }, and terrazzaPillars typeIndex 1 selects "round"
        // from { "square", "round" }. Slot 0 is the only fully built slot whose width maximum is
        // the literal 7000 rather than one derived from maxOverallWidths[0].
        Terrazzas = new Terrazza[terrazzaCount];

        // Penthouse
        Terrazzas[0] = new Terrazza
        {
            cat = 0,
            key = "typeAPentRoof",
            index = 0,
            group = 0,
            color = defaultColor,
            model = originaleModel,
            widths = new ConditionsVector[] { new ConditionsVector { key = "width", vector = new Vector3Int(minWidth,7000,4000) } },
            bldgWalls = new ConditionsVector[] { new ConditionsVector { key = "depthBackMid", vector = new Vector3Int(0,0,0) } },
            depths = new ConditionsVector[] { new ConditionsVector { key = "depthP", vector = new Vector3Int(1000, 6000, 3000) } }, // Min, Max, Current	
            height = new ConditionsVector { key = "height", vector = new Vector3Int(2000, 3000, defaultHeight) }, // Min, Max, Current
            heightFront = new ConditionsVector { key = "heightFront", vector = new Vector3Int(1800, 2600, 2000) }, // Min, Max, Current
            roofGirder = new RoofGirder
            {
                index = 1,
                types = new string[] { "Type S", "Type L" }
            },
            terrazzaPillars = new TerrazzaPillars
            {
                typeIndex = 1,
                types = new string[] { "square", "round" },
                steelInGutter = new BoolValue { available = true, selected = false },
                atWall = new BoolValue { available = false, selected = false },
                pillarSets = new PillarSet[] { defaultPillarSet }
            },
            roofFrames = new ConditionsVector[] { new ConditionsVector { key = "nrOfRoofframes", vector = new Vector3Int(4, 8, 4) } }, // Min, Max, Current
            addOns = new AddOns
            {
                bearings = new Bearing
                {
                    available = true,
                    selected = false,
                    centers = new bool[] { false },
                    centerOffsets = new ConditionsVector[] { new ConditionsVector { key = "pillarOffset", vector = new Vector3Int(-2000, 2000, 0) } }
                },
                ledSystems = new Led[] { new Led { key = "useLEDBack", available = true, selected = false, isOn = false, distance = 500, offset = 0 } },
                ledDesign = defaultLedDesign,
                heating = new Heating
                {
                    type = 0,
                    allowedTypes = new int[] { 0, 1 },
                    backCounts = new ConditionsVector[] { new ConditionsVector { key = "tempuraCountBack", vector = new Vector3Int(0, 5, 1) } },
                    frontCounts = new ConditionsVector[] { new ConditionsVector { key = "tempuraCountFront", vector = new Vector3Int(0, 5, 1) } },
                    backHeight = new ConditionsVector { vector = new Vector3Int(1000, 2500, 2100) }
                },
                roofVents = new RoofVents[]
                {
                    new RoofVents
                    {
                        // Each RoofVents holds 24 flags, all offered (available true) and none
                        // chosen (selected false), so a new configuration starts with no vents
                        // switched on. Slot 0 has one roof section and therefore one RoofVents;
                        // the two-section slots 1 and 2 get two, and the three-section slot 3 gets
                        // three. Across the fully built slots, widths, bldgWalls, roofFrames,
                        // bearing centers and offsets, heating counts, tops, subs and roofVents
                        // grow together by section. depths, pillarSets and verticals do not follow
                        // that count.
                        vents = new BoolValue[]
                        {
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false }
                        }
                    }
                },
                decor = null, // decor
                ledStripe = null // ledStripe
            },
            walls = new ConditionsVector[]
            {
                new ConditionsVector { key = "wallHeightLeft", vector = new Vector3Int(0, wallMaxHeightSide, 0) },
                new ConditionsVector { key = "wallHeightFront", vector = new Vector3Int(0, wallMaxHeightFront, 0) },
                new ConditionsVector { key = "wallHeightRight", vector = new Vector3Int(0, wallMaxHeightSide, 0) }
            },
            ube = singleFrontUBE, // "Single Front",
            shadowing = new Shadowing
            {
                roof = noRoof,
                tops = new TopSub[]
                {
                    new TopSub
                    {
                        // Slot 0's single top uses the plain key "shadowing-wgm"; the
                        // multi-section slots add "-left", "-center" and "-right" suffixes. Its
                        // inOut range starts at 170, where every other top starts at 0. In Min,
                        // Max, Current order it therefore runs from 170 to 2000 and starts at its
                        // maximum of 2000, while extend runs from 0 to 1000 and starts at 0.
                        // available true with selected false offers the top without preselecting
                        // it.
                        key = "shadowing-wgm",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(170, 2000, 2000) }
                    }
                },
                topFabric = defaultTopFabric,
                subs = new TopSub[]
                {
                    new TopSub
                    {
                        // Slot 0's single under-roof sub uses the key "Sottezza II"; slots 1 to 3
                        // key theirs "useSottezza2Left", "useSottezza2Mid" and
                        // "useSottezza2Right". extend runs from 0 to 3000 starting at 0, three
                        // times the 1000 ceiling of the tops. inOut runs from 0 to 2000 and starts
                        // at 2000. Its embedded Led reuses the key "useLEDBack" of the entry's own
                        // ledSystems light, but at distance 550 instead of 500. Both lights start
                        // switched off (isOn false) and unselected.
                        key = "Sottezza II",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) },
                        led = new Led { key = "useLEDBack", available = true, selected = false, isOn = false, distance = 550, offset = 0 }
                    }
                },
                subFabric = defaultSubFabric,
                verticals = new Vertical[]
                {
                    new Vertical
                    {
                        // Slot 0 lists three verticals. The first two, keyed
                        // "shadowing-vertitexSide", are marked unavailable and set nothing beyond
                        // key, flags and the plus option. The third, keyed "shadowing-vertitex",
                        // is offered. It picks element 0 of possibleTypes and of possibleForms,
                        // each of which holds a single value, so type 0 resolves to "rope" and
                        // form 0 to "round". Its inOut is a plain 1000 rather than a ranged
                        // ConditionsVector. Every plus flag here is unavailable and unselected.
                        key = "shadowing-vertitexSide",
                        available = false,
                        selected = false,
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitexSide",
                        available = false,
                        selected = false,
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitex",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "rope" },
                        form = 0,
                        possibleForms = new string[] { "round" },
                        plus = new BoolValue { available = false, selected = false }
                    }
                },
                verticalFabric = defaultVerticalFabric
            },
            specials = new BoolValue[] { new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false } } //BalconyCutout, SideFlap, LocobigOffTheTop
        };

        // Penthouse high
        Terrazzas[1] = new Terrazza
        {
            cat = 0,
            key = "typeAPentRoofOffsetEaves",
            index = 1,
            group = 0,
            color = defaultColor,
            model = originaleModel,
            widths = new ConditionsVector[] { 
                new ConditionsVector { key = "widthLeft", vector = new Vector3Int(minWidth, maxOverallWidths[0] - minWidth, 3000) },
                new ConditionsVector { key = "widthRight", vector = new Vector3Int(minWidth, maxOverallWidths[0] - minWidth, 4000) }
            },
            bldgWalls = new ConditionsVector[] {
                new ConditionsVector { key = "depthBackLeft", vector = new Vector3Int(0,0,0) },
                new ConditionsVector { key = "depthBackRight", vector = new Vector3Int(0,0,0) }
            },
            depths = new ConditionsVector[] {
                new ConditionsVector { key = "depthP", vector = new Vector3Int(2000, 6000, 4000) },
                new ConditionsVector { key = "depthP", vector = new Vector3Int(2000, 6000, 3000) }
            }, // Min, Max, Current	
            height = new ConditionsVector { key = "height", vector = new Vector3Int(2000, 3000, defaultHeight) }, // Min, Max, Current
            heightFront = new ConditionsVector { key = "heightFront", vector = new Vector3Int(1800, 2600, 2000) }, // Min, Max, Current
            roofGirder = new RoofGirder
            {
                index = 1,
                types = new string[] { "Type S", "Type L" }
            },
            terrazzaPillars = new TerrazzaPillars
            {
                typeIndex = 1,
                types = new string[] { "square", "round" },
                steelInGutter = new BoolValue { available = true, selected = false },
                atWall = new BoolValue { available = false, selected = false },
                pillarSets = new PillarSet[] {
                    new PillarSet {
                        // Slot 1 is the only fully built slot with its own two pillar sets, one
                        // per side; slots 0, 2 and 3 use defaultPillarSet. The count vector allows
                        // 2 to 8 pillars but starts at -1, below that range. Eight Pillar entries
                        // are pre-built, equal to the maximum count of 8. Each pillar offers a
                        // side offset from -1000 to 1000 starting at 0 and a discharge option,
                        // while alignPillar is unavailable. leftRightKey reads
                        // "LeftEnablePillarRight" here and "RightEnablePillarLeft" on the
                        // right-hand set. Slot 1 also holds two depth ranges, both keyed "depthP",
                        // starting at 4000 and 3000.
                        count = new ConditionsVector { key = "nrOfPillarsLeft", vector = new Vector3Int(2,8,-1) },
                        useLeftRight = new BoolValue { available = true, selected = false },
                        leftRightKey = "LeftEnablePillarRight",
                        pillars = new Pillar[] {
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                        }
                    },
                    new PillarSet {
                        count = new ConditionsVector { key = "nrOfPillarsRight", vector = new Vector3Int(2,8,-1) },
                        useLeftRight = new BoolValue { available = true, selected = false },
                        leftRightKey = "RightEnablePillarLeft",
                        pillars = new Pillar[] {
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                            new Pillar() { alignPillar = new BoolValue { available = false, selected = false }, useOffset = new BoolValue { available = true, selected = false }, sideOffset = new ConditionsVector { vector = new Vector3Int(-1000, 1000, 0) }, useDischarge = new BoolValue { available = true, selected = false } },
                        }
                    }
                }
            },
            roofFrames = new ConditionsVector[]
            {
                new ConditionsVector { key = "nrOfRoofframesLeft", vector = new Vector3Int(3, 6, 3) },
                new ConditionsVector { key = "nrOfRoofframesRight", vector = new Vector3Int(4, 8, 4) }
            }, // Min, Max, Current
            addOns = new AddOns
            {
                bearings = new Bearing
                {
                    available = true,
                    selected = false,
                    centers = new bool[] { false, false },
                    centerOffsets = new ConditionsVector[]
                    {
                        new ConditionsVector { key = "pillarOffsetLeft", vector = new Vector3Int(-2000, 2000, 0) },
                        new ConditionsVector { key = "pillarOffsetRight", vector = new Vector3Int(-2000, 2000, 0) }
                    }
                },
                ledSystems = new Led[] { new Led { key = "useLEDBack", available = true, selected = false, isOn = false, distance = 500, offset = 0 } },
                ledDesign = defaultLedDesign,
                heating = new Heating
                {
                    type = 0,
                    allowedTypes = new int[] { 0, 1 },
                    backCounts = new ConditionsVector[]
                    {
                        new ConditionsVector { key = "tempuraCountBackLeft", vector = new Vector3Int(0, 5, 1) },
                        new ConditionsVector { key = "tempuraCountBackRight", vector = new Vector3Int(0, 5, 1) }
                    },
                    frontCounts = new ConditionsVector[]
                    {
                        new ConditionsVector { key = "tempuraCountFrontLeft", vector = new Vector3Int(0, 5, 1) },
                        new ConditionsVector { key = "tempuraCountFrontRight", vector = new Vector3Int(0, 5, 1) }
                    },
                    backHeight = new ConditionsVector { vector = new Vector3Int(1000, 2500, 2100) }
                },
                roofVents = new RoofVents[]
                {
                    new RoofVents
                    {
                        // Slot 1 splits the roof into left and right sections, so it carries two
                        // RoofVents of 24 flags each, again all available and unselected. Its
                        // other per-side arrays list left before right in the same way. Roof
                        // frames allow 3 to 6 on the left and 4 to 8 on the right, starting at 3
                        // and 4, so 7 frames in total. Heating starts at type 0 of the allowed {
                        // 0, 1 }, with each back and front count from 0 to 5 starting at 1. Slot 1
                        // is the only fully built slot using doubleFrontUBE.
                        vents = new BoolValue[]
                        {
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false }
                        }
                    },
                    new RoofVents
                    {
                        vents = new BoolValue[]
                        {
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false }
                        }
                    }
				},
                decor = null, // decor
                ledStripe = null // ledStripe
            },
            walls = new ConditionsVector[]
            {
                new ConditionsVector { key = "wallHeightLeft", vector = new Vector3Int(0, wallMaxHeightSide, 0) },
                new ConditionsVector { key = "wallHeightFront", vector = new Vector3Int(0, wallMaxHeightFront, 0) },
                new ConditionsVector { key = "wallHeightRight", vector = new Vector3Int(0, wallMaxHeightSide, 0) }
            },
            ube = doubleFrontUBE, // "Double Front",
            shadowing = new Shadowing
            {
                roof = noRoof,
                verticals = new Vertical[]
                {
                    new Vertical
                    {
                        // Slot 1 lists four verticals where slots 0, 2 and 3 list three. It has
                        // the same two unavailable "shadowing-vertitexSide" entries, followed by
                        // two offered "shadowing-vertitex" entries instead of one. Each offered
                        // vertical starts with inOut 1000, type 0 ("rope", the only possibleTypes
                        // value) and form 0 ("round", the only possibleForms value), with plus
                        // unavailable. Because the extra vertical is a second
                        // "shadowing-vertitex", the key alone does not tell the two apart; only
                        // their position in the array does.
                        key = "shadowing-vertitexSide",
                        available = false,
                        selected = false,
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitexSide",
                        available = false,
                        selected = false,
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitex",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "rope" },
                        form = 0,
                        possibleForms = new string[] { "round" },
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitex",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "rope" },
                        form = 0,
                        possibleForms = new string[] { "round" },
                        plus = new BoolValue { available = false, selected = false }
                    }
                },
                verticalFabric = defaultVerticalFabric,
                tops = new TopSub[]
                {
                    new TopSub
                    {
                        // Slot 1 replaces slot 0's single "shadowing-wgm" top with one top per
                        // section, keyed "shadowing-wgm-left" and "shadowing-wgm-right". Both
                        // start offered and unselected. extend runs from 0 to 1000 starting at 0,
                        // and inOut runs from 0 to 2000 starting at its maximum of 2000. Their
                        // inOut minimum is 0 rather than the 170 used by slot 0. The tops array
                        // has two elements, matching the two widths of this slot.
                        key = "shadowing-wgm-left",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) }
                    },
                    new TopSub
                    {
                        key = "shadowing-wgm-right",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) }
                    }
                },
                topFabric = defaultTopFabric,
                subs = new TopSub[]
                {
                    new TopSub
                    {
                        // There is one under-roof sub per section, keyed "useSottezza2Left" and
                        // "useSottezza2Right". Each carries its own Led keyed "useLEDBackLeft" or
                        // "useLEDBackRight", at distance 550 and offset 0, starting off and
                        // unselected. The entry-level ledSystems still holds a single "useLEDBack"
                        // light at distance 500. extend spans 0 to 3000 from 0, and inOut spans 0
                        // to 2000 from 2000, the same ranges as slot 0's "Sottezza II" sub.
                        key = "useSottezza2Left",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) },
                        led = new Led { key = "useLEDBackLeft", available = true, selected = false, isOn = false, distance = 550, offset = 0 }
                    },
                    new TopSub
                    {
                        key = "useSottezza2Right",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) },
                        led = new Led { key = "useLEDBackRight", available = true, selected = false, isOn = false, distance = 550, offset = 0 }
                    }
                },
                subFabric = defaultSubFabric
            },
            specials = new BoolValue[] { new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false } } //BalconyCutout, SideFlap, LocobigOffTheTop
        };

        // Pentroof Wall
        Terrazzas[2] = new Terrazza
        {
            cat = 0,
            key = "typeAPentRoofWallOffset",
            index = 2,
            group = 0,
            color = defaultColor,
            model = originaleModel,
            widths = new ConditionsVector[] {
                new ConditionsVector { key = "widthLeft", vector = new Vector3Int(minWidth,maxOverallWidths[0] - minWidth,3000) },
                new ConditionsVector { key = "widthRight", vector = new Vector3Int(minWidth, maxOverallWidths[0] - minWidth, 4000) }
            },
            bldgWalls = new ConditionsVector[] {
                new ConditionsVector { key = "depthBackLeft", vector = new Vector3Int(0, 2000, 1000) },
                new ConditionsVector { key = "depthBackRight", vector = new Vector3Int(0, 2000, 2000) }
            },
            depths = new ConditionsVector[] {
                new ConditionsVector { key = "depthP", vector = new Vector3Int(2000, 6000, 4000) },
            }, // Min, Max, Current	
            height = new ConditionsVector { key = "height", vector = new Vector3Int(2000, 3000, defaultHeight) }, // Min, Max, Current
            heightFront = new ConditionsVector { key = "heightFront", vector = new Vector3Int(1800, 2600, 2000) }, // Min, Max, Current
            roofGirder = new RoofGirder
            {
                index = 1,
                types = new string[] { "Type S", "Type L" }
            },
            terrazzaPillars = new TerrazzaPillars
            {
                typeIndex = 1,
                types = new string[] { "square", "round" },
                steelInGutter = new BoolValue { available = true, selected = false },
                atWall = new BoolValue { available = false, selected = false },
                pillarSets = new PillarSet[] { defaultPillarSet },
            },
            roofFrames = new ConditionsVector[] {
                new ConditionsVector { key = "nrOfRoofframesLeft", vector = new Vector3Int(3, 6, 3) },
                new ConditionsVector { key = "nrOfRoofframesRight", vector = new Vector3Int(4, 8, 4) }
            }, // Min, Max, Current
            addOns = new AddOns
            {
                bearings = new Bearing
                {
                    available = true,
                    selected = false,
                    centers = new bool[] { false, false },
                    centerOffsets = new ConditionsVector[] {
                        new ConditionsVector { key = "pillarOffsetLeft", vector = new Vector3Int(-2000, 2000, 0) },
                        new ConditionsVector { key = "pillarOffsetRight", vector = new Vector3Int(-2000, 2000, 0) }
                    }
                },
                ledSystems = new Led[] { new Led { key = "useLEDBack", available = true, selected = false, isOn = false, distance = 500, offset = 0 } },
                ledDesign = defaultLedDesign,
                heating = new Heating
                {
                    type = 0,
                    allowedTypes = new int[] { 0, 1 },
                    backCounts = new ConditionsVector[] {
                        new ConditionsVector { key = "tempuraCountBackLeft", vector = new Vector3Int(0, 5, 1) },
                        new ConditionsVector { key = "tempuraCountBackRight", vector = new Vector3Int(0, 5, 1) }
                    },
                    frontCounts = new ConditionsVector[] {
                        new ConditionsVector { key = "tempuraCountFrontLeft", vector = new Vector3Int(0, 5, 1) },
                        new ConditionsVector { key = "tempuraCountFrontRight", vector = new Vector3Int(0, 5, 1) }
                    },
                    backHeight = new ConditionsVector { vector = new Vector3Int(1000, 2500, 2100) }
                },
                roofVents = new RoofVents[]
                {
                    new RoofVents
                    {
                        // Slot 2 also has left and right sections, so it carries two 24-flag
                        // RoofVents like slot 1. Unlike slot 1, it keeps a single depthP range
                        // from 2000 to 6000 starting at 4000 and uses defaultPillarSet. Its
                        // building-wall depths are real ranges: depthBackLeft runs from 0 to 2000
                        // starting at 1000, and depthBackRight starts at 2000. Slots 0 and 1 pin
                        // these at 0 with a 0-to-0 range. Bearings have one center flag per
                        // section, and each offset runs from -2000 to 2000 starting at 0.
                        vents = new BoolValue[]
                        {
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false }
                        }
                    },
                    new RoofVents
                    {
                        vents = new BoolValue[]
                        {
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false }
                        }
                    }
				},
                decor = null, // decor
                ledStripe = null // ledStripe
            },
            walls = new ConditionsVector[]
            {
                new ConditionsVector { key = "wallHeightLeft", vector = new Vector3Int(0, wallMaxHeightSide, 0) },
                new ConditionsVector { key = "wallHeightFront", vector = new Vector3Int(0, wallMaxHeightFront, 0) },
                new ConditionsVector { key = "wallHeightRight", vector = new Vector3Int(0, wallMaxHeightSide, 0) }
            },
            ube = singleFrontUBE, // "Single Front",
            shadowing = new Shadowing
            {
                roof = noRoof,
                verticals = new Vertical[]
                {
                    new Vertical
                    {
                        // Slot 2's verticals repeat slot 0's list. There are two unavailable
                        // "shadowing-vertitexSide" entries and one offered "shadowing-vertitex"
                        // with inOut 1000, type 0 ("rope") and form 0 ("round"). The two sections
                        // therefore share a single offered vertical here, unlike slot 1, which
                        // offers two. Its specials array holds three unavailable, unselected
                        // flags, as in slots 0 and 3, while slot 1 holds five.
                        key = "shadowing-vertitexSide",
                        available = false,
                        selected = false,
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitexSide",
                        available = false,
                        selected = false,
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitex",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "rope" },
                        form = 0,
                        possibleForms = new string[] { "round" },
                        plus = new BoolValue { available = false, selected = false }
                    }
                },
                verticalFabric = defaultVerticalFabric,
                tops = new TopSub[]
                {
                    new TopSub
                    {
                        // There are two tops for the two sections, keyed "shadowing-wgm-left" and
                        // "shadowing-wgm-right", with the same ranges as slot 1: extend from 0 to
                        // 1000 starting at 0, and inOut from 0 to 2000 starting at 2000. Slot 10
                        // is produced from this entry by Clone further down, after the whole
                        // initializer has run.
                        key = "shadowing-wgm-left",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) }
                    },
                    new TopSub
                    {
                        key = "shadowing-wgm-right",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) }
                    }
                },
                topFabric = defaultTopFabric,
                subs = new TopSub[]
                {
                    new TopSub
                    {
                        // Sub and LED keys follow the same Left/Right scheme as slot 1, and the
                        // ranges match: extend from 0 to 3000 starting at 0, inOut from 0 to 2000
                        // starting at 2000, and LED distance 550 with offset 0. Slot 2 has one
                        // depths entry but two subs, so the number of subs follows the sections
                        // given by widths, not the length of depths.
                        key = "useSottezza2Left",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) },
                        led = new Led { key = "useLEDBackLeft", available = true, selected = false, isOn = false, distance = 550, offset = 0 }
                    },
                    new TopSub
                    {
                        key = "useSottezza2Right",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) },
                        led = new Led { key = "useLEDBackRight", available = true, selected = false, isOn = false, distance = 550, offset = 0 }
                    }
                },
                subFabric = defaultSubFabric
            },
            specials = new BoolValue[] { new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false } } //BalconyCutout, SideFlap, LocobigOffTheTop
        };

        // Penthouse cutout
        Terrazzas[3] = new Terrazza
        {
            cat = 0,
            key = "typeAPentRoofBalconyCutout",
            index = 3,
            group = 0,
            color = defaultColor,
            widths = new ConditionsVector[] {
                new ConditionsVector { key = "widthLeft", vector = new Vector3Int(minWidth,maxOverallWidths[0] - 4000,3000) },
                new ConditionsVector { key = "widthMid", vector = new Vector3Int(minWidth,maxOverallWidths[0] - 4000,3000) },
                new ConditionsVector { key = "widthRight", vector = new Vector3Int(minWidth, maxOverallWidths[0] - 4000, 4000) }
            },
            bldgWalls = new ConditionsVector[] {
                new ConditionsVector { key = "depthBackLeft", vector = new Vector3Int(0, 2000, 1000) },
                new ConditionsVector { key = "depthBackMid", vector = new Vector3Int(0, 2000, 0) },
                new ConditionsVector { key = "depthBackRight", vector = new Vector3Int(0, 2000, 2000) }
            },
            depths = new ConditionsVector[] {
                new ConditionsVector { key = "depthP", vector = new Vector3Int(2000, 6000, 4000) },
            }, // Min, Max, Current	
            height = new ConditionsVector { key = "height", vector = new Vector3Int(2000, 3000, defaultHeight) }, // Min, Max, Current
            heightFront = new ConditionsVector { key = "heightFront", vector = new Vector3Int(1800, 2600, 2000) }, // Min, Max, Current
            roofGirder = new RoofGirder
            {
                index = 1,
                types = new string[] { "Type S", "Type L" }
            },
            terrazzaPillars = new TerrazzaPillars
            {
                typeIndex = 1,
                types = new string[] { "square", "round" },
                steelInGutter = new BoolValue { available = true, selected = false },
                atWall = new BoolValue { available = false, selected = false },
                pillarSets = new PillarSet[] { defaultPillarSet },
            },
            model = originaleModel,
            roofFrames = new ConditionsVector[] {
                new ConditionsVector { key = "nrOfRoofframesLeft", vector = new Vector3Int(3, 6, 3) },
                new ConditionsVector { key = "nrOfRoofframesMid", vector = new Vector3Int(3, 6, 3) },
                new ConditionsVector { key = "nrOfRoofframesRight", vector = new Vector3Int(4, 8, 4) }
            }, // Min, Max, Current
            addOns = new AddOns
            {
                bearings = new Bearing
                {
                    available = true,
                    selected = false,
                    centers = new bool[] { false, false, false },
                    centerOffsets = new ConditionsVector[] {
                        new ConditionsVector { key = "pillarOffsetLeft", vector = new Vector3Int(-2000, 2000, 0) },
                        new ConditionsVector { key = "pillarOffsetMid", vector = new Vector3Int(-2000, 2000, 0) },
                        new ConditionsVector { key = "pillarOffsetRight", vector = new Vector3Int(-2000, 2000, 0) }
                    }
                },
                ledSystems = new Led[] { new Led { key = "useLEDBack", available = true, selected = false, isOn = false, distance = 500, offset = 0 } },
                ledDesign = defaultLedDesign,
                heating = new Heating
                {
                    type = 0,
                    allowedTypes = new int[] { 0, 1 },
                    backCounts = new ConditionsVector[] {
                        new ConditionsVector { key = "tempuraCountBackLeft", vector = new Vector3Int(0, 5, 1) },
                        new ConditionsVector { key = "tempuraCountBackMid", vector = new Vector3Int(0, 5, 1) },
                        new ConditionsVector { key = "tempuraCountBackRight", vector = new Vector3Int(0, 5, 1) }
                    },
                    frontCounts = new ConditionsVector[] {
                        new ConditionsVector { key = "tempuraCountFrontLeft", vector = new Vector3Int(0, 5, 1) },
                        new ConditionsVector { key = "tempuraCountFrontMid", vector = new Vector3Int(0, 5, 1) },
                        new ConditionsVector { key = "tempuraCountFrontRight", vector = new Vector3Int(0, 5, 1) }
                    },
                    backHeight = new ConditionsVector { vector = new Vector3Int(1000, 2500, 2100) }
                },
                roofVents = new RoofVents[]
                {
                    new RoofVents
                    {
                        // Slot 3 has three sections (left, mid and right), so it carries three
                        // 24-flag RoofVents, all offered and unselected. The same three-way split
                        // runs through widths, bldgWalls, roofFrames, bearing centers and offsets,
                        // and both heating count arrays, each with a Mid element between Left and
                        // Right. Roof frames give a worked case: left and mid allow 3 to 6
                        // starting at 3, and right allows 4 to 8 starting at 4, so the starting
                        // total is 3 + 3 + 4 = 10 frames.
                        vents = new BoolValue[]
                        {
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false }
                        }
                    },
                    new RoofVents
                    {
                        vents = new BoolValue[]
                        {
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false }
                        }
                    },
                    new RoofVents
                    {
                        vents = new BoolValue[]
                        {
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false },
                            new BoolValue{available = true, selected = false }
                        }
                    }
				},
                decor = null, // decor
                ledStripe = null // ledStripe
            },
            walls = new ConditionsVector[]
            {
                new ConditionsVector { key = "wallHeightLeft", vector = new Vector3Int(0, wallMaxHeightSide, 0) },
                new ConditionsVector { key = "wallHeightFront", vector = new Vector3Int(0, wallMaxHeightFront, 0) },
                new ConditionsVector { key = "wallHeightRight", vector = new Vector3Int(0, wallMaxHeightSide, 0) }
            },
            ube = singleFrontUBE, // "Single Front",
            shadowing = new Shadowing
            {
                roof = noRoof,
                verticals = new Vertical[]
                {
                    new Vertical
                    {
                        // Even with three sections, slot 3 keeps the three-vertical list of slots
                        // 0 and 2: two unavailable side entries and one offered
                        // "shadowing-vertitex" set to "rope" and "round". Its walls array also
                        // stays at three elements: left and right range from 0 to
                        // wallMaxHeightSide, and front ranges from 0 to wallMaxHeightFront, all
                        // starting at 0. Every fully built slot uses this same walls layout
                        // regardless of its section count.
                        key = "shadowing-vertitexSide",
                        available = false,
                        selected = false,
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitexSide",
                        available = false,
                        selected = false,
                        plus = new BoolValue { available = false, selected = false }
                    },
                    new Vertical
                    {
                        key = "shadowing-vertitex",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "rope" },
                        form = 0,
                        possibleForms = new string[] { "round" },
                        plus = new BoolValue { available = false, selected = false }
                    }
                },
                verticalFabric = defaultVerticalFabric,
                tops = new TopSub[]
                {
                    new TopSub
                    {
                        // There are three tops, one per section, with "shadowing-wgm-center"
                        // between left and right. The centre top is keyed "center", while this
                        // slot's subs, LEDs, widths and other per-section keys use "Mid", so a
                        // lookup by key must use the exact string for each array. All three tops
                        // share the same ranges: extend from 0 to 1000 starting at 0, and inOut
                        // from 0 to 2000 starting at 2000.
                        key = "shadowing-wgm-left",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) }
                    },
                    new TopSub
                    {
                        key = "shadowing-wgm-center",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) }
                    },
                    new TopSub
                    {
                        key = "shadowing-wgm-right",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) }
                    }
                },
                topFabric = defaultTopFabric,
                subs = new TopSub[]
                {
                    new TopSub
                    {
                        // There are three subs, one per section, keyed "useSottezza2Left",
                        // "useSottezza2Mid" and "useSottezza2Right". Their LEDs are keyed
                        // "useLEDBackLeft", "useLEDBackMid" and "useLEDBackRight", all at distance
                        // 550, offset 0, off and unselected. The ranges match the other slots:
                        // extend from 0 to 3000 starting at 0, and inOut from 0 to 2000 starting
                        // at 2000.
                        key = "useSottezza2Left",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) },
                        led = new Led { key = "useLEDBackLeft", available = true, selected = false, isOn = false, distance = 550, offset = 0 }
                    },
                    new TopSub
                    {
                        key = "useSottezza2Mid",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) },
                        led = new Led { key = "useLEDBackMid", available = true, selected = false, isOn = false, distance = 550, offset = 0 }
                    },
                    new TopSub
                    {
                        key = "useSottezza2Right",
                        available = true,
                        selected = false,
                        extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) },
                        inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) },
                        led = new Led { key = "useLEDBackRight", available = true, selected = false, isOn = false, distance = 550, offset = 0 }
                    }
                },
                subFabric = defaultSubFabric
            },
            specials = new BoolValue[] { new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false }, new BoolValue { available = false, selected = false } } //BalconyCutout, SideFlap, LocobigOffTheTop
        };

        // Type N
        Terrazzas[4] = new Terrazza
        {
            cat = 0,
            key = "typeN",
            index = 4,
            group = 0,
            color = defaultColor,
            model = originaleModel
        };

        // Type R
        Terrazzas[5] = new Terrazza
        {
            cat = 0,
            key = "typeR",
            index = 5,
            group = 0,
            color = defaultColor,
            model = originaleModel
        };

        // Type A
        Terrazzas[6] = new Terrazza
        {
            cat = 0,
            key = "typeAPentRoofSlopesWall",
            index = 6,
            group = 0,
            color = defaultColor,
            model = originaleModel
        };

        // Type A Slopes off Eave
        Terrazzas[7] = new Terrazza
        {
            cat = 0,
            key = "typeAPentRoofSlopesEave",
            index = 7,
            group = 0,
            color = defaultColor,
            model = originaleModel
        };

        // Type L
        Terrazzas[8] = new Terrazza
        {
            cat = 0,
            key = "typeL",
            index = 8,
            group = 0,
            color = defaultColor,
            model = originaleModel
        };

        // Type A plus
        ProductModel plusModel = new ProductModel
        {
            index = 1,
            types = new string[] { "Originale", "Plus" },
            roofOverhangs = new ConditionsVector[]
            {
                new ConditionsVector { key = "roofOverhang", vector = new Vector3Int(0, 1000, 500) }
            }
        };

        // Slot 9 comes from calling Clone on slot 0, which is already filled at this point. Moving
        // this line above slot 0's initializer would call Clone on null and throw
        // NullReferenceException. The result is cast back to Terrazza. The three assignments that
        // follow overwrite the fields that must differ from the source; everything else keeps what
        // Clone returned.
        Terrazzas[9] = (Terrazza)Terrazzas[0].Clone();
        // Without this reset, slot 9 would report index 0 like its source, breaking the rule that
        // each entry's index equals its position in Terrazzas.
        Terrazzas[9].index = 9;
        // Group 1 holds slots 9 to 11; every slot from 0 to 8 uses group 0.
        Terrazzas[9].group = 1;
        // Replaces the originaleModel taken from the source with plusModel. Its index 1 selects
        // "Plus" from { "Originale", "Plus" }, and it adds a roofOverhang range from 0 to 1000
        // starting at 500.
        Terrazzas[9].model = plusModel;

        // Slot 10 comes from slot 2, the two-section wall-offset entry, which must be built first.
        // Slot 2's widths run from minWidth to maxOverallWidths[0] - minWidth. For example, with
        // minWidth 2000 and maxOverallWidths[0] 10000, each side would allow 2000 to 8000. One
        // side at its maximum plus the other at its minimum then sums to exactly 10000. The
        // starting widths there are 3000 and 4000.
        Terrazzas[10] = (Terrazza)Terrazzas[2].Clone();
        // Resets index to match slot 10, in place of the 2 inherited from slot 2.
        Terrazzas[10].index = 10;
        // Moves the clone out of group 0, where its source slot 2 stays.
        Terrazzas[10].group = 1;
        // Switches the model to the same plusModel given to slots 9 and 11.
        Terrazzas[10].model = plusModel;

        // Slot 11 comes from slot 3, the three-section balcony-cutout entry. Each of slot 3's
        // three widths runs from minWidth to maxOverallWidths[0] - 4000. For example, with
        // maxOverallWidths[0] at 12000, each section could reach 8000. The starting widths of 3000
        // + 3000 + 4000 add up to 10000 in total.
        Terrazzas[11] = (Terrazza)Terrazzas[3].Clone();
        // Resets index to match slot 11, in place of the 3 inherited from slot 3.
        Terrazzas[11].index = 11;
        // Places slot 11 in group 1 with slots 9 and 10.
        Terrazzas[11].group = 1;
        // Gives slot 11 plusModel, in place of originaleModel; slot 11 is the last of the three
        // clones.
        Terrazzas[11].model = plusModel;

        // Runs only when includeUI is true, and only after all twelve slots and the three clones
        // exist, so Terrazzas is complete whenever CreateTerrazzaUI runs. The label array holds
        // two names, "Terrazza" and "Terrazza_Plus", the same number as the distinct group values
        // used above: 0 for slots 0 to 8 and 1 for slots 9 to 11. TerrazzaGroupIcons and
        // TerrazzaIcons are passed on unchanged.
        if (includeUI) CreateTerrazzaUI(new string[]
        {
            "Terrazza",
            "Terrazza_Plus"
        }, TerrazzaGroupIcons, TerrazzaIcons);
    }
}
