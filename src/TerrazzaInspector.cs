/*
 * Fills a property panel from one Terrazza object. Set walks the sections in a fixed order, shows
 * or hides each header, content block and item from the object's category and data, and binds each
 * visible item to a handler with its current value and label key. Whether each section is
 * available is collected in a bool array indexed like Headers and Contents, and that array goes to
 * InspectorSwitcherScript at the end, before the language refresh. Several ProjectController lists
 * hold clamp flags by index; IsClamped and a few inline checks read a flag and remove it.
 * SetNextSelectors links a section's numeric fields into a ring for next/previous navigation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TerrazzaInspector : MonoBehaviour {
    /// <summary>
    /// Unit suffixes passed to the input fields: mm goes with lengths, and degree is used only by
    /// the pitch field.
    /// </summary>
    readonly string mm = "# [mm]", degree = "# [°]";

    /// <summary>
    /// Most items are bound to this controller, either as a method delegate or as the controller
    /// plus a method name string such as "Widths" with an argument array; some other items use the
    /// TerrazzaController.Instance singleton instead.
    /// </summary>
    public TerrazzaController TerrazzaControllerScript;
    public InspectorSwitcher InspectorSwitcherScript;

    /// <summary>
    /// Headers and Contents are indexed by section: 0 basics, 1 pillars, 2 roof frames, 3 color, 4
    /// extension, 5 product model, 6 roof, 7 PergoTex, 8 blade roof, 9 add-ons, 10 engravings, 11
    /// blade heating, 12 walls. Set reads indexes up to 12, so both arrays need at least 13
    /// entries.
    /// </summary>
    [Space(20)]
    public GameObject[] Headers;
    public GameObject[] Contents;

    [Space(20)]
    public InspectorItem[] BasicItems;
    public InspectorItem[] PillarItems; //pillarType? -> steelInGutter? -> pillarCount0 -> leftRight0? -> pillarCount1? -> leftRight1? -> ? settings
    public InspectorItem[] RoofframeItems;
    public InspectorItem ColorItem;
    /// <summary>
    /// Set hides every one of these items on each call and never shows them.
    /// </summary>
    public InspectorItem[] ExtensionItems;
    public InspectorItem[] ProductModelItems;   //productModel -> roofOverhangs...
    /// <summary>
    /// Each AddOnItems position is one case of the add-on switch in Set, 0 to 40, and each case
    /// decides for itself whether its item shows.
    /// </summary>
    public InspectorItem[] AddOnItems;
    public InspectorItem[] WallItems;
    public InspectorItem[] RoofItems;   //fabric? color?/in/out
    public InspectorItem[] PergoTexItems;
    public InspectorItem[] BladeRoofItems;  //color? upDown/angle
    public InspectorItem[] BladeHeatingItems;
    public Sprite AddSprite, PillarSettingsSprite, RotateInStepsSprite;

    /// <summary>
    /// Recomputes values, visibility and navigation from terrazza alone on each call, so calling it
    /// again after a change brings the whole panel back in line with the object.
    /// </summary>
    public void Set(Terrazza terrazza) {
        // When the pillar panel is open, it is rebuilt before any section below is changed.
        if (PillarInspector.Instance.PillarUI.activeInHierarchy) {
            PillarInspector.Instance.Build();
        }
        // One flag per header. Indexes 0 to 12 are each assigned somewhere below, and the basics
        // section is always available.
        bool[] available = new bool[Headers.Length];
        available[0] = true;

        //basic

        List<InspectorItem> nextSelectables = new List<InspectorItem>();
        for (int i = 0; i < BasicItems.Length; i++) {
            // This runs for every basic index on every pass, so a clamp flag is removed even for
            // an item that then stays hidden. Cases 13 and 14 overwrite the result with a flag
            // from roofExtendClamped.
            bool clamped = IsClamped(ProjectController.Instance.basicsClamped, i);
                switch (i) {
                case 0:
                case 1:
                case 2:     //Width0-Width2
                    // Item i shows only when widths has an entry i. With two widths, items 0 and 1
                    // show and item 2 hides.
                    if (terrazza.widths.Length >= i + 1) {
                        BasicItems[i].gameObject.SetActive(true);
                        // The handler is given by the name "Widths" with the width index as its
                        // argument. The field shows the z component of that width's vector.
                        BasicItems[i].ConfigureInputField(TerrazzaControllerScript, "Widths", new object[] { i }, false, clamped, terrazza.widths[i].key, mm, terrazza.widths[i].vector.z.ToString());
                        nextSelectables.Add(BasicItems[i]);
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 3:
                case 4:
                case 5:     //BldgDepth0-BldgDepth2
                    // Building depth fields need a non-null bldgWalls with at least two entries,
                    // and wall i-3 must have a positive y.
                    if (terrazza.bldgWalls != null) {
                        if (terrazza.bldgWalls.Length > 1) {
                            // The length test makes sure index i-3 exists before it is read. For
                            // example, item 5 reads bldgWalls[2] and needs a length of at least 3.
                            if (terrazza.bldgWalls.Length >= i - 2 && terrazza.bldgWalls[i - 3].vector.y > 0) {
                                BasicItems[i].gameObject.SetActive(true);
                                BasicItems[i].ConfigureInputField(TerrazzaControllerScript, "BuildingDepths", new object[] { i - 3 }, false, clamped, terrazza.bldgWalls[i - 3].key, mm, terrazza.bldgWalls[i - 3].vector.z.ToString());
                                nextSelectables.Add(BasicItems[i]);
                            }
                            else {
                                BasicItems[i].gameObject.SetActive(false);
                            }
                        }
                        else {
                            BasicItems[i].gameObject.SetActive(false);
                        }
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 6:
                case 7:
                case 8:     //Depth0-Depth2
                    // Same pattern as the widths, offset by 6. Item 7 needs at least two depths
                    // and edits depths[1].
                    if (terrazza.depths.Length >= i - 5) {
                        BasicItems[i].gameObject.SetActive(true);
                        BasicItems[i].ConfigureInputField(TerrazzaControllerScript, "Depths", new object[] { i - 6 }, false, clamped, terrazza.depths[i - 6].key, mm, terrazza.depths[i - 6].vector.z.ToString());
                        nextSelectables.Add(BasicItems[i]);
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 9:     //Height
                    // Height is the one basic field that always shows, whatever the category.
                    BasicItems[i].gameObject.SetActive(true);
                    BasicItems[i].ConfigureInputField(TerrazzaControllerScript.Height, false, clamped, terrazza.height.key, mm, terrazza.height.vector.z.ToString());
                    nextSelectables.Add(BasicItems[i]);
                    break;
                case 10:    //HeightFront
                    // Front height and pitch are both hidden for cat 2 and for Blade, and shown
                    // for every other category.
                    if (terrazza.cat == 2 || terrazza.cat == (int)Category.Blade) {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(true);
                        BasicItems[i].ConfigureInputField(TerrazzaControllerScript.FrontHeight, false, clamped, terrazza.heightFront.key, mm, terrazza.heightFront.vector.z.ToString());
                        nextSelectables.Add(BasicItems[i]);
                    }
                    break;
                case 11:    //Pitch
                    if (terrazza.cat == 2 || terrazza.cat == (int)Category.Blade) {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(true);
                        // Pitch shows with one decimal, so 12.34 becomes "12.3". It passes no
                        // handler, as ExtendOverall does, and it doesn't join the navigation ring.
                        BasicItems[i].ConfigureInputField(null, true, clamped, "roofPitch01", degree, string.Format("{0:0.0}", terrazza.pitch));
                    }
                    break;
                case 12:    //RoofGirder
                    // The roof girder dropdown shows only when there is more than one type and the
                    // greatest depth is at most 3000. For example, depths 2500 and 3200 give a
                    // maxDepth of 3200, so the item hides. With no depths, maxDepth stays 0 and
                    // the dropdown shows.
                    if (terrazza.roofGirder.types.Length > 1) {
                        int maxDepth = 0;
                        for (int j = 0; j < terrazza.depths.Length; j++) {
                            maxDepth = Mathf.Max(maxDepth, terrazza.depths[j].vector.z);
                        }
                        if (maxDepth <= 3000) {
                            BasicItems[i].gameObject.SetActive(true);
                            BasicItems[i].SetDropdown(TerrazzaControllerScript.RoofGirder, terrazza.roofGirder.types, terrazza.roofGirder.index, "roofGirder01");
                        }
                        else {
                            BasicItems[i].gameObject.SetActive(false);
                        }
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 13:    //ExtendRoof
                    if (terrazza.cat == 3) {
                        // Flag 0 of roofExtendClamped is read and removed here, the same way
                        // IsClamped handles its list.
                        clamped = ProjectController.Instance.roofExtendClamped.Contains(0);
                        if (clamped) {
                            ProjectController.Instance.roofExtendClamped.Remove(0);
                        }
                        BasicItems[i].gameObject.SetActive(true);
                        // The handler here comes from the TerrazzaController singleton, not from
                        // TerrazzaControllerScript.
                        BasicItems[i].ConfigureInputField(TerrazzaController.Instance.RoofExtend, false, clamped, terrazza.shadowing.roof.extend.key, mm, terrazza.shadowing.roof.extend.vector.z.ToString());
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 14:    //ExtendOverall
                    if (terrazza.cat == 3 || terrazza.cat == 4) {
                        // Overall extend uses flag 1 of the same list and shows for both cat 3 and
                        // cat 4, while the roof extend above shows only for cat 3.
                        clamped = ProjectController.Instance.roofExtendClamped.Contains(1);
                        if (clamped) {
                            ProjectController.Instance.roofExtendClamped.Remove(1);
                        }
                        BasicItems[i].gameObject.SetActive(true);
                        BasicItems[i].ConfigureInputField(null, true, clamped, terrazza.shadowing.roof.overall.key, mm, terrazza.shadowing.roof.overall.vector.z.ToString());
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 15:    //HideBuilding
                    if (terrazza.cat == (int)Category.Blade) {
                        // Availability and state come from the project's myHome data, not from
                        // terrazza. Only Blade shows this toggle.
                        if (ProjectController.Instance.actualProject.myHome.hide.available) {
                            BasicItems[i].gameObject.SetActive(true);
                            BasicItems[i].SetToggle(MyHomeController.Instance.ToggleBuildings, ProjectController.Instance.actualProject.myHome.hide.selected, "freeStanding");
                        }
                        else {
                            BasicItems[i].gameObject.SetActive(false);
                        }
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 16:    //Rotate
                    if (terrazza.cat == (int)Category.Blade) {
                        // The rotate button shows only while the building can be hidden and is not
                        // hidden at the moment. Its text is the current rotation value.
                        if (ProjectController.Instance.actualProject.myHome.hide.available && !ProjectController.Instance.actualProject.myHome.hide.selected) {
                            BasicItems[i].gameObject.SetActive(true);
                            BasicItems[i].SetVoidButton(TerrazzaController.Instance.RotateInSteps, RotateInStepsSprite, sideText: "rotate90", overallText: terrazza.rotation.ToString());
                        }
                        else {
                            BasicItems[i].gameObject.SetActive(false);
                        }
                    }
                    else {
                        BasicItems[i].gameObject.SetActive(false);
                    }
                    break;
            }
        }
        // Only the items added above form the ring: widths, building depths, depths, height and
        // front height. Pitch, roof girder, extends and the buttons stay out of it.
        SetNextSelectors(nextSelectables);

        //pillars

        if (terrazza.cat == 3) {    //non-anchored doesn't have pillar inspector
            available[1] = false;
            // Only the header is switched for the pillar section; its Contents entry is left as it
            // is.
            Headers[1].SetActive(false);
        }
        else {
            available[1] = true;
            Headers[1].SetActive(true);
            //disable all items
            for (int i = 0; i < PillarItems.Length; i++) {
                // Every pillar item is hidden first. The second loop then shows only the items
                // that apply, so cases with no else leave their item hidden.
                PillarItems[i].gameObject.SetActive(false);
            }
            //enable active ones
            for (int i = 0; i < PillarItems.Length; i++) {
                switch (i) {
                    case 0: //pillarType
                        if (terrazza.terrazzaPillars.types.Length > 1) {
                            PillarItems[i].gameObject.SetActive(true);
                            // The dropdown shows only when there is more than one pillar type. Its
                            // option labels come from postDesignOptions for the current language,
                            // not from terrazza, and the selected index is typeIndex.
                            PillarItems[0].SetDropdown(TerrazzaControllerScript.PillarType, TerrazzaController.Instance.postDesignOptions[LanguageController.Instance.actualLng], terrazza.terrazzaPillars.typeIndex, "postDesign");
                        }
                        break;
                    case 1: //steelInGutter
                        if (terrazza.terrazzaPillars.steelInGutter.available) {
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].SetToggle(TerrazzaControllerScript.ToggleSteelInGutter, terrazza.terrazzaPillars.steelInGutter.selected, "useSteel01");
                        }
                        break;
                    case 2: //pillarCount0
                        if (terrazza.cat != (int)Category.Blade) {
                            bool onlyOne = false;
                            // For cat 4, the count field is configured with onlyOne set.
                            // pillarCount0 reads pillarSets[0] and uses clamp flag 0 of
                            // pillarCountClamped.
                            if (terrazza.cat == 4) {
                                onlyOne = true;
                            }
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].ConfigureInputField(TerrazzaControllerScript, "PillarCount", new object[] { 0 }, onlyOne, IsClamped(ProjectController.Instance.pillarCountClamped, 0), terrazza.terrazzaPillars.pillarSets[0].count.key, overallText: terrazza.terrazzaPillars.pillarSets[0].count.vector.z.ToString());
                        }
                        break;
                    case 3: //leftRight0
                        // A left/right toggle appears only when there are exactly two pillar sets
                        // and that set offers the option. The set index is passed to
                        // "LeftRightPillar".
                        if (terrazza.cat != (int)Category.Blade && terrazza.terrazzaPillars.pillarSets.Length == 2 && terrazza.terrazzaPillars.pillarSets[0].useLeftRight.available) {
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].SetToggle(TerrazzaControllerScript, "LeftRightPillar", 0, terrazza.terrazzaPillars.pillarSets[0].useLeftRight.selected, terrazza.terrazzaPillars.pillarSets[0].leftRightKey);
                        }
                        break;
                    case 4: //pillarCount1
                        // The second count field also needs exactly two sets. It reads
                        // pillarSets[1] and uses clamp flag 1.
                        if (terrazza.cat != (int)Category.Blade && terrazza.terrazzaPillars.pillarSets.Length == 2) {
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].ConfigureInputField(TerrazzaControllerScript, "PillarCount", new object[] { 1 }, false, IsClamped(ProjectController.Instance.pillarCountClamped, 1), terrazza.terrazzaPillars.pillarSets[1].count.key, overallText: terrazza.terrazzaPillars.pillarSets[1].count.vector.z.ToString());
                        }
                        break;
                    case 5: //leftRight1
                        if (terrazza.cat != (int)Category.Blade && terrazza.terrazzaPillars.pillarSets.Length == 2 && terrazza.terrazzaPillars.pillarSets[1].useLeftRight.available) {
                            PillarItems[i].gameObject.SetActive(true);
                            PillarItems[i].SetToggle(TerrazzaControllerScript, "LeftRightPillar", 1, terrazza.terrazzaPillars.pillarSets[1].useLeftRight.selected, terrazza.terrazzaPillars.pillarSets[1].leftRightKey);
                        }
                        break;
                    case 6: //pillar settings
                        // The settings button shows whenever the pillar section does, Blade
                        // included.
                        PillarItems[i].gameObject.SetActive(true);
                        if (terrazza.cat == (int)Category.Blade) {
                            PillarItems[i].SetVoidButton(TerrazzaControllerScript.EnablePillarSettings, PillarSettingsSprite, sideText: "pillarSettings", overallText: "open");
                        }
                        else {
                            PillarItems[i].SetVoidButton(TerrazzaControllerScript.EnablePillarSettings, PillarSettingsSprite, sideText: "pillarSettings", overallText: "open");
                        }
                        break;
                }
            }
        }

        //roofframes

        if (terrazza.roofFrames == null) {
            // When roofFrames is null, the header, the content block and the availability flag for
            // section 2 are all turned off.
            Headers[2].gameObject.SetActive(false);
            Contents[2].gameObject.SetActive(false);
            available[2] = false;
        }
        else {
            Headers[2].gameObject.SetActive(true);
            Contents[2].gameObject.SetActive(true);
            available[2] = true;
            // There is one field per roof frame, at the frame's index, and items past
            // roofFrames.Length hide. A clamp flag is removed for every item index, whether or not
            // the item shows.
            for (int i = 0; i < RoofframeItems.Length; i++) {
                bool clamped = IsClamped(ProjectController.Instance.roofFramesClamped, i);

                if (i < terrazza.roofFrames.Length) {
                    RoofframeItems[i].gameObject.SetActive(true);
                    RoofframeItems[i].ConfigureInputField(TerrazzaControllerScript, "SetRoofFrames", new object[] { i }, false, clamped, terrazza.roofFrames[i].key, overallText: terrazza.roofFrames[i].vector.z.ToString());
                }
                else {
                    RoofframeItems[i].gameObject.SetActive(false);
                }
            }
        }

        //color

        available[3] = true;
        // The color section is always available. The color button gets the terrazza color with a
        // first argument of 0, while the PergoTex and blade roof color buttons pass 2.
        ColorItem.SetColorButton(0, terrazza.color, "color");

        //extension

        Headers[4].gameObject.SetActive(false);
        // The extension section and all its items are hidden on every call.
        Contents[4].gameObject.SetActive(false);
        available[4] = false;
        for (int i = 0; i < ExtensionItems.Length; i++) {
            ExtensionItems[i].gameObject.SetActive(false);
        }

        //producttype

        if (terrazza.model.types.Length > 1) {
            // The product model section shows only when there is more than one model type.
            Headers[5].gameObject.SetActive(true);
            Contents[5].gameObject.SetActive(true);
            available[5] = true;
            //disable all items
            for (int i = 1; i < ProductModelItems.Length; i++) {
                ProductModelItems[i].gameObject.SetActive(false);
            }
            //enable active ones
            ProductModelItems[0].SetDropdown(TerrazzaControllerScript.Model, terrazza.model.types, terrazza.model.index, "productModel");
            if (terrazza.model.index == 1) {    //PergoTex
                // Overhang i goes to item i+1, so ProductModelItems needs one more entry than
                // roofOverhangs. For example, two overhangs use items 1 and 2. Their clamp flags
                // come from roofOverhangsClamped and are removed when read.
                for (int i = 0; i < terrazza.model.roofOverhangs.Length; i++) {
                    ProductModelItems[i + 1].gameObject.SetActive(true);
                    bool clamped = ProjectController.Instance.roofOverhangsClamped.Contains(i);
                    if (clamped) {
                        ProjectController.Instance.roofOverhangsClamped.Remove(i);
                    }
                    ProductModelItems[i + 1].ConfigureInputField(TerrazzaControllerScript, "RoofOverhangs", new object[] { i }, false, clamped, terrazza.model.roofOverhangs[i].key, mm, terrazza.model.roofOverhangs[i].vector.z.ToString());
                }
            }
        }
        else {
            Headers[5].gameObject.SetActive(false);
            Contents[5].gameObject.SetActive(false);
            available[5] = false;
        }

        //addons

        nextSelectables = new List<InspectorItem>();
        // A new list collects the add-on fields that join the navigation ring, and only the
        // heating count fields are added to it. The add-on section itself always shows.
        Headers[9].gameObject.SetActive(true);
        Contents[9].gameObject.SetActive(true);
        available[9] = true;
        //disable all items
        for (int i = 0; i < AddOnItems.Length; i++) {
            // Every add-on item is hidden first, so each case below only has to show its item. A
            // case that does nothing leaves its item hidden.
            AddOnItems[i].gameObject.SetActive(false);
        }
        //enable active ones
        for (int i = 0; i < AddOnItems.Length; i++) {
            switch (i) {
                case 0: //bearings
                    // The bearings toggle follows bearings.available. Its selected state also
                    // gates the offset fields in cases 32 to 34.
                    if (terrazza.addOns.bearings.available) {
                        AddOnItems[i].gameObject.SetActive(true);
                        AddOnItems[i].SetToggle(TerrazzaControllerScript.Bearings, terrazza.addOns.bearings.selected, "twa");
                    }
                    else {
                        AddOnItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 1:      //ledSystems ...left
                case 2:      //right
                case 3:      //up
                case 4:      //down
                case 5:      //major
                case 6:      //minor
                case 7:      //north
                case 8:      //south
                    // LED system j owns items 2j+1 and 2j+2. The odd item toggles whether the
                    // system is shown. The even item switches it and appears only while the system
                    // is selected. For i=4, the loop matches j=1 through 1*2+2. Systems past j=3
                    // map beyond item 8 and never match.
                    if (terrazza.addOns.ledSystems == null) {
                        break;
                    }
                    for (int j = 0; j < terrazza.addOns.ledSystems.Length; j++) {
                        if (terrazza.addOns.ledSystems[j].available) {
                            if (j * 2 + 1 == i) {
                                AddOnItems[i].gameObject.SetActive(true);
                                AddOnItems[i].SetToggle(TerrazzaControllerScript, "ShowLeds", j, terrazza.addOns.ledSystems[j].selected, terrazza.addOns.ledSystems[j].key);
                            }
                            else if (j * 2 + 2 == i && terrazza.addOns.ledSystems[j].selected) {
                                AddOnItems[i].gameObject.SetActive(true);
                                AddOnItems[i].SetToggle(TerrazzaControllerScript, "SwitchLeds", j, terrazza.addOns.ledSystems[j].isOn, "switchLED");
                            }
                        }
                    }
                    break;
                case 9:     //ledDesign
                    // The design toggle needs ledDesign to exist and be available. The switch in
                    // case 10 needs it to be selected instead.
                    if (terrazza.addOns.ledDesign != null) {
                        if (terrazza.addOns.ledDesign.available) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetToggle(TerrazzaControllerScript.ShowLedDesign, terrazza.addOns.ledDesign.selected, terrazza.addOns.ledDesign.key);
                        }
                    }
                    break;
                case 10:    //switchLedDesign
                    if (terrazza.addOns.ledDesign != null) {
                        if (terrazza.addOns.ledDesign.selected) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetToggle(TerrazzaControllerScript.SwitchLedDesign, terrazza.addOns.ledDesign.isOn, "switchLED");
                        }
                    }
                    break;
                case 11:    //heatingSystems
                    if (terrazza.cat != (int)Category.Blade && terrazza.addOns.heating != null) {
                        AddOnItems[i].gameObject.SetActive(true);
                        // The dropdown lists only the allowed types. Each allowed type is an index
                        // into tempuraTypes for the current language. typeIndex is the position of
                        // the current type in that list: allowed {0,2,3} with type 2 gives 1, and
                        // a type not in the list leaves 0.
                        string[] dropdownTypes = new string[terrazza.addOns.heating.allowedTypes.Length];
                        int typeIndex = 0;
                        for (int j = 0; j < terrazza.addOns.heating.allowedTypes.Length; j++) {
                            dropdownTypes[j] = TerrazzaController.Instance.tempuraTypes[LanguageController.Instance.actualLng][terrazza.addOns.heating.allowedTypes[j]];
                            if (terrazza.addOns.heating.type == terrazza.addOns.heating.allowedTypes[j]) {
                                typeIndex = j;
                            }
                        }
                        AddOnItems[i].SetDropdown(TerrazzaControllerScript.SelectHeating, dropdownTypes, typeIndex, "heatingSystem");
                    }
                    break;
                case 12:    //heatingCountBack0
                case 13:    //heatingCountBack1
                case 14:    //heatingCountBack2
                    if (terrazza.cat != (int)Category.Blade && terrazza.addOns.heating != null) {
                        // Back count fields show only for a heating type above 0. Item 12+j shows
                        // backCounts[j] for each j in range, so with two back counts items 12 and
                        // 13 show and 14 stays hidden. The clamp flag is removed before the type
                        // check, even if the field then stays hidden.
                        bool clamped = IsClamped(ProjectController.Instance.heatingsBackClamped, i - 12);
                        if (terrazza.addOns.heating.type > 0) {
                            for (int j = 0; j < terrazza.addOns.heating.backCounts.Length; j++) {
                                if (j + 12 == i) {
                                    AddOnItems[i].gameObject.SetActive(true);
                                    AddOnItems[i].ConfigureInputField(TerrazzaControllerScript, "HeatingsCountBack", new object[] { j }, false, clamped, terrazza.addOns.heating.backCounts[j].key, overallText: terrazza.addOns.heating.backCounts[j].vector.z.ToString());
                                    nextSelectables.Add(AddOnItems[i]);
                                }
                            }
                        }
                    }
                    break;
                case 15:    //heatingCountFront0
                case 16:    //heatingCountFront1
                case 17:    //heatingCountFront2
                    if (terrazza.cat != (int)Category.Blade && terrazza.addOns.heating != null) {
                        bool clamped = IsClamped(ProjectController.Instance.heatingsFrontClamped, i - 15);
                        // Same rule as the back counts, but with an explicit bound. Item 15+k
                        // shows frontCounts[k] only when k is less than the number of front
                        // counts.
                        if (terrazza.addOns.heating.type > 0 && i - 15 < terrazza.addOns.heating.frontCounts.Length) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].ConfigureInputField(TerrazzaControllerScript, "HeatingsCountFront", new object[] { i - 15 }, false, clamped, terrazza.addOns.heating.frontCounts[i - 15].key, overallText: terrazza.addOns.heating.frontCounts[i - 15].vector.z.ToString());
                            nextSelectables.Add(AddOnItems[i]);
                        }
                    }
                    break;
                case 18:    //volantType
                    if (terrazza.addOns.volant != null) {
                        if (terrazza.addOns.volant.available) {
                            AddOnItems[i].gameObject.SetActive(true);
                            // The button's sprite and text key are both looked up in
                            // VolantController by volant.type.
                            AddOnItems[i].SetVoidButton(VolantController.Instance.ShowMenu, VolantController.Instance.VolantSprites[terrazza.addOns.volant.type], sideText: "volantType", overallText: VolantController.Instance.volantKeys[terrazza.addOns.volant.type]);
                        }
                    }
                    break;
                case 19:    //fabricTexture
                    if (terrazza.addOns.volant != null) {
                        // The fabric, height and in/out items all show only for volant type 5
                        // while the volant is available.
                        if (terrazza.addOns.volant.available && terrazza.addOns.volant.type == 5) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetFabricButton(1, -1, terrazza.addOns.volant.fabric, ProjectController.Instance.PlusFrontMaterials[0].mainTexture, "fabricTexture");
                        }
                    }
                    break;
                case 20:    //volantHeight
                    if (terrazza.addOns.volant != null) {
                        if (terrazza.addOns.volant.available && terrazza.addOns.volant.type == 5) {
                            AddOnItems[i].gameObject.SetActive(true);
                            string[] dropdownTypes = new string[terrazza.addOns.volant.possibleExt.Length];
                            for (int j = 0; j < dropdownTypes.Length; j++) {
                                // Heights are shown in metres from thousandths, so 2500 gives
                                // "2.5m". The selected entry is volant.ext.
                                dropdownTypes[j] = (terrazza.addOns.volant.possibleExt[j] * 0.001f).ToString() + "m";
                            }
                            AddOnItems[i].SetDropdown(VolantController.Instance.SwitchExtend, dropdownTypes, terrazza.addOns.volant.ext, "volantHeight");
                        }
                    }
                    break;
                case 21:    //volantInOut
                    if (terrazza.addOns.volant != null) {
                        if (terrazza.addOns.volant.available && terrazza.addOns.volant.type == 5) {
                            AddOnItems[i].gameObject.SetActive(true);
                            // The slider gets the possible extension at the current ext index and
                            // then the current inOut value.
                            AddOnItems[i].SetSlider(VolantController.Instance, "IndexInOut", terrazza.addOns.volant.possibleExt[terrazza.addOns.volant.ext], terrazza.addOns.volant.inOut, key: "previewState");
                        }
                    }
                    break;
                case 22:    //barTop
                    if (terrazza.cat == 3) {
                        // Only cat 3 shows these bars. fabricBars[0] is the top bar and
                        // fabricBars[1] the bottom bar, and both handlers sit on actualTerrazzas.
                        if (terrazza.addOns.fabricBars[0].available) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetToggle(TerrazzaControllerScript.actualTerrazzas.SetFabricBarTop, terrazza.addOns.fabricBars[0].selected, "distanceBarTop");
                        }
                        else {
                            AddOnItems[i].gameObject.SetActive(false);
                        }
                    }
                    else {
                        AddOnItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 23:    //barBottom
                    if (terrazza.cat == 3) {
                        if (terrazza.addOns.fabricBars[1].available) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetToggle(TerrazzaControllerScript.actualTerrazzas.SetFabricBarLow, terrazza.addOns.fabricBars[1].selected, "distanceBarBottom");
                        }
                        else {
                            AddOnItems[i].gameObject.SetActive(false);
                        }
                    }
                    else {
                        AddOnItems[i].gameObject.SetActive(false);
                    }
                    break;
                case 24:    //rootVent
                    if (terrazza.addOns.roofVents != null) {
                        // Whenever roofVents exists, the add button shows with no text other than
                        // its side label.
                        AddOnItems[i].gameObject.SetActive(true);
                        AddOnItems[i].SetVoidButton(TerrazzaControllerScript.ShowRoofVentIcons, AddSprite, sideText: "useDL");
                    }
                    break;
                case 25:    //ledStripeRoof
                    if (terrazza.addOns.ledStripe != null) {
                        if (terrazza.addOns.ledStripe.roofAvailable) {
                            // The toggle state is the same for every category, but Blade gets a
                            // different label key.
                            string labelKey = "ledStripColor";
                            if (terrazza.cat == (int)Category.Blade) {
                                labelKey = "ledLouvre";
                            }
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetToggle(TerrazzaControllerScript.LedStripeRoof, terrazza.addOns.ledStripe.roofSelected, labelKey);
                        }
                    }
                    break;
                case 26:    //ledStripePillars
                    if (terrazza.addOns.ledStripe != null) {
                        // The pillar LED dropdown shows only when more than one type is possible.
                        // Its labels come from pillarLEDOptions for the current language, and the
                        // selected index is ledStripe.type.
                        if (terrazza.addOns.ledStripe.possibleTypes.Length > 1) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetDropdown(TerrazzaControllerScript.LedStripePillars, TerrazzaController.Instance.pillarLEDOptions[LanguageController.Instance.actualLng], terrazza.addOns.ledStripe.type, "ledPostType");
                        }
                    }
                    break;
                case 27:    //ledStripeColor
                    if (terrazza.addOns.ledStripe != null) {
                        bool ledColorAvailable = false;
                        // For other categories, the color slider shows when the roof LED is
                        // selected or the pillar LED type is above 0. For Blade, roofSelected is
                        // ignored, and the long or short side counts instead. A Blade with
                        // roofSelected true, type 0 and no sides selected hides the slider.
                        if ((terrazza.addOns.ledStripe.roofSelected && terrazza.cat != (int)Category.Blade) || terrazza.addOns.ledStripe.type > 0) {
                            ledColorAvailable = true;
                        }
                        if (terrazza.cat == (int)Category.Blade) {
                            ledColorAvailable = ledColorAvailable || terrazza.addOns.ledStripe.longSide.selected || terrazza.addOns.ledStripe.shortSide.selected;
                        }
                        if (ledColorAvailable) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetColorSlider(TerrazzaControllerScript.LedColor, terrazza.addOns.ledStripe.colorValue, "chooseColor");
                        }
                    }
                    break;
                case 28:    //decorColor
                    if (terrazza.addOns.decor != null) {
                        AddOnItems[i].gameObject.SetActive(true);
                        // The decor button's sprite and text key are looked up by decor.mat.
                        AddOnItems[i].SetVoidButton(ColorFabricController.Instance.CreateDecorMenu, ColorFabricController.Instance.DecorSprites[terrazza.addOns.decor.mat], sideText: "decorSelect", overallText: ColorFabricController.Instance.decorKeys[terrazza.addOns.decor.mat]);
                    }
                    break;
                case 29:    //decorSide
                    // The side, roof and pillar decor toggles each need their own availability and
                    // a decor material above 0.
                    if (terrazza.addOns.decor != null && terrazza.addOns.decor.decorSide.available && terrazza.addOns.decor.mat > 0) {
                        AddOnItems[i].gameObject.SetActive(true);
                        AddOnItems[i].SetToggle(TerrazzaController.Instance.DecorSides, terrazza.addOns.decor.decorSide.selected, "outerSupports");
                    }
                    break;
                case 30:    //decorRoof
                    if (terrazza.addOns.decor != null && terrazza.addOns.decor.decorRoof.available && terrazza.addOns.decor.mat > 0) {
                        AddOnItems[i].gameObject.SetActive(true);
                        AddOnItems[i].SetToggle(TerrazzaController.Instance.DecorRoof, terrazza.addOns.decor.decorRoof.selected, "centreSupports");
                    }
                    break;
                case 31:    //decorPillar
                    if (terrazza.addOns.decor != null && terrazza.addOns.decor.decorPillar.available && terrazza.addOns.decor.mat > 0) {
                        AddOnItems[i].gameObject.SetActive(true);
                        AddOnItems[i].SetToggle(TerrazzaController.Instance.DecorPillars, terrazza.addOns.decor.decorPillar.selected, "outerPosts");
                    }
                    break;
                case 32:    //bearingsOffsets
                case 33:
                case 34:
                    if (terrazza.addOns.bearings.selected) {
                        int n = i - 32;
                        // n = i - 32 picks the width. For i=34, at least three widths and
                        // centers[2] are needed. The clamp flag is read only when the field shows.
                        if (terrazza.widths.Length > n && terrazza.addOns.bearings.centers[n]) {
                            bool clamped = IsClamped(ProjectController.Instance.bearingsClamped, n);
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].ConfigureInputField(TerrazzaControllerScript, "BearingsOffset", new object[] { n }, false, clamped, terrazza.addOns.bearings.centerOffsets[n].key, overallText: terrazza.addOns.bearings.centerOffsets[n].vector.z.ToString());
                        }
                    }
                    break;
                case 35:    //backHeatingHeight0
                    // This single field uses flag 0 of backHeatingsClamped and a fixed label key.
                    // It shows only for a heating type above 0.
                    if (terrazza.cat != (int)Category.Blade && terrazza.addOns.heating != null && terrazza.addOns.heating.type > 0) {
                        bool clamped = IsClamped(ProjectController.Instance.backHeatingsClamped, 0);
                        AddOnItems[i].gameObject.SetActive(true);
                        AddOnItems[i].ConfigureInputField(TerrazzaControllerScript.BackHeatingHeight, false, clamped, "montageWallHeightKey", overallText: terrazza.addOns.heating.backHeight.vector.z.ToString());
                    }
                    break;
                case 36:    //housing
                    // Housing shows only for cat 3 at terrazza index 0, and only when it is
                    // available.
                    if (terrazza.cat == 3 && terrazza.index == 0) {
                        if (terrazza.addOns.housing.available) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetToggle(TerrazzaController.Instance.ShowHousing, terrazza.addOns.housing.selected, "wallConnection");
                        }
                    }
                    break;
                case 37:    //ledLongside
                    // Blade alone gets the long and short side LED toggles. Each follows its own
                    // availability.
                    if (terrazza.addOns.ledStripe != null && terrazza.cat == (int)Category.Blade) {
                        if (terrazza.addOns.ledStripe.longSide.available) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetToggle(TerrazzaControllerScript.LedStripeLongSide, terrazza.addOns.ledStripe.longSide.selected, "ledLongSide");
                        }
                    }
                    break;
                case 38:    //ledShortside
                    if (terrazza.addOns.ledStripe != null && terrazza.cat == (int)Category.Blade) {
                        if (terrazza.addOns.ledStripe.shortSide.available) {
                            AddOnItems[i].gameObject.SetActive(true);
                            AddOnItems[i].SetToggle(TerrazzaControllerScript.LedStripeShortSide, terrazza.addOns.ledStripe.shortSide.selected, "ledShortSide");
                        }
                    }
                    break;
                case 39:    //engravingDesign
                    // These two toggles share specials[0] and show opposite states, so exactly one
                    // appears checked. Each passes 0 and its own bool to "SelectSpecial".
                    if (terrazza.cat == (int)Category.Blade && terrazza.specials[0].available) {
                        AddOnItems[i].gameObject.SetActive(true);
                        AddOnItems[i].SetToggle(TerrazzaControllerScript, "SelectSpecial", new object[] { 0, false }, !terrazza.specials[0].selected, "engravingDesign");
                    }
                    break;
                case 40:    //plainDesign
                    if (terrazza.cat == (int)Category.Blade && terrazza.specials[0].available) {
                        AddOnItems[i].gameObject.SetActive(true);
                        AddOnItems[i].SetToggle(TerrazzaControllerScript, "SelectSpecial", new object[] { 0, true }, terrazza.specials[0].selected, "plainDesign");
                    }
                    break;
            }
        }
        // Links the heating count fields gathered in this section into their own ring, apart from
        // the basics ring.
        SetNextSelectors(nextSelectables);

        //engravings

        Headers[10].gameObject.SetActive(false);
        // The engravings section is hidden on every call.
        Contents[10].gameObject.SetActive(false);
        available[10] = false;

        //bladeheating

        if (terrazza.cat == (int)Category.Blade) {
            Headers[11].gameObject.SetActive(true);
            Contents[11].gameObject.SetActive(true);
            available[11] = true;
            for (int i = 0; i < BladeHeatingItems.Length; i++) {
                switch (i) {
                    case 0:
                        BladeHeatingItems[i].gameObject.SetActive(true);
                        // The dropdown is built the same way as add-on case 11. Blade items read
                        // heating without a null check.
                        string[] dropdownTypes = new string[terrazza.addOns.heating.allowedTypes.Length];
                        int typeIndex = 0;
                        for (int j = 0; j < terrazza.addOns.heating.allowedTypes.Length; j++) {
                            dropdownTypes[j] = TerrazzaController.Instance.tempuraTypes[LanguageController.Instance.actualLng][terrazza.addOns.heating.allowedTypes[j]];
                            if (terrazza.addOns.heating.type == terrazza.addOns.heating.allowedTypes[j]) {
                                typeIndex = j;
                            }
                        }
                        BladeHeatingItems[i].SetDropdown(TerrazzaControllerScript.SelectHeating, dropdownTypes, typeIndex, "heatingSystem");
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        // Side fields show only for a heating type above 0. Item i edits
                        // sideCounts[0][i-1] with arguments {0, i-1}, so item 3 edits
                        // sideCounts[0][2]. The clamp flag is read only when the field shows.
                        if (terrazza.addOns.heating.type > 0) {
                            BladeHeatingItems[i].gameObject.SetActive(true);
                            bool clamped = IsClamped(ProjectController.Instance.heatingsSideClamped, i - 1);
                            BladeHeatingItems[i].ConfigureInputField(TerrazzaControllerScript, "HeatingsCountSides", new object[] { 0, i - 1 }, false, clamped, terrazza.addOns.heating.sideCounts[0][i - 1].key, overallText: terrazza.addOns.heating.sideCounts[0][i - 1].vector.z.ToString());
                        }
                        else {
                            BladeHeatingItems[i].gameObject.SetActive(false);
                        }
                        break;
                }
            }
        }
        else {
            Headers[11].gameObject.SetActive(false);
            Contents[11].gameObject.SetActive(false);
            available[11] = false;
        }

        //walls

        if (terrazza.walls == null) {
            Headers[12].gameObject.SetActive(false);
            Contents[12].gameObject.SetActive(false);
            available[12] = false;
        }
        else {
            Headers[12].gameObject.SetActive(true);
            Contents[12].gameObject.SetActive(true);
            available[12] = true;

            // The walls get a ring of their own, built only from the walls that show.
            List<InspectorItem> wallInspectors = new List<InspectorItem>();
            //disable all items
            for (int i = 0; i < WallItems.Length; i++) {
                WallItems[i].gameObject.SetActive(false);
            }
            //enable active ones
            for (int i = 0; i < terrazza.walls.Length; i++) {
                // Only walls with a positive y get a field, at the same index as the wall, so
                // WallItems needs an entry at every such index. Walls with y values {0,5,5} show
                // items 1 and 2, and those two link to each other.
                if (terrazza.walls[i].vector.y > 0) {
                    WallItems[i].gameObject.SetActive(true);
                    wallInspectors.Add(WallItems[i]);
                    bool clamped = IsClamped(ProjectController.Instance.wallsClamped, i);
                    WallItems[i].ConfigureInputField(TerrazzaControllerScript, "WallHeights", new object[] { i }, false, clamped, terrazza.walls[i].key, mm, terrazza.walls[i].vector.z.ToString());
                }
            }
            SetNextSelectors(wallInspectors);
        }

        //roof

        if (terrazza.cat == 3) {
            // For cat 3, the roof section shows a fabric button and an in/out slider. The slider
            // takes y and z from inOuts[0].
            Headers[6].gameObject.SetActive(true);
            Contents[6].gameObject.SetActive(true);
            available[6] = true;
            for (int i = 0; i < RoofItems.Length; i++) {
                switch (i) {
                    case 0:
                        RoofItems[i].gameObject.SetActive(true);
                        RoofItems[i].SetFabricButton(0, -1, terrazza.shadowing.roof.fabric, ProjectController.Instance.FabricMaterials[0].mainTexture, "fabricTexture");
                        break;
                    case 1:
                        RoofItems[i].gameObject.SetActive(true);
                        RoofItems[i].SetSlider(ShadowingController.Instance, "RoofsInOut", terrazza.shadowing.roof.inOuts[0].vector.y, terrazza.shadowing.roof.inOuts[0].vector.z, key: terrazza.shadowing.roof.inOuts[0].key);
                        break;
                }
            }
        }
        else {
            Headers[6].gameObject.SetActive(false);
            Contents[6].gameObject.SetActive(false);
            available[6] = false;
        }

        //pergotex

        if (terrazza.cat == 4) {
            // For cat 4, the PergoTex section shows a fabric button, an extra color toggle, an
            // optional color button and a slider.
            Headers[7].gameObject.SetActive(true);
            Contents[7].gameObject.SetActive(true);
            available[7] = true;
            for (int i = 0; i < PergoTexItems.Length; i++) {
                switch (i) {
                    case 0:
                        PergoTexItems[i].gameObject.SetActive(true);
                        PergoTexItems[i].SetFabricButton(0, -1, terrazza.shadowing.roof.fabric, ProjectController.Instance.FabricMaterials[0].mainTexture, "fabricTexture");
                        break;
                    case 1:
                        PergoTexItems[i].gameObject.SetActive(true);
                        PergoTexItems[i].SetToggle(TerrazzaController.Instance.ExtraColor, terrazza.shadowing.roof.extraColor.selected, "shadowingBarColor");
                        break;
                    case 2:
                        // The color button follows the extra color toggle just above it. The blade
                        // roof section uses the same rule.
                        if (terrazza.shadowing.roof.extraColor.selected) {
                            PergoTexItems[i].gameObject.SetActive(true);
                            PergoTexItems[i].SetColorButton(2, terrazza.shadowing.roof.color, "useShadowingBarColor");
                        }
                        else {
                            PergoTexItems[i].gameObject.SetActive(false);
                        }
                        break;
                    case 3:  //roofdetailinspector
                        // Items 3 to 5 are always hidden in this section.
                        PergoTexItems[i].gameObject.SetActive(false);
                        break;
                    case 4:  //skyscreendetailinspector
                        PergoTexItems[i].gameObject.SetActive(false);
                        break;
                    case 5:  //uprotationinspector
                        PergoTexItems[i].gameObject.SetActive(false);
                        break;
                    case 6:  //upangleinspector
                        PergoTexItems[i].gameObject.SetActive(true);
                        // Same slider and inOuts[0] values as the roof section, plus x passed as
                        // minValue.
                        PergoTexItems[i].SetSlider(ShadowingController.Instance, "RoofsInOut", terrazza.shadowing.roof.inOuts[0].vector.y, terrazza.shadowing.roof.inOuts[0].vector.z, key: terrazza.shadowing.roof.inOuts[0].key, minValue: terrazza.shadowing.roof.inOuts[0].vector.x);
                        break;
                }
            }
        }
        else {
            Headers[7].gameObject.SetActive(false);
            Contents[7].gameObject.SetActive(false);
            available[7] = false;
        }

        //bladeroof

        if (terrazza.cat == (int)Category.Blade) {
            // Blade gets the color toggle, an optional blade color and the "BladeAngle" slider,
            // which reads angle[0]'s y and z and uses x as minValue.
            Headers[8].gameObject.SetActive(true);
            Contents[8].gameObject.SetActive(true);
            available[8] = true;
            for (int i = 0; i < BladeRoofItems.Length; i++) {
                switch (i) {
                    case 0:
                        BladeRoofItems[i].gameObject.SetActive(true);
                        BladeRoofItems[i].SetToggle(TerrazzaController.Instance.ExtraColor, terrazza.shadowing.roof.extraColor.selected, "otherBladeColor");
                        break;
                    case 1:
                        if (terrazza.shadowing.roof.extraColor.selected) {
                            BladeRoofItems[i].gameObject.SetActive(true);
                            BladeRoofItems[i].SetColorButton(2, terrazza.shadowing.roof.color, "bladeColor");
                        }
                        else {
                            BladeRoofItems[i].gameObject.SetActive(false);
                        }
                        break;
                    case 2:
                        BladeRoofItems[i].gameObject.SetActive(true);
                        BladeRoofItems[i].SetSlider(ShadowingController.Instance, "BladeAngle", terrazza.shadowing.roof.angle[0].vector.y, terrazza.shadowing.roof.angle[0].vector.z, key: terrazza.shadowing.roof.angle[0].key, minValue: terrazza.shadowing.roof.angle[0].vector.x);
                        break;
                }
            }
        }
        else {
            Headers[8].gameObject.SetActive(false);
            Contents[8].gameObject.SetActive(false);
            available[8] = false;
        }


        // The switcher gets the flags first, so Switch works from the sections set by this call.
        InspectorSwitcherScript.SetAvailables(available);
        InspectorSwitcherScript.Switch();

        // Runs last, after every item has been given its label key.
        LanguageController.Instance.Refresh();
    }

    /// <summary>
    /// Links the items into a ring: each gets the following item and the preceding one, wrapping at
    /// both ends. For A, B, C: A gets B and C, B gets C and A, C gets A and B. With two items, each
    /// gets the other twice. With zero or one item, SelectNext is never called.
    /// </summary>
    void SetNextSelectors(List<InspectorItem> inspectorItems) {
        if (inspectorItems.Count > 1) {
            for (int i = 0; i < inspectorItems.Count; i++) {
                if (i == 0) {
                    inspectorItems[i].SelectNext(inspectorItems[i + 1], inspectorItems[inspectorItems.Count - 1]);
                }
                else if (i == inspectorItems.Count - 1) {
                    inspectorItems[i].SelectNext(inspectorItems[0], inspectorItems[i - 1]);
                }
                else {
                    inspectorItems[i].SelectNext(inspectorItems[i + 1], inspectorItems[i - 1]);
                }
            }
        }
    }

    /// <summary>
    /// Reports whether the index is in the list and removes one occurrence when it is. A second
    /// call with the same index returns false unless the index was in the list twice or has been
    /// added again.
    /// </summary>
    bool IsClamped(List<int> clampedList, int index) {
        if (clampedList.Contains(index)) {
            clampedList.Remove(index);
            return true;
        }
        return false;
    }
}
