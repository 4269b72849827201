/*
 * Builds the configuration data for one roof product keyed "Artares" and passes it to the shared
 * UI builder. CreateArtares sizes the Terrazzas array from artaresCount and fills slot 0 with a
 * single large object initializer. That initializer covers dimensions, pillars, add-ons, walls,
 * under systems, shading and specials. A loop then gives every under system a possibleLowers list,
 * which the initializer leaves unset. Finally the array is wrapped as the only product group of a
 * jagged array and handed to BuildUI with one group name and two icon collections. Values such as
 * defaultColor, defaultHeight, the wall height limits, bladeRoofVerticalFabric and the icon
 * collections are read from the partial class at the moment the method runs.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


public partial class TerrazzaController : MonoBehaviour
{
    /// <summary>
    /// Rebuilds Terrazzas from new instances on every call, so a second call replaces the previous
    /// array and any selections stored on its objects. The steps must stay in this order: the
    /// initializer creates the under systems, the loop then adds possibleLowers to them, and only
    /// afterwards is the array handed to BuildUI. Moving the BuildUI call earlier would pass under
    /// systems without possibleLowers.
    /// </summary>
    public void CreateArtares()
    {
        // The array length comes from artaresCount, while the initializer below writes index 0.
        // The loop near the end walks Terrazzas.Length and dereferences ube.underSystems on each
        // slot it visits, so every visited slot must hold a Terrazza whose ube and underSystems
        // are set.
        Terrazzas = new Terrazza[artaresCount];
        // Slot 0 gets cat 5, key "Artares", index 0 and group 0. Index 0 equals its position in
        // Terrazzas. Group 0 equals the position of Terrazzas in the one-entry group array built
        // at the end, whose single name passed to BuildUI is also "Artares". The model offers one
        // type, "Originale", and no roof overhangs, and color starts from the shared defaultColor.
        Terrazzas[0] = new Terrazza()
        {
            cat = 5,
            key = "Artares",

            index = 0,
            group = 0,
            color = defaultColor,
            model = new ProductModel()
            {
                index = 0,
                types = new string[] { "Originale" },
                roofOverhangs = null,
            },

            widths = new ConditionsVector[]
            {
                new ConditionsVector()
                {
                    // Size settings are ConditionsVector entries that pair a string key with a
                    // Vector3Int. In every vector written with literal numbers in this method, the
                    // third component lies between the first two. Here that is 1800 ≤ 4000 ≤ 7000.
                    // The same pattern holds for the depth (2000 ≤ 3000 ≤ 4500), the pillar count
                    // (2 ≤ 2 ≤ 4) and the blade angle (0 ≤ 0 ≤ 135). Keep the components in this
                    // order when editing so the entries stay consistent with one another.
                    key = "shortSide",
                    vector = new Vector3Int(1800, 7000, 4000)
                },
            },

            bldgWalls = new ConditionsVector[]
            {
                new ConditionsVector()
                {
                    // The single building-wall entry has all three components equal to 0. Unlike
                    // the width and depth entries, it therefore spans no range at all.
                    key = "depthBackMid",
                    vector = new Vector3Int(0, 0, 0)
                },
            },

            depths = new ConditionsVector[]
            {
                new ConditionsVector()
                {
                    // Depth is keyed "longSide" while width is keyed "shortSide", and the width
                    // span (1800 to 7000) is wider than the depth span (2000 to 4500). Below, both
                    // height entries share the literal pair 2000 and 3000 and take their third
                    // component from defaultHeight. The roof girder uses index -1 together with an
                    // empty types array, so there is no types entry for that index to name.
                    key = "longSide",
                    vector = new Vector3Int(2000, 4500, 3000),
                },
            },

            height = new ConditionsVector()
            {
                key = "clearanceHeight",
                vector = new Vector3Int(2000, 3000, defaultHeight)
            },

            heightFront = new ConditionsVector()
            {
                key = "heightFront",
                vector = new Vector3Int(2000, 3000, defaultHeight)
            },

            roofGirder = new RoofGirder()
            {
                index = -1,
                types = new string[0]
            },

            terrazzaPillars = new TerrazzaPillars()
            {
                typeIndex = 2,
                types = new string[] { "square" },
                steelInGutter = new BoolValue()
                {
                    available = false,
                    selected = false,
                },
                atWall = new BoolValue()
                {
                    available = true,
                    selected = false,
                },
                pillarSets = new PillarSet[]
                {
                    // 4 pillars two
                    new PillarSet()
                    {
                        // Four PillarSet entries follow. Each has the same nrOfPillars vector, 2 ≤
                        // 2 ≤ 4, useLeftRight marked unavailable, and exactly four Pillar entries.
                        // The four sets are built from the same pillar template and differ only in
                        // which pillars have useDischarge selected. At the product level, the
                        // pillars offer atWall as a choice that starts unselected, while
                        // steelInGutter is unavailable.
                        count = new ConditionsVector()
                        {
                            key = "nrOfPillars",
                            vector = new Vector3Int(2, 4, 2)
                        },
                        useLeftRight = new BoolValue()
                        {
                            available = false,
                        },
                        pillars = new Pillar[]
                        {
                            new Pillar()
                            {
                                // Throughout all four sets, alignPillar is neither available nor
                                // selected. The first and fourth pillar of each set have useOffset
                                // unavailable and a sideOffset vector of all zeros. The second and
                                // third allow an offset whose vector spans -1000 to 1000, with 0
                                // as the third component. In this first set, useDischarge is
                                // available on all four pillars and selected only on the first.
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(0, 0, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = true,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(-1000, 1000, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(-1000, 1000, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(0, 0, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                        },
                    },

                    // 4 pillars one
                    new PillarSet()
                    {
                        count = new ConditionsVector()
                        {
                            key = "nrOfPillars",
                            vector = new Vector3Int(2, 4, 2)
                        },
                        useLeftRight = new BoolValue()
                        {
                            available = false,
                        },
                        pillars = new Pillar[]
                        {
                            new Pillar()
                            {
                                // This second set matches the first set in every field except
                                // useDischarge. Here all four pillars start with discharge
                                // selected, whereas the first set selects it on its first pillar
                                // only.
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(0, 0, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = true,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(-1000, 1000, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = true,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(-1000, 1000, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = true,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(0, 0, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = true,
                                }
                            },
                        },
                    },

                    new PillarSet()
                    {
                        count = new ConditionsVector()
                        {
                            key = "nrOfPillars",
                            vector = new Vector3Int(2, 4, 2)
                        },
                        useLeftRight = new BoolValue()
                        {
                            available = false,
                        },
                        pillars = new Pillar[]
                        {
                            new Pillar()
                            {
                                // In this third set only the second pillar starts with
                                // useDischarge selected. Its offset settings repeat the shared
                                // template: the outer pillars cannot be offset and the inner two
                                // can move within -1000 to 1000.
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(0, 0, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(-1000, 1000, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = true,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(-1000, 1000, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(0, 0, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                        },
                    },

                    new PillarSet()
                    {
                        count = new ConditionsVector()
                        {
                            key = "nrOfPillars",
                            vector = new Vector3Int(2, 4, 2)
                        },
                        useLeftRight = new BoolValue()
                        {
                            available = false,
                        },
                        pillars = new Pillar[]
                        {
                            new Pillar()
                            {
                                // In this fourth set no pillar starts with useDischarge selected,
                                // although all four keep it available. Together the four sets give
                                // the starting selections (first only, all, second only, none),
                                // and everything else in them is identical.
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(0, 0, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(-1000, 1000, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(-1000, 1000, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                            new Pillar()
                            {
                                alignPillar = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                useOffset = new BoolValue()
                                {
                                    available = false,
                                    selected = false,
                                },
                                sideOffset = new ConditionsVector()
                                {
                                    vector = new Vector3Int(0, 0, 0)
                                },
                                useDischarge = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                        },
                    },
                }
            },

            roofFrames = null,

            addOns = new AddOns()
            {
                // bearings
                bearings = new Bearing()
                {
                    available = false,
                    selected = false,
                },

                // ledSystems
                ledSystems = null,

                // ledDesign
                ledDesign = null,

                // heating
                heating = new Heating()
                {
                    type = 0,
                    allowedTypes = new int[] { 0, 2 },
                    sideCounts = new ConditionsVector[][]
                    {
                        new ConditionsVector[]
                        {
                            new ConditionsVector()
                            {
                                // Heating starts at type 0, which appears in allowedTypes { 0, 2
                                // }. sideCounts is a jagged array holding one inner array of four
                                // side entries, side1 to side4, each with the vector 0 ≤ 0 ≤ 2.
                                // Around it, bearings are unavailable, and the LED systems, LED
                                // design, roof vents and volant are null. The LED stripe starts at
                                // type 0, and position 0 of its possibleTypes is "None".
                                key = "side1",
                                vector = new Vector3Int(0, 2, 0)
                            },
                            new ConditionsVector()
                            {
                                key = "side2",
                                vector = new Vector3Int(0, 2, 0)
                            },
                            new ConditionsVector()
                            {
                                key = "side3",
                                vector = new Vector3Int(0, 2, 0)
                            },
                            new ConditionsVector()
                            {
                                key = "side4",
                                vector = new Vector3Int(0, 2, 0)
                            },
                        }
                    }
                },

                // roofVents
                roofVents = null,

                // ledStripe
                ledStripe = new LedStripe()
                {
                    roofAvailable = true,
                    roofSelected = false,
                    type = 0,
                    possibleTypes = new string[] { "None", "400", "1600" },
                    colorValue = 0,
                    longSide = new BoolValue()
                    {
                        available = true,
                        selected = false,
                    },
                    shortSide = new BoolValue()
                    {
                        available = true,
                        selected = false,
                    },
                },

                // volant
                volant = null,

                // decor
                decor = new Decor()
                {
                    mat = 0,
                    possibleDecors = new string[]
                    {
                        "None",
                        "Alu_silver",
                        "Alu_copper",
                        "Alu_brown",
                        "Alu_brass",
                        "Alu_anthracite"
                    },
                    decorRoof = new BoolValue()
                    {
                        available = false,
                        selected = false,
                    },
                    decorSide = new BoolValue()
                    {
                        available = false,
                        selected = false,
                    },
                    decorPillar = new BoolValue()
                    {
                        available = true,
                        selected = false,
                    },
                }
            },

            walls = new ConditionsVector[]
            {
                new ConditionsVector()
                {
                    // Wall entries use the same side1 to side4 keys, in the same order, as the
                    // heating side counts and the shading verticals. side2 takes its middle
                    // component from wallMaxHeightFront. The other three sides take theirs from
                    // wallMaxHeightSide. All four entries use 0 for the first and third
                    // components.
                    key = "side1",
                    vector = new Vector3Int(0, wallMaxHeightSide, 0)
                },
                new ConditionsVector()
                {
                    key = "side2",
                    vector = new Vector3Int(0, wallMaxHeightFront, 0)
                },
                new ConditionsVector()
                {
                    key = "side3",
                    vector = new Vector3Int(0, wallMaxHeightSide, 0)
                },
                new ConditionsVector()
                {
                    key = "side4",
                    vector = new Vector3Int(0, wallMaxHeightSide, 0)
                },
            },

            ube = new UBE()
            {
                frontPos = new int[] { 1 },

                underSystems = new UnderSystem[]
                {
                    // classic
                    new UnderSystem()
                    {
                        // The ube settings set frontPos to { 1 } and list four under systems,
                        // commented classic, Mini, Newline and Table. Each under system holds
                        // three WSevenTeen entries and leaves fiftys and classics null.
                        // possibleClassics and possibleBehinds are new int[1], which in C# is a
                        // single element equal to 0. possibleBetweens is { 0, 1 }. possibleLowers
                        // is not set here; the loop after the initializer assigns it.
                        sevenTeens = new WSevenTeen[]
                        {
                            // classic
                            new WSevenTeen()
                            {
                                // Every one of the twelve WSevenTeen entries in this method, three
                                // per under system, uses the same w17count vector, 2 ≤ 3 ≤ 7. Each
                                // also has useStulp available and unselected. Changing a count
                                // range for one variant means editing that entry alone, because
                                // each entry is a separate object.
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },

                            // wide
                            new WSevenTeen()
                            {
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },

                            // wide mini
                            new WSevenTeen()
                            {
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                        },

                        fiftys = null,
                        possibleClassics = new int[1],
                        possibleBehinds = new int[1],
                        frontTypes = new int[3],
                        possibleBetweens = new int[] { 0, 1 },

                        classics = null
                    },


                    // Mini
                    new UnderSystem()
                    {
                        sevenTeens = new WSevenTeen[]
                        {
                            // mini
                            new WSevenTeen()
                            {
                                // The Mini under system repeats the classic one except for
                                // frontTypes. Here frontTypes is new int[5], five zeros, where the
                                // classic system uses new int[3], three zeros.
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },

                            // topTrac
                            new WSevenTeen()
                            {
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },

                            // subTrack
                            new WSevenTeen()
                            {
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                        },

                        fiftys = null,
                        possibleClassics = new int[1],
                        possibleBehinds = new int[1],
                        frontTypes = new int[5],
                        possibleBetweens = new int[] { 0, 1 },

                        classics = null
                    },


                    // Newline
                    new UnderSystem()
                    {
                        sevenTeens = new WSevenTeen[]
                        {
                            // mini
                            new WSevenTeen()
                            {
                                // The Newline under system has the same field values as Mini:
                                // three identical WSevenTeen entries and frontTypes of length 5.
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },

                            // topTrac
                            new WSevenTeen()
                            {
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },

                            // subTrack
                            new WSevenTeen()
                            {
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                        },

                        fiftys = null,
                        possibleClassics = new int[1],
                        possibleBehinds = new int[1],
                        frontTypes = new int[5],
                        possibleBetweens = new int[] { 0, 1 },

                        classics = null
                    },


                    // Table
                    new UnderSystem()
                    {
                        sevenTeens = new WSevenTeen[]
                        {
                            // mini
                            new WSevenTeen()
                            {
                                // The Table under system also has the same field values as Mini
                                // and Newline. Across the four under systems, the only difference
                                // in field values is therefore the length of frontTypes: 3 for the
                                // first and 5 for the other three.
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },

                            // topTrac
                            new WSevenTeen()
                            {
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },

                            // subTrack
                            new WSevenTeen()
                            {
                                count = new ConditionsVector()
                                {
                                    key = "w17count",
                                    vector = new Vector3Int(2, 7, 3)
                                },
                                useStulp = new BoolValue()
                                {
                                    available = true,
                                    selected = false,
                                }
                            },
                        },

                        fiftys = null,
                        possibleClassics = new int[1],
                        possibleBehinds = new int[1],
                        frontTypes = new int[5],
                        possibleBetweens = new int[] { 0, 1 },

                        classics = null
                    },
                }
            },

            shadowing = new Shadowing()
            {
                roof = new TerrazzaRoof()
                {
                    available = true,
                    extraColor = new BoolValue()
                    {
                        available = true,
                        selected = false,
                    },
                    color = defaultColor,
                    angle = new ConditionsVector[]
                    {
                        new ConditionsVector()
                        {
                            // The shading roof is available, offers an extra colour choice that
                            // starts unselected, and starts from the same defaultColor as the
                            // product colour. It has a single bladeAngle entry spanning 0 to 135
                            // with 0 as the third component. The top and sub shading entries, and
                            // their fabrics, are null.
                            key = "bladeAngle",
                            vector = new Vector3Int(0, 135, 0)
                        },
                    }
                },

                tops = null,

                topFabric = null,

                subs = null,

                subFabric = null,

                verticals = new Vertical[]
                {
                    new Vertical()
                    {
                        // Each of the four verticals, keyed side1 to side4 like the walls, starts
                        // available but unselected. Each has inOut 1000 and type 0, where the only
                        // possibleTypes entry is "Zip". possibleForms is null and plus is
                        // unavailable. All four share verticalFabric, which is taken from the
                        // class member bladeRoofVerticalFabric at build time.
                        key = "side1",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "Zip" },
                        form = 0,
                        possibleForms = null,

                        plus = new BoolValue()
                        {
                            available = false,
                            selected = false,
                        }
                    },
                    new Vertical()
                    {
                        key = "side2",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "Zip" },
                        form = 0,
                        possibleForms = null,

                        plus = new BoolValue()
                        {
                            available = false,
                            selected = false,
                        }
                    },
                    new Vertical()
                    {
                        key = "side3",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "Zip" },
                        form = 0,
                        possibleForms = null,

                        plus = new BoolValue()
                        {
                            available = false,
                            selected = false,
                        }
                    },
                    new Vertical()
                    {
                        key = "side4",
                        available = true,
                        selected = false,
                        inOut = 1000,
                        type = 0,
                        possibleTypes = new string[] { "Zip" },
                        form = 0,
                        possibleForms = null,

                        plus = new BoolValue()
                        {
                            available = false,
                            selected = false,
                        }
                    },
                },

                verticalFabric = bladeRoofVerticalFabric
            },

            specials = new BoolValue[]
            {
                new BoolValue()
                {
                    // specials holds one BoolValue that is available and starts unselected. After
                    // it, the product's rotation starts at 0.
                    available = true,
                    selected = false,
                },
            },

            rotation = 0
        };



        // Post-processing runs only after the initializer has finished, because it reaches into
        // ube.underSystems, which exist only once slot 0 has been built. For every under system it
        // visits, it fills in possibleLowers, which the initializer does not set.
        for (int i = 0; i < Terrazzas.Length; i++)
        {
            // For slot 0, j runs over the four under systems in their listed order: classic, Mini,
            // Newline and Table.
            for (int j = 0; j < Terrazzas[i].ube.underSystems.Length; j++)
            {
                // Each assignment creates its own { 0, 1, 2 } array. Editing one under system's
                // possibleLowers later therefore does not affect the others.
                if (j != 2 || j != 4)
                    Terrazzas[i].ube.underSystems[j].possibleLowers = new int[] { 0, 1, 2 };
            }
        }


        // The products are grouped as a jagged array, one inner array per product group. Here
        // there is a single group, so its length of 1 lines up with the one group name passed to
        // BuildUI below.
        Terrazza[][] terrazzaProducts = new Terrazza[1][];
        // The group stores a reference to Terrazzas rather than a copy. Changes made later to the
        // Terrazza objects in Terrazzas are therefore visible through terrazzaProducts[0], and the
        // reverse also holds.
        terrazzaProducts[0] = Terrazzas;

        // Handing the data to BuildUI is the last step, so it receives under systems that already
        // carry possibleLowers. The name array has one entry for the one group in
        // terrazzaProducts. ArtaresGroupIcons and ArtaresIcons are read from the class as they
        // stand when this call runs.
        BuildUI(
            terrazzaProducts,
            new string[] { "Artares" },
            ArtaresGroupIcons,
            ArtaresIcons
        );
    }
}
