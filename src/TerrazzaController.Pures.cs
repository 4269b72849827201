/*
 * Builds the "TerrazzaPure" product catalogue as one hard-coded configuration, patches the lower
 * options of its under-build systems, and passes the result to BuildUI as a single product group.
 * CreatePures fills the Terrazzas field first, and the grouping reuses that same array, so BuildUI
 * receives the patched entries. Ranges, defaults and shared parts come from class members such as
 * minWidth, defaultHeight, singleFrontUBE and defaultPillarSet.
 */
using UnityEngine;

public partial class TerrazzaController : MonoBehaviour
{
    /// <summary>
    /// Assigns a new array to Terrazzas on each call, so anything it held before is replaced rather
    /// than merged.
    /// </summary>
    public void CreatePures()
    {
        // Because the array has both an explicit size and an initializer, C# requires pureCount to
        // be a compile-time constant equal to the number of listed entries, which is one here.
        // Adding a product means adding an initializer entry and raising pureCount together.
        Terrazzas = new Terrazza[pureCount]
        {
            new Terrazza
            {
                // index 0 and group 0 match this entry's slot in Terrazzas and in the single group
                // built below. The numeric ConditionsVector triples keep the third component
                // between the first two: depthP is 2000, 4000, 3000, heightFront is 1900, 3000,
                // 2405, nrOfRoofframes is 4, 8, 4 and pillarOffset is -2000, 2000, 0. The wall
                // heights run from 0 up to their maximum and start at 0. Heating type 0 is among
                // allowedTypes {0, 2}.
                cat = 2, key = "TerrazzaPure", index = 0, group = 0, color = defaultColor,
                model = new ProductModel { index = 0, types = new string[] { "Originale" }, roofOverhangs = null },
                widths = new ConditionsVector[] { new ConditionsVector { key = "width", vector = new Vector3Int(minWidth, 14000, 4000) } },
                bldgWalls = new ConditionsVector[] { new ConditionsVector { key = "depthBackMid", vector = new Vector3Int(0, 0, 0) } },
                depths = new ConditionsVector[] { new ConditionsVector { key = "depthP", vector = new Vector3Int(2000, 4000, 3000) } },
                height = new ConditionsVector { key = "height", vector = new Vector3Int(2000, 3000, defaultHeight) },
                heightFront = new ConditionsVector { key = "heightFront", vector = new Vector3Int(1900, 3000, 2405) },

                roofGirder = new RoofGirder { index = -1, types = new string[0] },
                terrazzaPillars = new TerrazzaPillars { typeIndex = 0, types = new string[] { "square" }, steelInGutter = new BoolValue { available = true, selected = false }, atWall = new BoolValue { available = false, selected = false }, pillarSets = new PillarSet[] { defaultPillarSet } },
                roofFrames = new ConditionsVector[] { new ConditionsVector { key = "nrOfRoofframes", vector = new Vector3Int(4, 8, 4) } },
                addOns = new AddOns()
                {
                    bearings = new Bearing
                    {
                        available = true, selected = false, centers = new bool[1],
                        centerOffsets = new ConditionsVector[] { new ConditionsVector { key = "pillarOffset", vector = new Vector3Int(-2000, 2000, 0) } }
                    },
                    ledSystems = null,
                    ledDesign = null,
                    heating = new Heating
                    {
                        type = 0, allowedTypes = new int[] { 0, 2 },
                        backCounts = new ConditionsVector[] { new ConditionsVector { key = "tempuraCountBack", vector = new Vector3Int(0, 5, 1) } },
                        frontCounts = new ConditionsVector[] { new ConditionsVector { key = "tempuraCountFront", vector = new Vector3Int(0, 5, 1) } },
                        backHeight = new ConditionsVector { vector = new Vector3Int(1000, 2500, 2100) }
                    },
                    roofVents = null,
                    ledStripe = new LedStripe
                    {
                        roofAvailable = true, roofSelected = false, type = 0, possibleTypes = new string[] { "None", "400", "1600" }, colorValue = 0
                    },
                    volant = null,
                    decor = new Decor { mat = 0, possibleDecors = new string[] { "None", "Alu_silver", "Alu_copper", "Alu_brown", "Alu_brass", "Alu_anthracite" }, decorRoof = new BoolValue { available = true, selected = false }, decorSide = new BoolValue { available = true, selected = false }, decorPillar = new BoolValue { available = true, selected = false } }
                },
                walls = new ConditionsVector[]
                {
                    new ConditionsVector { key = "wallHeightLeft", vector = new Vector3Int(0, wallMaxHeightSide, 0) },
                    new ConditionsVector { key = "wallHeightFront", vector = new Vector3Int(0, wallMaxHeightFront, 0) },
                    new ConditionsVector { key = "wallHeightRight", vector = new Vector3Int(0, wallMaxHeightSide, 0) }
                },
                 ube = singleFrontUBE,

                shadowing = new Shadowing
                {
                    roof = noRoof,
                    tops = new TopSub[] { new TopSub { key = "shadowing-wgm", available = true, selected = false, extend = new ConditionsVector { vector = new Vector3Int(0, 1000, 0) }, inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) } } },
                    topFabric = defaultTopFabric,
                    subs = new TopSub[] { new TopSub { key = "Sottezza II", available = true, selected = false, extend = new ConditionsVector { vector = new Vector3Int(0, 3000, 0) }, inOut = new ConditionsVector { vector = new Vector3Int(0, 2000, 2000) }, led = new Led { key = "useLEDBack", available = true, selected = false, isOn = false, distance = 550, offset = 0 } } },
                    subFabric = defaultSubFabric,
                    verticals = new Vertical[]
                    {
                        new Vertical { key = "shadowing-vertitexSide", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[] { "Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue { available = true, selected = false } },
                        new Vertical { key = "shadowing-vertitexSide", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[] { "Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue { available = true, selected = false } },
                        new Vertical { key = "shadowing-vertitex", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[] { "Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue { available = true, selected = false } }
                    },
                    verticalFabric = defaultVerticalFabric
                },
                specials = new BoolValue[] { new BoolValue { available = true, selected = false }, new BoolValue { available = true, selected = false }, new BoolValue { available = true, selected = false } }
            }
        };

        // Runs after the initializer, so every product already has its ube assigned. The loop
        // needs ube and ube.underSystems to be non-null, or the inner loop throws a
        // NullReferenceException.
        for (int i = 0; i < Terrazzas.Length; ++i)
        {
            for (int u = 0; u < Terrazzas[i].ube.underSystems.Length; ++u)
            {
                // Entries 2 and 4 are skipped and keep whatever possibleLowers they already held,
                // while every other entry is given options 0, 1 and 2. With six under systems, for
                // example, indices 0, 1, 3 and 5 are overwritten.
                if (u != 2 && u != 4)
                    Terrazzas[i].ube.underSystems[u].possibleLowers = new int[] { 0, 1, 2 };
            }
        }

        // This jagged array holds one row per group. There is only one group, and it contains all
        // the pure products.
        Terrazza[][] groupProducts = new Terrazza[1][];
        groupProducts[0] = Terrazzas;
        // The name array runs parallel to groupProducts and carries one label for its one group.
        BuildUI(groupProducts, new string[] { "TerrazzaPure" }, PureGroupIcons, PureIcons);
    }
}
