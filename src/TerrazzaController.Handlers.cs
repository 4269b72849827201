/*
 * Applies the user's edits to the terrazza being configured, stored in
 * ProjectController.Instance.actualProject.terrazza. Most handlers take a UI value, often an
 * object[] whose first entry is an index and whose last is the typed string or a flag. They record
 * an undo step, write the value, and then call RefreshTerrazza so the model is rebuilt. Typed
 * numbers go through ProcessAndClampStringValue, which clamps them to the x..y range held in the
 * field's Vector3Int and records the field in a clamp list when the input was outside that range.
 * Many handlers also re-derive dependent data such as front height, wall ranges, roof frames,
 * pillars and the UBE under-systems, and also build the product list and instantiate the chosen
 * prefab.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

    public partial class TerrazzaController : MonoBehaviour
    {
        /// <summary>
        /// Splits the catalog into two display groups: Terrazzas[0..3] and
        /// Terrazzas[9..terrazzaCount-1]; entries 4 to 8 go in neither group. groupKeys and
        /// groupIcons therefore need at least two entries each, because BuildUI indexes them by
        /// group number.
        /// </summary>
        private void CreateTerrazzaUI(string[] groupKeys, Sprite[] groupIcons, Sprite[] productIcons)
        {
            List<Terrazza> pergola = new List<Terrazza>();
            List<Terrazza> verandaFront = new List<Terrazza>();
            for (int i = 0; i < 4; i++)
            {
                pergola.Add(Terrazzas[i]);
            }

            // With terrazzaCount of 12, the second group holds entries 9, 10 and 11. If
            // terrazzaCount is 9 or less this group is empty, and BuildUI then fails when it reads
            // productGroups[1][0].
            for (int i = 9; i < terrazzaCount; i++)
            {
                verandaFront.Add(Terrazzas[i]);
            }
        
            Terrazza[][] products = new Terrazza[2][];
            products[0] = pergola.ToArray();
            products[1] = verandaFront.ToArray();
            
            BuildUI(products, groupKeys, groupIcons, productIcons);
        }

        /// <summary>
        /// Replaces every group entry under GroupParent and sizes GroupParent to the sum of the
        /// entry heights plus the layout spacing, so the scroll view covers all groups exactly.
        /// </summary>
        private void BuildUI(Terrazza[][] productGroups, string[] groupKeys, Sprite[] groupIcons, Sprite[] productIcons)
        {
            // Walks the children backwards so the indices still to be visited stay valid while the
            // old entries are destroyed. Unity only destroys them at the end of the frame.
            for (int i = GroupParent.childCount - 1; i >= 0; i--)
            {
                Destroy(GroupParent.GetChild(i).gameObject);
            }
            // Starts the total at one spacing gap per group, so the gaps between the group entries
            // are counted before the entry heights are added.
            float height = GroupParent.GetComponent<VerticalLayoutGroup>().spacing * productGroups.Length;
            for (int i = 0; i < productGroups.Length; i++)
            {
                // The catalog index of the group's first product is handed to the group, so each
                // group needs at least one product.
                int index = productGroups[i][0].index;
                var rect = Instantiate(GroupPrefab, GroupParent);
                rect.localPosition = Vector3.zero;
                rect.localScale = Vector3.one;
                // Products are laid out two per row at 180 units per row. For example, 5 products
                // give ceil(2.5) = 3 rows, which is 540. Set receives this content height, and the
                // 200 added below makes the entry's rect 740 tall.
                float groupHeight = Mathf.Ceil(productGroups[i].Length * 0.5f) * 180.0f;
                UIGroup UIGroupInstance = rect.GetComponent<UIGroup>();
                UIGroupInstance.ProductSprites = productIcons;
                UIGroupInstance.Set(productGroups[i], groupKeys[i], groupIcons[i], groupHeight, this, index);
                groupHeight += 200;
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, groupHeight);
            
                height += groupHeight;
            }

            GroupParent.sizeDelta = new Vector2(GroupParent.sizeDelta.x, height);
            // A normalized y of 1 scrolls the ScrollRect to the top, so a rebuilt list always
            // starts at its first group.
            ProductScroller.normalizedPosition = new Vector2(ProductScroller.normalizedPosition.x, 1.0f);
        }


        /// <summary>
        /// Starts configuring catalog entry index. The project gets a Clone of the entry rather
        /// than the catalog object itself, and any awning is cleared, so the project holds a
        /// terrazza and no awning.
        /// </summary>
        public void SelectProduct(int index) {
            ProductsUI.SetActive(false);
            ProjectController.Instance.isTerrazza = true;
            ProjectController.Instance.actualProject.awning = null;
            ProjectController.Instance.actualProject.terrazza = (Terrazza)Terrazzas[index].Clone();
            ProjectController.Instance.StartConfiguration();
        }
        
        /// <summary>
        /// Only an initial setup instantiates a new prefab. Later calls reuse the Terrazzas
        /// component that an earlier InstantiatePrefab stored in actualTerrazzas, so a first call
        /// with initialSetup false has nothing to set up.
        /// </summary>
        public void TerrazzaSetup(Terrazza terrazza, bool initialSetup) {
            if (initialSetup) {
                InstantiatePrefab(terrazza.cat, terrazza.index);
            }

            actualTerrazzas.Setup(terrazza, initialSetup);
        }

        /// <summary>
        /// Does the same as TerrazzaSetup with initialSetup true, used for a terrazza that already
        /// has data.
        /// </summary>
        public void LoadExisting(Terrazza terrazza) {
            InstantiatePrefab(terrazza.cat, terrazza.index);
            actualTerrazzas.Setup(terrazza, true);
        }
        

        /// <summary>
        /// Resets this controller's transform, then spawns Prefabs[category].prefabs[index] as a
        /// child at the origin with unit scale. The spawned prefab's Terrazzas component becomes
        /// actualTerrazzas, which the setup, pillar-offset and roof-vent handlers use later. The
        /// previous model is only removed by ClearTerrazzas.
        /// </summary>
        private void InstantiatePrefab(int category, int index) {
            transform.position = Vector3.zero;
            transform.localScale = Vector3.one;
            terrazzaModel =  Instantiate(Prefabs[category].prefabs[index], transform);
            terrazzaModel.transform.localScale = Vector3.one;
            terrazzaModel.transform.position = Vector3.zero;
            actualTerrazzas = terrazzaModel.GetComponent<Terrazzas>();
        }

        /// <summary>
        /// Destroys the spawned model, if one exists, and restores the controller's transform to
        /// the origin with unit scale.
        /// </summary>
        public void ClearTerrazzas() {
            if (terrazzaModel != null) {
                Destroy(terrazzaModel.gameObject);
            }

            transform.position = Vector3.zero;
            transform.localScale = Vector3.one;
        }
        
        /// <summary>
        /// Turns typed text into a value inside rangeVector.x..rangeVector.y. For a range of (500,
        /// 4000), "5000" is recorded as out of range (index goes into outOfRangeList) and 4000 is
        /// returned. Text that does not parse becomes 0, which is recorded and raised to x whenever
        /// x is above 0. The index is added on every out-of-range call, so the list can hold the
        /// same index more than once.
        /// </summary>
        public int ProcessAndClampStringValue(Vector3Int rangeVector, string stringValue, int index, List<int> outOfRangeList)
        {
            int value = StringToInt(stringValue);

            if (IsValueOutOfRange(value, rangeVector))
            {
                outOfRangeList.Add(index);
            }

            return ClampValueWithinRange(value, rangeVector);
        }
        
        private int StringToInt(string stringValue)
        {
            // Parses with the language controller's culture, so separators and signs follow the
            // selected language. Any text that does not parse as an integer gives 0.
            if (int.TryParse(stringValue, NumberStyles.Float, LanguageController.Instance.culture, out int intValue))
            {
                return intValue;
            }
            return 0;
        }

        /// <summary>
        /// Both bounds are inclusive, so a value equal to x or y is not reported.
        /// </summary>
        private bool IsValueOutOfRange(int value, Vector3Int range)
        {
            return value < range.x || value > range.y;
        }

        private int ClampValueWithinRange(int value, Vector3Int rangeVector)
        {
            return Mathf.Clamp(value, rangeVector.x, rangeVector.y);
        }

        public void BoolAction(bool isBool) {
            Debug.Log(isBool);
        }

        /// <summary>
        /// message[0] is the width index and message[1] the typed text. Empty text is ignored
        /// before any undo step is recorded. In basicsClamped, widths use their own index as the
        /// slot, building depths use 3 and up, depths 6 and up, height 9 and front height 10.
        /// </summary>
        public void Widths(object[] message) {
            string stringValue = (string)message[1];
            if (!string.IsNullOrEmpty(stringValue)) {
                int widthIndex = (int) message[0];
                ProjectController.Instance.AddUndo();
                Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
                actualTerrazza.widths[widthIndex].vector.z = ProcessAndClampStringValue(actualTerrazza.widths[widthIndex].vector, stringValue, widthIndex, ProjectController.Instance.basicsClamped);
                // For categories 0 and 1 with several widths, the sum of all widths may not exceed
                // maxOverallWidths[cat]. When it does, the edited width is kept and the other
                // widths share the rest equally. For example, with a maximum of 12000 and three
                // widths of 5000, 4000 and 4000, the total is 13000, so the two others become
                // (12000 - 5000) / 2 = 3500 each. Integer division drops any remainder.
                if (actualTerrazza.widths.Length > 1 && actualTerrazza.cat < 2) {
                    int totalWidth = 0;
                    for (int i = 0; i < actualTerrazza.widths.Length; i++) {
                         totalWidth += actualTerrazza.widths[i].vector.z;
                    }
                    if (totalWidth > maxOverallWidths[actualTerrazza.cat]) {
                        int rest = (maxOverallWidths[actualTerrazza.cat] - actualTerrazza.widths[widthIndex].vector.z) / (actualTerrazza.widths.Length - 1);
                        for (int i = 0; i < actualTerrazza.widths.Length; i++) {
                            if (i != widthIndex) {
                                actualTerrazza.widths[i].vector.z = rest;
                                // Each width changed by the overall limit is reported as clamped
                                // so the UI can flag it, in addition to any index
                                // ProcessAndClampStringValue added.
                                ProjectController.Instance.basicsClamped.Add(i);
                            }
                        }
                    }

                }
                // Recomputes every roof-frame range from its width, which assumes roofFrames has
                // at least as many entries as widths. size is the width in thousands rounded up:
                // 3500 gives (3499 / 1000) + 1 = 4, and 3000 gives 3. The range becomes
                // size..2*size with the current value reset to size.
                if (actualTerrazza.roofFrames != null) {
                    for (int r = 0; r < actualTerrazza.widths.Length; r++) {
                        int size = (actualTerrazza.widths[r].vector.z - 1) / 1000 + 1;
                        actualTerrazza.roofFrames[r].vector = new Vector3Int(size, size * 2, size);
                    }
                }
                
                // A new width invalidates pillar positions and the UBE layout, so pillars and UBE
                // are reset before the verticals and model are refreshed.
                ResetPillars(true);
                ShadowingController.Instance.ResetVerticals();
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        public void BuildingDepths(object[] message) {
            string stringValue = (string) message[1];
            if (!String.IsNullOrEmpty(stringValue)) {
                int depthIndex = (int) message[0];
                ProjectController.Instance.AddUndo();
                // Building depths use basicsClamped slots starting at 3, so they do not collide
                // with the width slots.
                ProjectController.Instance.actualProject.terrazza.bldgWalls[depthIndex].vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.bldgWalls[depthIndex].vector, stringValue, depthIndex + 3, ProjectController.Instance.basicsClamped);
                ShadowingController.Instance.ResetVerticals();
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        public void Depths(object[] message) {
            string stringValue = (string) message[1];
            if (!String.IsNullOrEmpty(stringValue)) {
                int depthIndex = (int) message[0];
                ProjectController.Instance.AddUndo();
                Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
                // Depths use basicsClamped slots starting at 6.
                actualTerrazza.depths[depthIndex].vector.z = ProcessAndClampStringValue(actualTerrazza.depths[depthIndex].vector, stringValue, depthIndex + 6, ProjectController.Instance.basicsClamped);
                ShadowingController.Instance.ResetVerticals();
                // For categories 0 and 1, a depth above 3000 forces roof girder option 1. Nothing
                // here sets it back when the depth is later reduced.
                if (actualTerrazza.cat < 2) {
                    if (actualTerrazza.depths[depthIndex].vector.z > 3000)
                    {
                        actualTerrazza.roofGirder.index = 1;
                    }
                }

                // For Blade, changing the depth also resets the pillars, including the UBE data.
                if (actualTerrazza.cat == (int)Category.Blade) {
                    ResetPillars(true);
                }
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        /// <summary>
        /// After clamping the main height, the front-height range is rebuilt from it. Its maximum
        /// is the height minus an offset (0 for category 2, minFrontOffset otherwise), and its
        /// current value is capped to that maximum. For example, with a height of 2500 and
        /// minFrontOffset of 200, the range becomes x..2300 and a front height of 2400 drops to
        /// 2300. The lower bound x is kept.
        /// </summary>
        public void Height(string value) {
            if (!string.IsNullOrEmpty(value))
            {
                ProjectController.Instance.AddUndo();
                ProjectController.Instance.actualProject.terrazza.height.vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.height.vector, value, 9, ProjectController.Instance.basicsClamped);
                int heightOffset;
                if (ProjectController.Instance.actualProject.terrazza.cat == 2)
                {
                    heightOffset = 0;
                }
                else
                {
                    heightOffset = minFrontOffset;
                }
                ProjectController.Instance.actualProject.terrazza.heightFront.vector = new Vector3Int(ProjectController.Instance.actualProject.terrazza.heightFront.vector.x,ProjectController.Instance.actualProject.terrazza.height.vector.z - heightOffset, Mathf.Min(ProjectController.Instance.actualProject.terrazza.heightFront.vector.z,ProjectController.Instance.actualProject.terrazza.height.vector.z - heightOffset));

                // For category 2 with a UBE, the updated terrazza is passed to
                // UbeController.Instance.HeightSevenTeen after the front height has been adjusted.
                if (ProjectController.Instance.actualProject.terrazza.cat == 2 && ProjectController.Instance.actualProject.terrazza.ube != null) {
                    UbeController.Instance.HeightSevenTeen(ProjectController.Instance.actualProject.terrazza);
                }

                // For Blade, the front height is then set equal to the main height, overriding the
                // capped value written above.
                if (ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade) {
                    ProjectController.Instance.actualProject.terrazza.heightFront.vector.z = ProjectController.Instance.actualProject.terrazza.height.vector.z;
                }

                ShadowingController.Instance.ResetVerticals();
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        /// <summary>
        /// Clamps the typed front height to its stored range. It then rebuilds that range from the
        /// main height the same way Height does, so the result never exceeds the height minus the
        /// offset even if the stored range was stale.
        /// </summary>
        public void FrontHeight(string value) {
            if (!string.IsNullOrEmpty(value))
            {
                ProjectController.Instance.AddUndo();
                Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
                actualTerrazza.heightFront.vector.z = ProcessAndClampStringValue(actualTerrazza.heightFront.vector, value, 10, ProjectController.Instance.basicsClamped);
                int heightOffset;
                if (actualTerrazza.cat == 2)
                {
                    heightOffset = 0;
                }
                else
                {
                    heightOffset = minFrontOffset;
                }
                actualTerrazza.heightFront.vector = new Vector3Int(actualTerrazza.heightFront.vector.x,actualTerrazza.height.vector.z - heightOffset, Mathf.Min(actualTerrazza.heightFront.vector.z,actualTerrazza.height.vector.z - heightOffset));

                // Every wall range becomes 0..front height, and each wall's current height is
                // capped to it. For example, a wall at 2400 under a front height of 2200 becomes
                // 2200. WallHeights clamps later edits against this range.
                if (actualTerrazza.walls != null) {
                    for (int i = 0; i < actualTerrazza.walls.Length; i++) {
                        actualTerrazza.walls[i].vector =  new Vector3Int(0, actualTerrazza.heightFront.vector.z, Mathf.Min(actualTerrazza.walls[i].vector.z, actualTerrazza.heightFront.vector.z));
                    }
                }

                // Unlike Height, this runs for any category that has a UBE.
                if (actualTerrazza.ube != null) {
                    UbeController.Instance.HeightSevenTeen(actualTerrazza);
                }
                
                ShadowingController.Instance.ResetVerticals();
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        public void RoofPitch() {
            Debug.Log("RoofPitch");
        }

        /// <summary>
        /// Stores the chosen option index directly; no range check is done here.
        /// </summary>
        public void RoofGirder(int index) {
            ProjectController.Instance.AddUndo();
            ProjectController.Instance.actualProject.terrazza.roofGirder.index = index;
            ProjectController.Instance.RefreshTerrazza(true);
        }
        public void Bearings(bool isOn) {
            ProjectController.Instance.AddUndo();
            ProjectController.Instance.actualProject.terrazza.addOns.bearings.selected = isOn;
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// message[0] is the bearing index and message[1] the text. Out-of-range entries are
        /// recorded in bearingsClamped under that bearing index.
        /// </summary>
        public void BearingsOffset(object[] message) {
            string stringValue = (string) message[1];
            if (!String.IsNullOrEmpty(stringValue)) {
                int index = (int) message[0];
                ProjectController.Instance.AddUndo();
                ProjectController.Instance.actualProject.terrazza.addOns.bearings.centerOffsets[index].vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.addOns.bearings.centerOffsets[index].vector, stringValue, index, ProjectController.Instance.bearingsClamped);
                ProjectController.Instance.RefreshTerrazza(true);
            }
            
        }

        public void Model(int index) {
            ProjectController.Instance.AddUndo();
            ProjectController.Instance.actualProject.terrazza.model.index = index;
            ProjectController.Instance.RefreshTerrazza(true);
        }
        
        /// <summary>
        /// Unlike the other text handlers, empty text is not skipped here. It parses to 0 and is
        /// clamped to the range's lower bound, and an undo step is always recorded.
        /// </summary>
        public void RoofOverhangs(object[] message) {
            ProjectController.Instance.AddUndo();
            int i = (int)message[0];
            string stringValue = (string)message[1];
            ProjectController.Instance.actualProject.terrazza.model.roofOverhangs[i].vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.model.roofOverhangs[i].vector, stringValue, i, ProjectController.Instance.roofOverhangsClamped);
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// The wall ranges clamped against here are the ones FrontHeight last derived from the
        /// front height.
        /// </summary>
        public void WallHeights(object[] message) {
            string stringValue = (string) message[1];
            if (!String.IsNullOrEmpty(stringValue)) {
                int index = (int) message[0];
                ProjectController.Instance.AddUndo();
                ProjectController.Instance.actualProject.terrazza.walls[index].vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.walls[index].vector, stringValue, index, ProjectController.Instance.wallsClamped);
                ShadowingController.Instance.ResetVerticals();
                ProjectController.Instance.RefreshTerrazza(true);
            }
            
        }

        /// <summary>
        /// message is [led system index, flag]. This sets whether the LED system is part of the
        /// project; SwitchLeds below sets its isOn state instead.
        /// </summary>
        public void ShowLeds(object[] message) {
            ProjectController.Instance.AddUndo();
            int index = (int) message[0];
            bool isOn = (bool) message[1];
            ProjectController.Instance.actualProject.terrazza.addOns.ledSystems[index].selected = isOn;
            ProjectController.Instance.RefreshTerrazza(true);
        }
        
        public void SwitchLeds(object[] message) {
            ProjectController.Instance.AddUndo();
            int index = (int) message[0];
            bool isOn = (bool) message[1];
            ProjectController.Instance.actualProject.terrazza.addOns.ledSystems[index].isOn = isOn;
            ProjectController.Instance.RefreshTerrazza(true);
        }

        public void ShowLedDesign(bool selected) {
            ProjectController.Instance.AddUndo();
            ProjectController.Instance.actualProject.terrazza.addOns.ledDesign.selected = selected;
            ProjectController.Instance.RefreshTerrazza(true);
        }

        public void SwitchLedDesign(bool isOn) {
            ProjectController.Instance.AddUndo();
            ProjectController.Instance.actualProject.terrazza.addOns.ledDesign.isOn = isOn;
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// type is a position in allowedTypes, and the stored heating type is the value found
        /// there. Choosing position 0, whatever value it maps to, clears every heater count. Blade
        /// clears its per-side groups; other categories clear back and front counts.
        /// </summary>
        public void SelectHeating(int type) {
            ProjectController.Instance.AddUndo();
            Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
            actualTerrazza.addOns.heating.type = actualTerrazza.addOns.heating.allowedTypes[type];
            if (type == 0) {
                if (actualTerrazza.cat == (int)Category.Blade) {
                    for (int i = 0; i < actualTerrazza.addOns.heating.sideCounts.Length; i++) {
                        for (int j = 0; j < actualTerrazza.addOns.heating.sideCounts[i].Length; j++)
                        {
                            actualTerrazza.addOns.heating.sideCounts[i][j].vector.z = 0;
                        }
                    }
                }
                else {
                    for (int i = 0; i < actualTerrazza.addOns.heating.backCounts.Length; i++) {
                        actualTerrazza.addOns.heating.backCounts[i].vector.z = 0;
                    }
                
                    for (int i = 0; i < actualTerrazza.addOns.heating.frontCounts.Length; i++) {
                        actualTerrazza.addOns.heating.frontCounts[i].vector.z = 0;
                    }
                }
            }
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// message is [index, text]. Back counts are clamped and recorded in heatingsBackClamped.
        /// </summary>
        public void HeatingsCountBack(object[] message) {
            string stringValue = (string) message[1];
            if (!String.IsNullOrEmpty(stringValue)) {
                int index = (int) message[0];
                ProjectController.Instance.AddUndo();
                ProjectController.Instance.actualProject.terrazza.addOns.heating.backCounts[index].vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.addOns.heating.backCounts[index].vector, stringValue, index, ProjectController.Instance.heatingsBackClamped);
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        public void HeatingsCountFront(object[] message) {
            string stringValue = (string) message[1];
            if (!String.IsNullOrEmpty(stringValue)) {
                int index = (int) message[0];
                ProjectController.Instance.AddUndo();
                ProjectController.Instance.actualProject.terrazza.addOns.heating.frontCounts[index].vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.addOns.heating.frontCounts[index].vector, stringValue, index, ProjectController.Instance.heatingsFrontClamped);
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }
        
        /// <summary>
        /// The single back heating height always uses slot 0 in backHeatingsClamped.
        /// </summary>
        public void BackHeatingHeight(string height) {
            if (!string.IsNullOrEmpty(height))
            {
                ProjectController.Instance.AddUndo();
                ProjectController.Instance.actualProject.terrazza.addOns.heating.backHeight.vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.addOns.heating.backHeight.vector, height, 0, ProjectController.Instance.backHeatingsClamped);
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        /// <summary>
        /// message is [side group, index, text]. After clamping, the whole group may hold at most 4
        /// heaters. If the sum exceeds 4, the edited entry first drops to 1 and then to 0 if still
        /// too many. For example, with [2, 2, 0] and the last entry set to 3, the total is 7, then
        /// 5 with 1, and finally 4 with 0.
        /// </summary>
        public void HeatingsCountSides(object[] message) {
            string stringValue = (string)message[2];
            if (!String.IsNullOrEmpty(stringValue)) {
                Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
                int group = (int) message[0];
                int index = (int) message[1];
                ProjectController.Instance.AddUndo();
                actualTerrazza.addOns.heating.sideCounts[group][index].vector.z = ProcessAndClampStringValue(actualTerrazza.addOns.heating.sideCounts[group][index].vector, stringValue, index, ProjectController.Instance.heatingsSideClamped);
            
                if (HeatingCount(actualTerrazza.addOns.heating.sideCounts[group], index) > 4) {
                    actualTerrazza.addOns.heating.sideCounts[group][index].vector.z = 1;
                    if (HeatingCount(actualTerrazza.addOns.heating.sideCounts[group], index) > 4) {
                        actualTerrazza.addOns.heating.sideCounts[group][index].vector.z = 0;
                    }
                    // The Contains check keeps this index in the list only once, although
                    // ProcessAndClampStringValue may already have added it.
                    if (!ProjectController.Instance.heatingsSideClamped.Contains(index)) {
                        ProjectController.Instance.heatingsSideClamped.Add(index);
                    }
                }
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        /// <summary>
        /// Sums the z value of every entry in the array, the edited one included.
        /// </summary>
        private int HeatingCount(ConditionsVector[] conditionsVectors, int editedIndex) {
            int count = 0;
            for (int i = 0; i < conditionsVectors.Length; i++) {
                count += conditionsVectors[i].vector.z;
            }
            
            return count;
        }

        /// <summary>
        /// Only a display flag changes here, so no undo step is recorded. The refresh is what shows
        /// the icons.
        /// </summary>
        public void ShowRoofVentIcons() {
            ProjectController.Instance.showRoofVentIcons = true;
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// Clears the flag and hides the toggles directly on each system that has a roof, without a
        /// full refresh. It does nothing to the scene if no model was spawned.
        /// </summary>
        public void HideRoofVentIcons() {
            ProjectController.Instance.showRoofVentIcons = false;
            if (actualTerrazzas != null) {
                for (int i = 0; i < actualTerrazzas.Systems.Length; i++) {
                    if (actualTerrazzas.Systems[i].roof != null) {
                        actualTerrazzas.Systems[i].roof.HideToggles();
                    }
                }
            }
        }

        /// <summary>
        /// message is [roof vent group, vent index, flag].
        /// </summary>
        public void ToggleRoofVents(object[] message) {
            ProjectController.Instance.AddUndo();
            int index = (int) message[0];
            int toggleIndex = (int) message[1];
            bool selected = (bool) message[2];
            ProjectController.Instance.actualProject.terrazza.addOns.roofVents[index].vents[toggleIndex].selected = selected;
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// Does nothing without a UBE. Otherwise every front position is set to 1, under-systems 2
        /// and 4 have all their front types set to 0, and every under-system's classic and lower
        /// types are set to 0. Indices 2 and 4 match the ones PillarType passes to
        /// UbeController.ResetFrontTypes.
        /// </summary>
        private void ResetUBE() {
            if (ProjectController.Instance.actualProject.terrazza.ube != null)
            {
                for (int i = 0; i < ProjectController.Instance.actualProject.terrazza.ube.frontPos.Length; i++)
                {
                    ProjectController.Instance.actualProject.terrazza.ube.frontPos[i] = 1;
                }

                UnderSystem[] underSystems = ProjectController.Instance.actualProject.terrazza.ube.underSystems;
                for (int i= 0; i < underSystems.Length; i++){
                
                    if (i == 2 || i == 4)
                    {
                        for (int j = 0; j < underSystems[i].frontTypes.Length; j++)
                        {
                            underSystems[i].frontTypes[j] = 0;
                        }
                    }

                    underSystems[i].classicType = 0;
                    underSystems[i].lowerType = 0;
                }
            }
        }

        /// <summary>
        /// Clears each pillar's side offset and hidden flag, and the set's left/right option. The
        /// left/right option is cleared inside the pillar loop, so a set with no pillars keeps it.
        /// Outside Blade, every set's count is set to -1, while Blade keeps the user's count.
        /// resetUbe chooses whether ResetUBE also runs.
        /// </summary>
        public void ResetPillars(bool resetUbe) {
            for (int i = 0; i < ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets.Length; i++) {
                for (int j = 0; j < ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[i].pillars.Length; j++)
                {
                    ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[i].pillars[j].sideOffset.vector.z = 0;
                    ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[i].useLeftRight.selected = false;
                    ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[i].pillars[j].hidden = false;
                }

                if (ProjectController.Instance.actualProject.terrazza.cat != (int)Category.Blade) {
                    ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[i].count.vector.z = -1;
                }
            }
            
            if (resetUbe) {
                ResetUBE();
            }
        }

        public void ToggleSteelInGutter(bool isOn) {
            ProjectController.Instance.AddUndo();
            ProjectController.Instance.actualProject.terrazza.terrazzaPillars.steelInGutter.selected = isOn;
            ResetPillars(true);
            ShadowingController.Instance.ResetVerticals();
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// For category 0 with a UBE, each front position still at 1 is switched to 0, and its
        /// under-system's front types are reset: position 0 maps to under-system 2 and position 1
        /// to under-system 4. The second position is only checked when frontPos has exactly two
        /// entries.
        /// </summary>
        public void PillarType(int index) {
            ProjectController.Instance.AddUndo();
            Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
            actualTerrazza.terrazzaPillars.typeIndex = index;
            if (actualTerrazza.cat == 0 && actualTerrazza.ube != null) {
                if (actualTerrazza.ube.frontPos[0] == 1) {
                    UbeController.Instance.ResetFrontTypes(actualTerrazza, 2);
                    actualTerrazza.ube.frontPos[0] = 0;
                }
                if (actualTerrazza.ube.frontPos.Length == 2 && actualTerrazza.ube.frontPos[1] == 1) {
                    UbeController.Instance.ResetFrontTypes(actualTerrazza, 4);
                    actualTerrazza.ube.frontPos[1] = 0;
                }
            }
            ShadowingController.Instance.ResetVerticals();
            ProjectController.Instance.RefreshTerrazza(true);
        }

        public void PillarsAtBuilding(bool isOn) {
            ProjectController.Instance.AddUndo();
            ProjectController.Instance.actualProject.terrazza.terrazzaPillars.atWall.selected = isOn;
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// message is [pillar set index, text]. For Blade, the pillars are reset without UBE, and
        /// the side heater count at the same index in group 0 plus every pillar's discharge are
        /// cleared. ResetUBE then runs for every category.
        /// </summary>
        public void PillarCount(object[] message) {
            string stringValue = (string) message[1];
            if (!String.IsNullOrEmpty(stringValue)) {
                Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
                int index = (int) message[0];
                ProjectController.Instance.AddUndo();
                actualTerrazza.terrazzaPillars.pillarSets[index].count.vector.z = ProcessAndClampStringValue(actualTerrazza.terrazzaPillars.pillarSets[index].count.vector, stringValue, index, ProjectController.Instance.pillarCountClamped);
                if (actualTerrazza.cat == (int)Category.Blade) {
                    ResetPillars(false);
                    actualTerrazza.addOns.heating.sideCounts[0][index].vector.z = 0;
                    for (int i = 0; i < actualTerrazza.terrazzaPillars.pillarSets.Length; i++) {
                        for (int j = 0; j < actualTerrazza.terrazzaPillars.pillarSets[i].pillars.Length; j++) {
                            actualTerrazza.terrazzaPillars.pillarSets[i].pillars[j].useDischarge.selected = false;
                        }
                    }
                }
                ResetUBE();
                ShadowingController.Instance.ResetVerticals();
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        /// <summary>
        /// message is [pillar set index, flag]. Pillar positions are kept, but the UBE layout is
        /// reset because it depends on them.
        /// </summary>
        public void LeftRightPillar(object[] message) {
            ProjectController.Instance.AddUndo();
            int index = (int) message[0];
            bool isOn = (bool) message[1];
            ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[index].useLeftRight.selected = isOn;
            ResetUBE();
            ShadowingController.Instance.ResetVerticals();
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// Points the pillar inspector at set 0, pillar 0. The handlers below read
        /// PillarInspector.Instance.actualIndices as [set, pillar].
        /// </summary>
        public void EnablePillarSettings() {
            PillarInspectorScript.Set(0,0);
        }

        /// <summary>
        /// Aligning a pillar also drops its manual offset, zeroing the value and switching off its
        /// use, so the two settings do not combine. For categories above 0, the side vertical next
        /// to a corner pillar is deselected by CheckSideVerticals.
        /// </summary>
        public void AlignFirstPillar(bool isOn) {
            ProjectController.Instance.AddUndo();
            Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
            int[] indices = PillarInspector.Instance.actualIndices;
            actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].alignPillar.selected = isOn;
            actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].sideOffset.vector.z = 0; 
            actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].useOffset.selected = false;
            if (actualTerrazza.cat > 0) {
                CheckSideVerticals(actualTerrazza, indices);
            }
            ResetUBE();
            ShadowingController.Instance.ResetVerticals();
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// Turning the offset off also zeroes the stored value, so switching it back on starts from
        /// 0.
        /// </summary>
        public void EnablePillarOffset(bool isOn) {
            ProjectController.Instance.AddUndo();
            int[] indices = PillarInspector.Instance.actualIndices;
            ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].useOffset.selected = isOn;
            if (!isOn) {
                ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].sideOffset.vector.z = 0;
                ShadowingController.Instance.ResetVerticals();
            }
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// The last active pillar of its system, counted by the spawned model's activeCount, gets a
        /// leading minus, so the user types a positive number but a negative offset is stored. Text
        /// that already starts with a minus then fails to parse and becomes 0. All offset clamps
        /// are recorded in pillarSideOffsetClamped.
        /// </summary>
        public void PillarSideOffset(string value) {
            if (!string.IsNullOrEmpty(value))
            {
                int[] indices = PillarInspector.Instance.actualIndices;
                ProjectController.Instance.AddUndo();
                Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
                if (indices[1] == actualTerrazzas.PillarSystems[indices[0]].activeCount - 1) {
                    value = value.Insert(0, "-"); 
                }
                actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].sideOffset.vector.z = ProcessAndClampStringValue(actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].sideOffset.vector, value, 0, ProjectController.Instance.pillarSideOffsetClamped);
                // In category 2, pillars listed in coupledPillarIndices may not sit between 0 and
                // 110 units in either direction. For example, -40 becomes -110 and 60 becomes 110,
                // while 0 stays 0.
                if (actualTerrazza.cat == 2) {
                    for (int i = 0; i < ProjectController.Instance.coupledPillarIndices.Length; i++) {
                        if (indices[1] == ProjectController.Instance.coupledPillarIndices[i]) {
                            int pillarOffset = actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].sideOffset.vector.z;

                            if (pillarOffset < 0 && pillarOffset > -110) {
                                pillarOffset = -110;
                                ProjectController.Instance.pillarSideOffsetClamped.Add(0);
                            }
                            else if (pillarOffset > 0 && pillarOffset < 110) {
                                pillarOffset = 110;
                                ProjectController.Instance.pillarSideOffsetClamped.Add(0);
                            }
                            actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].sideOffset.vector.z = pillarOffset;
                        }
                    }
                }
                // A nonzero offset on a corner pillar deselects the neighbouring side vertical,
                // unless its type is 2.
                if (actualTerrazza.cat > 0) { 
                    if (actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].sideOffset.vector.z != 0) {
                        CheckSideVerticals(actualTerrazza, indices);
                    }
                }
                // In category 2, a positive offset on the edited pillar makes every special
                // unavailable and unselected. Any other value makes them available again but
                // leaves their selection as it was.
                if (actualTerrazza.cat == 2) {
                    for (int i = 0; i < actualTerrazza.specials.Length; i++) {
                        if (actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].sideOffset.vector.z > 0) {
                            actualTerrazza.specials[i].available = false;
                            actualTerrazza.specials[i].selected = false;
                        }
                        else {
                            actualTerrazza.specials[i].available = true;
                        }
                    }
                }
                else if (actualTerrazza.cat == 4) {
                    int lastInPillar = actualTerrazza.terrazzaPillars.pillarSets[0].count.vector.z - 1;
                    if (indices[1] == 0 || indices[1] == lastInPillar) {
                        int totalOff = Mathf.FloorToInt(actualTerrazza.widths[indices[0]].vector.z * 0.3f);
                        int firstPos = actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[0].sideOffset.vector.z;
                        int lastPos = Mathf.Abs(actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[lastInPillar].sideOffset.vector.z);
                        if (firstPos + lastPos > totalOff) {
                            if (indices[1] == 0) {
                                actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[lastInPillar].sideOffset.vector.z = (totalOff - firstPos) * -1;
                                ProjectController.Instance.pillarSideOffsetClamped.Add(0);
                            }
                            else if (indices[1] == lastInPillar) {
                                actualTerrazza.terrazzaPillars.pillarSets[indices[0]].pillars[0].sideOffset.vector.z = totalOff - lastPos;
                                ProjectController.Instance.pillarSideOffsetClamped.Add(lastInPillar);
                            }
                        }
                    }
                }
                
                ResetUBE();
                ShadowingController.Instance.ResetVerticals();
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        /// <summary>
        /// Only the very first pillar (set 0, pillar 0) and the last pillar of the last set, found
        /// through its count, affect verticals 0 and 1. Verticals of type 2 keep their selection.
        /// </summary>
        private void CheckSideVerticals(Terrazza actualTerrazza, int[] indices) {
            int lastSet = actualTerrazza.terrazzaPillars.pillarSets.Length - 1;
            if (indices[0] == 0 && indices[1] == 0) {
                if (actualTerrazza.shadowing.verticals[0].type != 2) {
                    actualTerrazza.shadowing.verticals[0].selected = false;
                }
            }
            else if (indices[0] == lastSet && indices[1] == actualTerrazza.terrazzaPillars.pillarSets[lastSet].count.vector.z - 1) {
                if (actualTerrazza.shadowing.verticals[1].type != 2) {
                    actualTerrazza.shadowing.verticals[1].selected = false;
                }
            }
        }

        /// <summary>
        /// For Blade, the indices and flag are also passed to SyncDischarge.
        /// </summary>
        public void PillarDischarge(bool isOn) {
            ProjectController.Instance.AddUndo();
            int[] indices = PillarInspector.Instance.actualIndices;
            ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[indices[0]].pillars[indices[1]].useDischarge.selected = isOn;
            if (ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade) {
                SyncDischarge(indices[0], indices[1], isOn);
            }

            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// The frame ranges clamped against here are the ones Widths derives from each width.
        /// </summary>
        public void SetRoofFrames(object[] message) {
            string stringValue = (string) message[1];
            if (!String.IsNullOrEmpty(stringValue)) {
                int index = (int) message[0];
                ProjectController.Instance.AddUndo();
                ProjectController.Instance.actualProject.terrazza.roofFrames[index].vector.z = ProcessAndClampStringValue(ProjectController.Instance.actualProject.terrazza.roofFrames[index].vector, stringValue, index, ProjectController.Instance.roofFramesClamped);
                ShadowingController.Instance.ResetVerticals();
                ProjectController.Instance.RefreshTerrazza(true);
            }
        }

        /// <summary>
        /// message is [side index, flag]. Unless vertical 0 has type 2, the corner pillar on that
        /// side loses its alignment and offset. Index 0 uses the first pillar of the first set, and
        /// index 1 uses the last element of the last set's pillar array. Only vertical 0's type is
        /// checked, which is enough because VerticalsType gives every vertical the same type. In
        /// category 2 the choice is mirrored into specials[index].
        /// </summary>
        public void SelectVertical(object[] message) {
            ProjectController.Instance.AddUndo();
            int index = (int) message[0];
            bool isOn = (bool) message[1];
            ShadowingController.Instance.ResetVerticals();
            Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
            if (actualTerrazza.shadowing.verticals[0].type != 2) {
                Pillar pillar = null;
                if (index == 0) {
                    pillar = actualTerrazza.terrazzaPillars.pillarSets[0].pillars[0];
                }else if (index == 1) {
                    pillar = actualTerrazza.terrazzaPillars.pillarSets[actualTerrazza.terrazzaPillars.pillarSets.Length - 1].pillars[actualTerrazza.terrazzaPillars.pillarSets[actualTerrazza.terrazzaPillars.pillarSets.Length - 1].pillars.Length - 1];
                }
                if (pillar != null) {
                    pillar.alignPillar.selected = false;
                    pillar.sideOffset.vector.z = 0;
                }
            }
            actualTerrazza.shadowing.verticals[index].selected = isOn;
            if (actualTerrazza.cat == 2) {
                actualTerrazza.specials[index].selected = isOn;
            }
            ProjectController.Instance.RefreshTerrazza(true);
        }

        /// <summary>
        /// Gives every vertical the same type, and any type other than 0 clears its plus option.
        /// For categories above 0 with a type other than 2, selected side verticals are only
        /// logged.
        /// </summary>
        public void VerticalsType(int type) {
            ProjectController.Instance.AddUndo();
            Terrazza actualTerrazza = ProjectController.Instance.actualProject.terrazza;
            for (int i = 0; i < actualTerrazza.shadowing.verticals.Length; i++) {
                actualTerrazza.shadowing.verticals[i].type = type;
                if (type != 0) {
                    actualTerrazza.shadowing.verticals[i].plus.selected = false;
                }
            }
            if (actualTerrazza.cat > 0 && type != 2) {
                if (actualTerrazza.shadowing.verticals[0].selected) {
                    Debug.Log("Left Vertitex II selected - nor rope");
                }
                if (actualTerrazza.shadowing.verticals.Length > 1 && actualTerrazza.shadowing.verticals[1].selected) {
                    Debug.Log("Right Vertitex II selected - nor rope");
                }
            }
            
            ShadowingController.Instance.ResetVerticals();
            ProjectController.Instance.RefreshTerrazza(true);
        }
    }
