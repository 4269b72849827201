/*
 * Rebuilds an inspector panel from a terrazza's ube settings. Set chooses which header and content
 * sections show: left, front zero, middle one, front one and right for every category but Blade,
 * and the side sections for Blade. It activates and configures only the InspectorItem rows that
 * apply. Most rows call UbeControllerScript by method name with an index pair {under system,
 * item}, and their labels come from UbeControllerScript's localized tables through Options. The
 * visibility flags go to InspectorSwitcherScript, and language entries are refreshed last. Reading
 * a clamped mark from ProjectController removes it, so each mark shows on one Set call only.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UbeInspector : MonoBehaviour
{
    /// <summary>
    /// At the end of Set, InspectorSwitcherScript receives the section flags. UbeControllerScript
    /// is the target of most row calls and holds the classic, lower, front and position label
    /// tables indexed by language.
    /// </summary>
    public InspectorSwitcher InspectorSwitcherScript;
    public UbeController UbeControllerScript;

    /// <summary>
    /// Headers and Contents are parallel and indexed by section: 0 left, 1 front zero, 2 middle
    /// one, 3 front one, 4 right, 5 onward the sides. Contents needs at least as many entries as
    /// Headers, because the side loop indexes both with the same j.
    /// </summary>
    [Space(20)]
    public GameObject[] Headers;
    public GameObject[] Contents;
    /// <summary>
    /// When the terrazza has no ube, this is the only object Set changes.
    /// </summary>
    public GameObject TopMenuEntry;
    /// <summary>
    /// This sprite goes on the wfifty settings buttons of the left, right and both front sections.
    /// </summary>
    public Sprite WFiftySettingsSprite;

    /// <summary>
    /// Set picks each row's role by its array position, so reordering these arrays changes what
    /// each row shows. Left and right use positions 0 to 7. Both fronts use 0 for the position
    /// type, then four rows per field at positions 1 to 32. Set configures only position 0 of
    /// MiddleOneItems.
    /// </summary>
    [Header("3 Sides")]
    public InspectorItem[] LeftItems;
    public InspectorItem[] FrontZeroItems;
    public InspectorItem[] MiddleOneItems;
    public InspectorItem[] FrontOneItems;
    public InspectorItem[] RightItems;

    /// <summary>
    /// SideItems[i] serves side i and reads underSystems[i] and pillarOffsets[i]. Each side's
    /// sideItems holds three rows per field for up to three fields (positions 0 to 8).
    /// </summary>
    [Header("4 Sides")]
    public InspectorItems[] SideItems;

    /// <summary>
    /// Under systems are read as 0 left, 1 right, 2 front zero, 3 middle one, 4 front one; a side i
    /// reads under system i. The left, front, right and side rows are first all deactivated and
    /// then switched on by their conditions, so rows from an earlier call do not stay visible.
    /// </summary>
    public void Set(Terrazza terrazza)
    {
        // There is one flag per header. Every flag not set to true by a section stays false and
        // hides that section in the switcher.
        bool[] visibilities = new bool[Headers.Length];

        // The early return skips the headers, contents, switcher and language refresh, so those
        // keep whatever state an earlier call left.
        if (terrazza.ube == null)
        {
            TopMenuEntry.SetActive(false);
            return;
        }

        TopMenuEntry.SetActive(true);

        //left

        int fieldCount = 1;
        
        // Blade hides sections 0 to 4 and shows only the side sections; every other category does
        // the reverse.
        if (terrazza.cat == (int)Category.Blade)
        {
            Headers[0].gameObject.SetActive(false);
            Contents[0].gameObject.SetActive(false);
            visibilities[0] = false;
        }
        else
        {
            Headers[0].gameObject.SetActive(true);
            Contents[0].gameObject.SetActive(true);
            visibilities[0] = true;

            //all inactive
            for (int i = 0; i < LeftItems.Length; i++)
            {
                LeftItems[i].gameObject.SetActive(false);
            }

            // Each case switches its row on only when its condition holds, so the visible left
            // rows follow the classicType and lowerType of under system 0. Every left row reads
            // item 0 of that under system.
            for (int i = 0; i < LeftItems.Length; i++)
            {
                switch (i)
                {
                    case 0: //Classic Type
                        {
                            // This row shows only when more than one classic type is possible and
                            // the category is not 2. ActualOption turns the stored type id into
                            // its position in the list: possibleClassics {0, 2, 3} with
                            // classicType 2 selects option 1.
                            if (terrazza.ube.underSystems[0].possibleClassics.Length > 1 && terrazza.cat != 2)
                            {
                                string[] options = Options(terrazza.ube.underSystems[0].possibleClassics, UbeControllerScript.classicTypes);
                                int optionInd = ActualOption(terrazza.ube.underSystems[0].possibleClassics, terrazza.ube.underSystems[0].classicType);

                                LeftItems[i].gameObject.SetActive(true);
                                // The index pair {0, 0} is the same under system and item this
                                // case reads its values from.
                                LeftItems[i].SetDropdown(
                                    UbeControllerScript,
                                    "ClassicType",
                                    new object[] { 0, 0 },
                                    options,
                                    optionInd,
                                    "left",
                                    null
                                );
                            }
                            break;
                        }
                    case 1: //Classic Count
                        {
                            // Any classic type above 0 has a count. The field shows the z
                            // component of count.vector as text.
                            if (terrazza.ube.underSystems[0].classicType > 0)
                            {
                                LeftItems[i].gameObject.SetActive(true);
                                // IsClamped removes index 0 from ubeClassicCountClamped, so that
                                // mark shows once. The right side uses index 1 of the same list.
                                LeftItems[i].ConfigureInputField(
                                    UbeControllerScript,
                                    "ClassicCount",
                                    new object[] { 0, 0 },
                                    false,
                                    IsClamped(ProjectController.Instance.ubeClassicCountClamped, 0),
                                    terrazza.ube.underSystems[0].classics[0].count.key,
                                    null,
                                    terrazza.ube.underSystems[0].classics[0].count.vector.z.ToString()
                                );
                            }
                            break;
                        }
                    case 2: //Lower System Type
                        {
                            // In category 2 this row shows whatever the classicType, while case 0
                            // stays hidden there. Otherwise it needs a classicType above 1.
                            if (terrazza.ube.underSystems[0].classicType > 1 || terrazza.cat == 2)
                            {
                                string[] options = Options(terrazza.ube.underSystems[0].possibleLowers, UbeControllerScript.lowerTypes);

                                LeftItems[i].gameObject.SetActive(true);
                                // The selected index is lowerType as stored, not converted through
                                // ActualOption as the classic type row is.
                                LeftItems[i].SetDropdown(
                                    UbeControllerScript,
                                    "LowerType",
                                    new object[] { 0, 0 },
                                    options,
                                    terrazza.ube.underSystems[0].lowerType,
                                    "leftU",
                                    null
                                );
                            }

                            break;
                        }
                    case 3: //Seventeen Itemcount
                        {
                            // lowerType 1 shows the seventeen rows (cases 3 and 4) and lowerType 2
                            // the wfifty rows (cases 5 and 6); any other value shows neither. The
                            // clamped mark comes from ubeCountClamped[0], the list for under
                            // system 0, at item 0.
                            if (terrazza.ube.underSystems[0].lowerType == 1)
                            {
                                LeftItems[i].gameObject.SetActive(true);
                                LeftItems[i].ConfigureInputField(
                                    UbeControllerScript,
                                    "WSevenTeenCount",
                                    new object[] { 0, 0 },
                                    false,
                                    IsClamped(ProjectController.Instance.ubeCountClamped[0], 0),
                                    terrazza.ube.underSystems[0].sevenTeens[0].count.key,
                                    null,
                                    terrazza.ube.underSystems[0].sevenTeens[0].count.vector.z.ToString()
                                );
                            }
                            break;
                        }
                    case 4: //Seventeen use stulp
                        {
                            if (terrazza.ube.underSystems[0].lowerType == 1)
                            {
                                LeftItems[i].gameObject.SetActive(true);
                                // The toggle starts from the stored useStulp.selected of the first
                                // seventeen item.
                                LeftItems[i].SetToggle(
                                    UbeControllerScript,
                                    "UseStulp",
                                    new object[] { 0, 0 },
                                    terrazza.ube.underSystems[0].sevenTeens[0].useStulp.selected,
                                    "useStulp",
                                    null,
                                    false
                                    );
                            }
                            break;
                        }
                    case 5: //wfifty itemcount
                        {

                            if (terrazza.ube.underSystems[0].lowerType == 2)
                            {
                                LeftItems[i].gameObject.SetActive(true);
                                LeftItems[i].ConfigureInputField(
                                    UbeControllerScript,
                                    "WFiftyCount",
                                    new object[] { 0, 0 },
                                    false,
                                    IsClamped(ProjectController.Instance.ubeCountClamped[0], 0),
                                    terrazza.ube.underSystems[0].fiftys[0].count.key,
                                    null,
                                    terrazza.ube.underSystems[0].fiftys[0].count.vector.z.ToString()
                                );
                            }
                            break;
                        }
                    case 6: //wfifty settings
                        {

                            if (terrazza.ube.underSystems[0].lowerType == 2)
                            {
                                LeftItems[i].gameObject.SetActive(true);

                                // This button takes under system 0 and item 0 as two plain ints
                                // rather than an index array.
                                LeftItems[i].SetSystemPartButton(
                                    0, 
                                    0,
                                    WFiftySettingsSprite,
                                    "w50",
                                    "open",
                                    null
                                );
                            }

                            break;
                        }
                    case 7: //pure riegel        
                        // Pure riegel needs category 2 and an available special 0. This toggle
                        // targets TerrazzaController.Instance instead of the ube controller and
                        // passes the special's index as a bare int.
                        if (terrazza.cat == 2 && terrazza.specials[0].available)
                        {
                            LeftItems[i].gameObject.SetActive(true);
                            LeftItems[i].SetToggle(
                                TerrazzaController.Instance,
                                "SelectSpecial",
                                0,
                                terrazza.specials[0].selected,
                                "pureRiegel",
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

        //frontzero

        if (terrazza.cat == (int)Category.Blade)
        {
            Headers[1].gameObject.SetActive(false);
            Contents[1].gameObject.SetActive(false);
            visibilities[1] = false;
        }
        else
        {
            // Front zero is under system 2. Row 0 is the position type; field n (0 to 7) then uses
            // row 4n+1 for its type, 4n+2 for its count, 4n+3 for its stulp and 4n+4 for its
            // wfifty settings.
            Headers[1].gameObject.SetActive(true);
            Contents[1].gameObject.SetActive(true);
            visibilities[1] = true;

            //clear

            for (int i = 0; i < FrontZeroItems.Length; i++)
            {
                FrontZeroItems[i].gameObject.SetActive(false);
            }

            // fieldCount is the number of fields shown on this front; a behind position has a single
            // field.
            fieldCount = 1;

            // N pillar offsets give N-1 fields: 5 offsets give 4. Min caps the count at 8, the
            // number of four-row blocks the switch handles. With one offset the count is 0, and
            // with none it is -1; in both cases every field row stays hidden, because the type
            // test i <= -7 or i <= -3 never holds.
            if (terrazza.ube.frontPos[0] == 1)
            {
                fieldCount = TerrazzaController.Instance.actualTerrazzas.pillarOffsets[0].Length - 1;
                fieldCount = Mathf.Min(fieldCount, 8);
            }

            for (int i = 0; i < FrontZeroItems.Length; i++)
            {
                switch (i)
                {
                    case 0: //type
                        // Row 0 always shows for non-Blade categories. It uses the overload that
                        // takes LowerPositionFrontZeros and the position labels for the active
                        // language, with frontPos[0] selected.
                        FrontZeroItems[i].gameObject.SetActive(true);
                        FrontZeroItems[i].SetDropdown(
                            UbeControllerScript.LowerPositionFrontZeros,
                            UbeControllerScript.lowerPositions[LanguageController.Instance.actualLng],
                            terrazza.ube.frontPos[0],
                            "frontUBEType",
                            null
                        );
                        break;
                    case 1:
                    case 5:
                    case 9:
                    case 13:
                    case 17:
                    case 21:
                    case 25:
                    case 29: //field type
                        {
                            // Field n's type row is 4n+1, so this admits fields 0 to fieldCount-1.
                            // Example: fieldCount 2 shows rows 1 and 5.
                            if (i <= fieldCount * 4 - 3)
                            {
                                FrontZeroItems[i].gameObject.SetActive(true);
                                // Row 9 gives (9+3)/4-1 = 2, the third field, labelled "# 3".
                                int pillarIndex = (i + 3) / 4 - 1;

                                string[] options = null;
                                // A behind front (frontPos 0) offers possibleBehinds, and any
                                // other position offers possibleBetweens. The selected index is
                                // the stored frontTypes entry as it is.
                                if (terrazza.ube.frontPos[0] == 0)
                                {
                                    options = Options(terrazza.ube.underSystems[2].possibleBehinds, UbeControllerScript.frontTypes);
                                }
                                else
                                {
                                    options = Options(terrazza.ube.underSystems[2].possibleBetweens, UbeControllerScript.frontTypes);
                                }


                                FrontZeroItems[i].SetDropdown(
                                    UbeControllerScript,
                                    "FrontType",
                                    new object[] { 2, pillarIndex },
                                    options,
                                    terrazza.ube.underSystems[2].frontTypes[pillarIndex],
                                    "field",
                                    "# " + (pillarIndex + 1)
                                );
                            }
                            break;
                        }
                    case 2:
                    case 6:
                    case 10:
                    case 14:
                    case 18:
                    case 22:
                    case 26:
                    case 30: //count
                        {
                            // Row 6 gives (6+2)/4-1 = 1. The count row shows only for front type 1
                            // (seventeen) or 2 (wfifty); any other type leaves it hidden.
                            if (i <= fieldCount * 4 - 2)
                            {
                                int pillarIndex = (i + 2) / 4 - 1;

                                int frontType = terrazza.ube.underSystems[2].frontTypes[pillarIndex];

                                if (frontType == 1) //seventeen
                                {
                                    FrontZeroItems[i].gameObject.SetActive(true);
                                    // The mark is read from ubeCountClamped[2] at this field's
                                    // index, so each field's mark is removed separately.
                                    FrontZeroItems[i].ConfigureInputField(
                                        UbeControllerScript,
                                        "WSevenTeenCount",
                                        new object[] { 2, pillarIndex },
                                        false,
                                        IsClamped(ProjectController.Instance.ubeCountClamped[2], pillarIndex),
                                        terrazza.ube.underSystems[2].sevenTeens[pillarIndex].count.key,
                                        null,
                                        terrazza.ube.underSystems[2].sevenTeens[pillarIndex].count.vector.z.ToString()
                                    );
                                }
                                else if (frontType == 2) //wfifty
                                {
                                    FrontZeroItems[i].gameObject.SetActive(true);
                                    FrontZeroItems[i].ConfigureInputField(
                                        UbeControllerScript,
                                        "WFiftyCount",
                                        new object[] { 2, pillarIndex },
                                        false,
                                        IsClamped(ProjectController.Instance.ubeCountClamped[2], pillarIndex),
                                        terrazza.ube.underSystems[2].fiftys[pillarIndex].count.key,
                                        null,
                                        terrazza.ube.underSystems[2].fiftys[pillarIndex].count.vector.z.ToString()
                                    );
                                }
                            }
                            break;
                        }
                    case 3:
                    case 7:
                    case 11:
                    case 15:
                    case 19:
                    case 23:
                    case 27:
                    case 31: //use stulp
                        {
                            if (i <= fieldCount * 4 - 1)
                            {
                                // Row 11 gives (11+1)/4-1 = 2. Only seventeen fields get a stulp
                                // toggle.
                                int pillarIndex = (i + 1) / 4 - 1;

                                int frontType = terrazza.ube.underSystems[2].frontTypes[pillarIndex];

                                if (frontType == 1) //seventeen
                                {
                                    FrontZeroItems[i].gameObject.SetActive(true);
                                    FrontZeroItems[i].SetToggle(
                                        UbeControllerScript,
                                        "UseStulp",
                                        new object[] { 2, pillarIndex },
                                        terrazza.ube.underSystems[2].sevenTeens[pillarIndex].useStulp.selected,
                                        "useStulp",
                                        null,
                                        false
                                        );
                                }
                            }
                            break;
                        }
                    case 4:
                    case 8:
                    case 12:
                    case 16:
                    case 20:
                    case 24:
                    case 28:
                    case 32: //wfifty settings
                        {
                            if (i <= fieldCount * 4)
                            {
                                // Row 8 gives 8/4-1 = 1. Only wfifty fields get the settings
                                // button, addressed by under system 2 and the field index.
                                int pillarIndex = i / 4 - 1;

                                int frontType = terrazza.ube.underSystems[2].frontTypes[pillarIndex];

                                if (frontType == 2) //wfifty
                                {
                                    FrontZeroItems[i].gameObject.SetActive(true);
                                    FrontZeroItems[i].SetSystemPartButton(
                                        2,
                                        pillarIndex,
                                        WFiftySettingsSprite,
                                        "w50",
                                        "open",
                                        null
                                    );
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
            }

        }

        //middleone

        if (terrazza.cat == (int)Category.Blade)
        {
            Headers[2].gameObject.SetActive(false);
            Contents[2].gameObject.SetActive(false);
            visibilities[2] = false;
        }
        else
        {
            // Middle one needs more than three under systems and reads under system 3. Only
            // MiddleOneItems[0] is configured, and its active state is not set here. Its selected
            // index is the stored classicType.
            if (terrazza.ube.underSystems.Length > 3)
            {
                Headers[2].SetActive(true);
                Contents[2].SetActive(true);
                visibilities[2] = true;

                MiddleOneItems[0].SetDropdown(
                    UbeControllerScript,
                    "ClassicType",
                    new object[] {3,0},
                    Options(terrazza.ube.underSystems[3].possibleClassics, UbeControllerScript.classicTypes),
                    terrazza.ube.underSystems[3].classicType,
                    "mid",
                    null
                );
            }
            else
            {
                Headers[2].SetActive(false);
                Contents[2].SetActive(false);
                visibilities[2] = false;
            }
        }

        //frontone

        if (terrazza.cat == (int)Category.Blade)
        {
            Headers[3].SetActive(false);
            Contents[3].SetActive(false);
            visibilities[3] = false;
        }
        else
        {
            // Front one needs more than four under systems and reads under system 4. It uses the
            // same row layout as front zero but follows frontPos[1] and pillarOffsets[1].
            if (terrazza.ube.underSystems.Length > 4)
            {
                Headers[3].SetActive(true);
                Contents[3].SetActive(true);
                visibilities[3] = true;

                //clear

                for (int i = 0; i < FrontOneItems.Length; i++)
                {
                    FrontOneItems[i].gameObject.SetActive(false);
                }

                // fieldCount is reset because front zero may have left a larger value.
                fieldCount = 1;
                if (terrazza.ube.frontPos[1] == 1)
                {
                    // As on front zero, 4 offsets give 3 fields, and more than 9 offsets are held
                    // to 8 fields.
                    fieldCount = TerrazzaController.Instance.actualTerrazzas.pillarOffsets[1].Length - 1;
                    fieldCount = Mathf.Min(fieldCount, 8);
                }

                for (int i = 0; i < FrontOneItems.Length; i++)
                {
                    switch (i)
                    {
                        case 0: //type
                            FrontOneItems[i].gameObject.SetActive(true);
                            // The position type reads frontPos[1] and the LowerPositionFrontOnes
                            // list.
                            FrontOneItems[i].SetDropdown(
                                UbeControllerScript.LowerPositionFrontOnes,
                                UbeControllerScript.lowerPositions[LanguageController.Instance.actualLng],
                                terrazza.ube.frontPos[1],
                                "frontUBEType",
                                null
                            );
                            break;
                        case 1:
                        case 5:
                        case 9:
                        case 13:
                        case 17:
                        case 21:
                        case 25:
                        case 29: //field type
                            {

                                if (i <= fieldCount * 4 - 3)
                                {
                                    FrontOneItems[i].gameObject.SetActive(true);
                                    // Rows 1, 5, 9, ... map to fields 0, 1, 2, ...; row 29 gives
                                    // field 7.
                                    int pillarIndex = (i + 3) / 4 - 1;

                                    string[] options = null;

                                    if (terrazza.ube.frontPos[1] == 0)
                                    {
                                        options = Options(terrazza.ube.underSystems[4].possibleBehinds, UbeControllerScript.frontTypes);
                                    }
                                    else
                                    {
                                        options = Options(terrazza.ube.underSystems[4].possibleBetweens, UbeControllerScript.frontTypes);
                                    }

                                    FrontOneItems[i].SetDropdown(
                                        UbeControllerScript,
                                        "FrontType",
                                        new object[] { 4, pillarIndex },
                                        options,
                                        terrazza.ube.underSystems[4].frontTypes[pillarIndex],
                                        "field",
                                       "# " + (pillarIndex + 1)
                                    );
                                }
                                break;
                            }
                        case 2:
                        case 6:
                        case 10:
                        case 14:
                        case 18:
                        case 22:
                        case 26:
                        case 30: //count
                            {
                                if (i <= fieldCount * 4 - 2)
                                {
                                    int pillarIndex = (i + 2) / 4 - 1;

                                    // This field's type chooses between the seventeen and wfifty
                                    // count rows. The mark is removed from ubeCountClamped[4] at
                                    // the field index.
                                    int frontType = terrazza.ube.underSystems[4].frontTypes[pillarIndex];

                                    if (frontType == 1) //seventeen
                                    {
                                        FrontOneItems[i].gameObject.SetActive(true);
                                        FrontOneItems[i].ConfigureInputField(
                                            UbeControllerScript,
                                            "WSevenTeenCount",
                                            new object[] { 4, pillarIndex },
                                            false,
                                            IsClamped(ProjectController.Instance.ubeCountClamped[4], pillarIndex),
                                            terrazza.ube.underSystems[4].sevenTeens[pillarIndex].count.key,
                                            null,
                                            terrazza.ube.underSystems[4].sevenTeens[pillarIndex].count.vector.z.ToString()
                                        );
                                    }
                                    else if (frontType == 2) //wfifty
                                    {
                                        FrontOneItems[i].gameObject.SetActive(true);
                                        FrontOneItems[i].ConfigureInputField(
                                            UbeControllerScript,
                                            "WFiftyCount",
                                            new object[] { 4, pillarIndex },
                                            false,
                                            IsClamped(ProjectController.Instance.ubeCountClamped[4], pillarIndex),
                                            terrazza.ube.underSystems[4].fiftys[pillarIndex].count.key,
                                            null,
                                            terrazza.ube.underSystems[4].fiftys[pillarIndex].count.vector.z.ToString()
                                        );
                                    }
                                }
                                break;
                            }
                        case 3:
                        case 7:
                        case 11:
                        case 15:
                        case 19:
                        case 23:
                        case 27:
                        case 31: //use stulp
                            {

                                if (i <= fieldCount * 4 - 1)
                                {
                                    // Row 31 gives (31+1)/4-1 = 7, the last field.
                                    int pillarIndex = (i + 1) / 4 - 1;

                                    int frontType = terrazza.ube.underSystems[4].frontTypes[pillarIndex];

                                    if (frontType == 1) //seventeen
                                    {
                                        FrontOneItems[i].gameObject.SetActive(true);
                                        FrontOneItems[i].SetToggle(
                                            UbeControllerScript,
                                            "UseStulp",
                                            new object[] { 4, pillarIndex },
                                            terrazza.ube.underSystems[4].sevenTeens[pillarIndex].useStulp.selected,
                                            "useStulp",
                                            null,
                                            false
                                            );
                                    }
                                }
                                break;
                            }
                        case 4:
                        case 8:
                        case 12:
                        case 16:
                        case 20:
                        case 24:
                        case 28:
                        case 32: //wfifty settings
                            {
                                if (i <= fieldCount * 4)
                                {
                                    // Row 32 gives field 7. The button is addressed by under
                                    // system 4 and the field index.
                                    int pillarIndex = i / 4 - 1;

                                    int frontType = terrazza.ube.underSystems[4].frontTypes[pillarIndex];

                                    if (frontType == 2) //wfifty
                                    {
                                        FrontOneItems[i].gameObject.SetActive(true);
                                        FrontOneItems[i].SetSystemPartButton(
                                            4,
                                            pillarIndex,
                                            WFiftySettingsSprite,
                                            "w50",
                                            "open",
                                            null
                                        );
                                    }
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }

            }
            else
            {
                Headers[3].SetActive(false);
                Contents[3].SetActive(false);
                visibilities[3] = false;
            }
        }


        //right

        if (terrazza.cat == (int)Category.Blade)
        {
            Headers[4].SetActive(false);
            Contents[4].SetActive(false);
            visibilities[4] = false;
        }
        else
        {
            // The right side mirrors the left side but reads under system 1 and the right-side
            // language keys.
            Headers[4].gameObject.SetActive(true);
            Contents[4].gameObject.SetActive(true);
            visibilities[4] = true;

            //clear

            for (int i = 0; i < RightItems.Length; i++)
            {
                RightItems[i].gameObject.SetActive(false);
            }

            // A single array {1, 0} is passed to every right-side row, while the left side builds
            // a fresh array for each row.
            object[] indxs = new object[] { 1, 0 };

            for (int i = 0; i < RightItems.Length; i++)
            {
                switch (i)
                {
                    case 0: //Classic Type
                        {
                            // The same rule as on the left: more than one possible classic and not
                            // category 2. ActualOption gives the position of classicType within
                            // possibleClassics.
                            if (terrazza.ube.underSystems[1].possibleClassics.Length > 1 && terrazza.cat != 2)
                            {
                                string[] options = Options(terrazza.ube.underSystems[1].possibleClassics, UbeControllerScript.classicTypes);
                                int optionInd = ActualOption(terrazza.ube.underSystems[1].possibleClassics, terrazza.ube.underSystems[1].classicType);

                                RightItems[i].gameObject.SetActive(true);
                                RightItems[i].SetDropdown(
                                    UbeControllerScript,
                                    "ClassicType",
                                   indxs,
                                    options,
                                    optionInd,
                                    "right",
                                    null
                                );
                            }
                            break;
                        }
                    case 1: //Classic Count
                        {
                            if (terrazza.ube.underSystems[1].classicType > 0)
                            {
                                RightItems[i].gameObject.SetActive(true);
                                // Right uses index 1 of ubeClassicCountClamped, which the left
                                // side shares at index 0.
                                RightItems[i].ConfigureInputField(
                                    UbeControllerScript,
                                    "ClassicCount",
                                    indxs,
                                    false,
                                    IsClamped(ProjectController.Instance.ubeClassicCountClamped, 1),
                                    terrazza.ube.underSystems[1].classics[0].count.key,
                                    null,
                                    terrazza.ube.underSystems[1].classics[0].count.vector.z.ToString()
                                );
                            }
                            break;
                        }
                    case 2: //Lower System Type
                        {
                            // As on the left, category 2 always shows the lower type row, and
                            // otherwise a classicType above 1 is needed.
                            if (terrazza.ube.underSystems[1].classicType > 1 || terrazza.cat == 2)
                            {
                                string[] options = Options(terrazza.ube.underSystems[1].possibleLowers, UbeControllerScript.lowerTypes);


                                RightItems[i].gameObject.SetActive(true);
                                RightItems[i].SetDropdown(
                                    UbeControllerScript,
                                    "LowerType",
                                   indxs,
                                    options,
                                    terrazza.ube.underSystems[1].lowerType,
                                    "rightU",
                                    null
                                );
                            }
                            break;
                        }
                    case 3: //Seventeen Itemcount
                        {
                            // The clamped marks for the right side come from ubeCountClamped[1] at
                            // item 0.
                            if (terrazza.ube.underSystems[1].lowerType == 1)
                            {
                                RightItems[i].gameObject.SetActive(true);
                                RightItems[i].ConfigureInputField(
                                    UbeControllerScript,
                                    "WSevenTeenCount",
                                    indxs,
                                    false,
                                    IsClamped(ProjectController.Instance.ubeCountClamped[1], 0),
                                    terrazza.ube.underSystems[1].sevenTeens[0].count.key,
                                    null,
                                    terrazza.ube.underSystems[1].sevenTeens[0].count.vector.z.ToString()
                                );
                            }
                            break;
                        }
                    case 4: //Seventeen use stulp
                        {
                            if (terrazza.ube.underSystems[1].lowerType == 1)
                            {
                                RightItems[i].gameObject.SetActive(true);
                                RightItems[i].SetToggle(
                                    UbeControllerScript,
                                    "UseStulp",
                                    indxs,
                                    terrazza.ube.underSystems[1].sevenTeens[0].useStulp.selected,
                                    "useStulp",
                                    null,
                                    false
                                    );
                            }
                            break;
                        }
                    case 5: //wfifty itemcount
                        {
                            if (terrazza.ube.underSystems[1].lowerType == 2)
                            {
                                RightItems[i].gameObject.SetActive(true);
                                RightItems[i].ConfigureInputField(
                                    UbeControllerScript,
                                    "WFiftyCount",
                                    indxs,
                                    false,
                                    IsClamped(ProjectController.Instance.ubeCountClamped[1], 0),
                                    terrazza.ube.underSystems[1].fiftys[0].count.key,
                                    null,
                                    terrazza.ube.underSystems[1].fiftys[0].count.vector.z.ToString()
                                );
                            }
                            break;
                        }
                    case 6: //wfifty settings
                        {
                            if (terrazza.ube.underSystems[1].lowerType == 2)
                            {
                                RightItems[i].gameObject.SetActive(true);

                                // Under system 1, item 0, as two plain ints.
                                RightItems[i].SetSystemPartButton(
                                    1,
                                    0,
                                    WFiftySettingsSprite,
                                    "w50",
                                    "open",
                                    null
                                );
                            }

                            break;
                        }
                    case 7: //pure riegel
                        // Right side uses special 1, through SelectSpecial as the left side does.
                        if (terrazza.cat == 2 && terrazza.specials[1].available)
                        {
                            RightItems[i].gameObject.SetActive(true);
                            RightItems[i].SetToggle(
                                TerrazzaController.Instance,
                                "SelectSpecial",
                                1,
                                terrazza.specials[1].selected,
                                "pureRiegel",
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

        //sides
        for (int j = 5; j < Headers.Length; j++)
        {
            // Every side section takes its visibility from the category alone: hidden unless the
            // category is Blade.
            if (terrazza.cat != (int)Category.Blade)
            {
                Headers[j].gameObject.SetActive(false);
                Contents[j].gameObject.SetActive(false);
                visibilities[j] = false;
            }
            else
            {
                Headers[j].gameObject.SetActive(true);
                Contents[j].gameObject.SetActive(true);
                visibilities[j] = true;

                // The rows of every side are built with the first side header, once, so that a
                // clamped mark is read once.
                if (j > 5)
                {
                    continue;
                }

                //all inactive
                for (int i = 0; i < SideItems.Length; i++)
                {
                    // Every row of every side is deactivated before any is switched on again.
                    for (int k = 0; k < SideItems[i].sideItems.Length; k++)
                    {
                        SideItems[i].sideItems[k].gameObject.SetActive(false);
                    }
                }

                //active

                for (int i = 0; i < SideItems.Length; i++)
                {
                    // Each shown row gets its own new index pair.
                    object[] indxs = null;

                    // Here fieldCount is not capped. The switch covers only three fields, so extra
                    // offsets add no rows, and with fewer than two offsets no field row shows.
                    fieldCount = TerrazzaController.Instance.actualTerrazzas.pillarOffsets[i].Length - 1;

                    for (int k = 0; k < SideItems[i].sideItems.Length; k++)
                    {
                        int pillarIndex = 0;

                        switch (k)
                        {
                            case 0:
                            case 3:
                            case 6: //field type
                                // Rows 0, 3 and 6 are the type rows of fields 0, 1 and 2.
                                pillarIndex = k / 3;
                                // Example: 3 pillar offsets give fieldCount 2, so fields 0 and 1 are
                                // shown and field 2 stays hidden.
                                if (fieldCount > pillarIndex)
                                {
                                    SideItems[i].sideItems[k].gameObject.SetActive(true);
                                    indxs = new object[] { i, pillarIndex };
                                    // Sides always offer possibleBetweens, with no behind
                                    // position.
                                    string[] options = Options(terrazza.ube.underSystems[i].possibleBetweens, UbeControllerScript.frontTypes);
                                    SideItems[i].sideItems[k].SetDropdown(
                                        UbeControllerScript,
                                        "FrontType",
                                        indxs,
                                        options,
                                        terrazza.ube.underSystems[i].frontTypes[pillarIndex],
                                        "field",
                                        "# " + (pillarIndex + 1)
                                    );
                                }
                                break;
                            case 1:
                            case 4:
                            case 7: //count
                                // Side count rows exist only for seventeen fields (type 1); wfifty
                                // fields get no count or settings rows on the sides.
                                pillarIndex = (k - 1) / 3;
                                if (fieldCount > pillarIndex &&
                                    terrazza.ube.underSystems[i].frontTypes[pillarIndex] == 1)
                                {
                                    SideItems[i].sideItems[k].gameObject.SetActive(true);
                                    indxs = new object[] { i, pillarIndex };
                                    SideItems[i].sideItems[k].ConfigureInputField(
                                        UbeControllerScript,
                                        "WSevenTeenCount",
                                        indxs,
                                        false,
                                        IsClamped(ProjectController.Instance.ubeCountClamped[i], pillarIndex),
                                        terrazza.ube.underSystems[i].sevenTeens[pillarIndex].count.key,
                                        null,
                                        terrazza.ube.underSystems[i].sevenTeens[pillarIndex].count.vector.z.ToString()
                                    );
                                }
                                break;
                            case 2:
                            case 5:
                            case 8: //use stulp
                                // Unlike the front sections, the stulp toggle also requires
                                // useStulp.available on that seventeen item.
                                pillarIndex = (k - 2) / 3;
                                if (fieldCount > pillarIndex &&
                                    terrazza.ube.underSystems[i].frontTypes[pillarIndex] == 1 &&
                                    terrazza.ube.underSystems[i].sevenTeens[pillarIndex].useStulp.available)
                                {
                                    SideItems[i].sideItems[k].gameObject.SetActive(true);
                                    indxs = new object[] { i, pillarIndex };
                                    SideItems[i].sideItems[k].SetToggle(
                                        UbeControllerScript,
                                        "UseStulp",
                                        indxs,
                                        terrazza.ube.underSystems[i].sevenTeens[pillarIndex].useStulp.selected,
                                        "useStulp",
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

            }
        }

        // The flags are passed before Switch, so the switch works from this call's visibilities.
        InspectorSwitcherScript.SetAvailables(visibilities);
        InspectorSwitcherScript.Switch();

        // The refresh runs after every row and group key has been set.
        LanguageController.Instance.Refresh();
    }

    /// <summary>
    /// Reports whether index is marked and removes the mark, so the same mark returns true only
    /// once. Remove drops only the first match: a list {2, 2} returns true on two calls for index
    /// 2, then false.
    /// </summary>
    bool IsClamped(List<int> clampedList, int index)
    {
        if (clampedList.Contains(index))
        {
            clampedList.Remove(index);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Maps each possible type id to its label in the active language: possibles {0, 2} give
    /// types[lng][0] and types[lng][2]. An empty possibles array gives an empty list.
    /// </summary>
    string[] Options(int[] possibles, string[][] types)
    {
        string[] options = new string[possibles.Length];
        for (int i = 0; i < options.Length; i++)
        {
            options[i] = types[LanguageController.Instance.actualLng][possibles[i]];
        }

        return options;
    }

    /// <summary>
    /// Returns the position of the first entry equal to type. When nothing matches or the array is
    /// empty, it returns 0, so the first option is selected.
    /// </summary>
    int ActualOption(int[] possibleTypes, int type)
    {
        int option = 0;

        for (int i = 0; i < possibleTypes.Length; i++)
        {
            if (possibleTypes[i] == type)
            {
                option = i;
                break;
            }
        }

        return option;
    }
}
