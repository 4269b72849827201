/*
 * Sets up the Sempra variants on top of the base terrazzas. Entries at indices 0–3 and from 9 up
 * are marked with cat 1. Each gets width conditions that depend on its number of sections, a
 * single square pillar type, shadowing verticals, and heating types limited to 0 and 2. Entries
 * whose index field is 1 get four verticals (two keyed shadowing-vertitexSide and two
 * shadowing-vertitex); all others get three. The UI is built only after every entry is configured.
 */
using UnityEngine;

public partial class TerrazzaController : MonoBehaviour
{
    /// <summary>
    /// Needs terrazzaCount, minWidth and maxOverallWidths set beforehand, and Terrazzas holding at
    /// least terrazzaCount entries once CreateTerrazzas(false) returns, because entries are indexed
    /// directly.
    /// </summary>
    public void CreateSempras()
    {
        // Runs first because the loop below only edits entries that already exist in Terrazzas; it
        // does not create them.
        CreateTerrazzas(false);
        for (int i = 0; i < terrazzaCount; i++)
        {
            // Indices 4 to 8 keep whatever CreateTerrazzas produced. For example, with
            // terrazzaCount 12, entries 0, 1, 2, 3, 9, 10 and 11 are edited.
            if (i < 4 || i > 8)
            {
                Terrazzas[i].cat = 1;
                // Indices 9 to 11 reuse the layouts of 0, 2 and 3. Index 1 has its own case with
                // the same values as 2. An index above 11 matches no case, so its widths are left
                // untouched.
                switch (i)
                {
                    // A single section gets a fixed upper value of 7000, independent of
                    // maxOverallWidths, and 4000 as the third component.
                    case 0:
                    case 9:
                        Terrazzas[i].widths = new ConditionsVector[1] {
                            new ConditionsVector{ key = "width",  vector = new Vector3Int(minWidth, 7000, 4000)}
                            };
                        break;
                    // Each of the two sections is capped at maxOverallWidths[1] minus minWidth, so
                    // one section at its cap plus the other at minWidth adds up to the overall
                    // maximum. With 12000 and 2500, each side may reach 9500. The third component
                    // is 3000 on the left and 4000 on the right.
                    case 1:
                        Terrazzas[i].widths = new ConditionsVector[2] {
                            new ConditionsVector{ key = "widthLeft",  vector = new Vector3Int(minWidth, maxOverallWidths[1] - minWidth, 3000)},
                            new ConditionsVector{ key = "widthRight",  vector = new Vector3Int(minWidth, maxOverallWidths[1] - minWidth, 4000)}
                            };
                        break;
                    case 2:
                    case 10:
                        Terrazzas[i].widths = new ConditionsVector[2] {
                            new ConditionsVector{ key = "widthLeft",  vector = new Vector3Int(minWidth, maxOverallWidths[1] - minWidth, 3000)},
                            new ConditionsVector{ key = "widthRight",  vector = new Vector3Int(minWidth, maxOverallWidths[1] - minWidth, 4000)}
                            };
                        break;
                    // In the same example, 12000 minus 4000 gives each of the three sections an
                    // upper value of 8000. Left and middle take minWidth as the third component;
                    // right takes 3000.
                    case 3:
                    case 11:
                        // With three sections the upper value subtracts 4000 instead
                        // of minWidth.
                        Terrazzas[i].widths = new ConditionsVector[3] {
                            new ConditionsVector{ key = "widthLeft",  vector = new Vector3Int(minWidth, maxOverallWidths[1] - 4000, minWidth)},
                            new ConditionsVector{ key = "widthMid",  vector = new Vector3Int(minWidth, maxOverallWidths[1] - 4000, minWidth)},
                            new ConditionsVector{ key = "widthRight",  vector = new Vector3Int(minWidth, maxOverallWidths[1] - 4000, 3000)}
                            };
                        break;
                }
                //Pillars
                Terrazzas[i].terrazzaPillars.typeIndex = 0;
                // typeIndex 0 selects this only entry, so the index and the list must stay in step
                // if types are added.
                Terrazzas[i].terrazzaPillars.types = new string[] { "square" };

                //Shadowing
                if (Terrazzas[i].index == 1)
                    Terrazzas[i].shadowing.verticals = new Vertical[]{
                        new Vertical{ key = "shadowing-vertitexSide", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[]{"Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue{ available = false, selected = false} },
                        new Vertical{ key = "shadowing-vertitexSide", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[]{"Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue{ available = false, selected = false} },
                        new Vertical{ key = "shadowing-vertitex", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[]{"Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue{ available = false, selected = false} },
                        new Vertical{ key = "shadowing-vertitex", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[]{"Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue{ available = false, selected = false} }
                    };
                else
                    Terrazzas[i].shadowing.verticals = new Vertical[]{
                        new Vertical{ key = "shadowing-vertitexSide", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[]{"Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue{ available = false, selected = false} },
                        new Vertical{ key = "shadowing-vertitexSide", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[]{"Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue{ available = false, selected = false} },
                        new Vertical{ key = "shadowing-vertitex", available = true, selected = false, inOut = 1000, type = 0, possibleTypes = new string[]{"Zip", "rail", "rope" }, form = 0, possibleForms = new string[] { "square", "round" }, plus = new BoolValue{ available = false, selected = false} }
                    };

                //Heating
                Terrazzas[i].addOns.heating.allowedTypes = new int[] { 0, 2 };
            }
        }
        // Called once after the loop, so the UI sees the finished widths, pillars, shadowing and
        // heating settings.
        CreateTerrazzaUI(new string[]{ "Sempra",  "Sempra_Plus" }, SempraGroupIcons, SempraIcons);
    }
}
