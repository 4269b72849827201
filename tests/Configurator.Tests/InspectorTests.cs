/*
 * Drives the product inspector and the pillar panel through text commands given to Session.Run,
 * then checks the stored values on the chosen terrace and the state of UI objects found by path.
 * Each test opens its own Session in a using block and chooses a product line and index. Results
 * are read back through Player.Find, the Terrazza object that Choose returns, and the
 * TerrazzaController and PillarInspector instances. Inspector items are addressed by section and
 * item index under one shared prefix, so the tests depend on the order of items within each
 * section.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Editing a terrace from its inspector and the pillar panel, as a user does.</summary>
public class InspectorTests
{
    /// <summary>
    /// Every inspector path starts with this prefix; it ends in a slash so that section paths such
    /// as Basic/ or Headers/ can be appended directly.
    /// </summary>
    private const string Inspector = "Canvas/Menus/Product/";

    /// <summary>
    /// Reads the Text component of the object at the path; used for labels and for the pillar
    /// panel's cycle captions.
    /// </summary>
    private static string Text(string path)
    {
        return Player.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// An item marks a clamped value with an active child named Clamped, so this reads that child's
    /// activeSelf under the inspector prefix.
    /// </summary>
    private static bool Clamped(string item)
    {
        return Player.Find(Inspector + item + "/Clamped").activeSelf;
    }

    /// <summary>
    /// Typing 9000 into the first width stores 7000, and the field shows the cut value rather than
    /// what was typed.
    /// </summary>
    [Fact]
    public void DimensionsAreClampedAndMarkedOnce()
    {
        using (Session session = new Session())
        {
            // Choose returns the terrace data that the inspector edits, so the later asserts read
            // the stored values straight from it.
            Terrazza terrazza = session.Choose("Terrazza", 1);
            Assert.True(Player.Find("Canvas/Menus/Tabs").activeSelf);

            session.Run("type " + Inspector + "Basic/Item0/Field 9000");

            Assert.Equal(7000, terrazza.widths[0].vector.z);
            Assert.Equal("7000", Player.Find(Inspector + "Basic/Item0/Field").GetComponent<InputField>().text);
            Assert.Equal("width [mm]", Text(Inspector + "Basic/Item0/Label"));
            // The pitch of 500 mm over 3000 mm is shown, not edited.
            Assert.Equal("9.5", Player.Find(Inspector + "Basic/Item11/Field").GetComponent<InputField>().text);
            Assert.True(Clamped("Basic/Item0"));
            // The last pillar sits 50 mm inside the 7000 mm end, so 7000 − 50 = 6950 mm, or 6.95
            // m; the third argument to Assert.Equal is the number of decimal places compared.
            Assert.Equal(6.95f, TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].PillarSetters[2].transform.localPosition.z, 3);

            // Out of its range the front height is clamped and marked, then kept under the height less 300.
            session.Run("type " + Inspector + "Basic/Item10/Field 2700");

            // 2700 is cut to 2200, which is 300 below a height of 2500.
            Assert.Equal(2200, terrazza.heightFront.vector.z);
            // Only the most recently clamped item carries the mark; the width's mark clears once
            // another field is typed.
            Assert.False(Clamped("Basic/Item0"));
            Assert.True(Clamped("Basic/Item10"));
        }
    }

    /// <summary>
    /// Choice 4 gives three bays. The first keeps the typed 9000, and each other bay gets (14000 −
    /// 9000) / 2 = 2500. Those two bays are marked, and the typed one is not.
    /// </summary>
    [Fact]
    public void WidthsOverTheOverallMaximumAreSharedOut()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 4);

            // Three bays may make 14000 together: the other two share what the first leaves.
            session.Run("type " + Inspector + "Basic/Item0/Field 9000");

            Assert.Equal(new[] { 9000, 2500, 2500 }, terrazza.widths.Select(w => w.vector.z));
            Assert.True(Clamped("Basic/Item1") && Clamped("Basic/Item2"));
            Assert.False(Clamped("Basic/Item0"));
            // The third bay starts after 9000 + 2500 = 11500 mm, so its system sits at 11.5 m.
            Assert.Equal(11.5f, TerrazzaController.Instance.actualTerrazzas.Systems[2].transform.localPosition.z, 3);
        }
    }

    [Fact]
    public void RoofGirderAndProductModelAreChosen()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);

            session.Run("choose " + Inspector + "Basic/Item12/Choice 0");
            Assert.Equal(0, terrazza.roofGirder.index);

            // The header click opens the product-model section, so its items are active targets
            // for the choose command that follows it in the same call.
            session.Run("click " + Inspector + "Headers/ProductModel", "choose " + Inspector + "ProductModel/Item0/Choice 1");
            Assert.Equal(1, terrazza.model.index);
            Assert.Equal("roofOverhang [mm]", Text(Inspector + "ProductModel/Item1/Label"));

            session.Run("type " + Inspector + "ProductModel/Item1/Field 1500");
            // 1500 is more than the overhang allows, so 1000 is stored and the item is marked.
            Assert.Equal(1000, terrazza.model.roofOverhangs[0].vector.z);
            Assert.True(Clamped("ProductModel/Item1"));

            // Deeper than 3000, the girder is L and no longer a choice.
            session.Run("click " + Inspector + "Headers/Basic", "type " + Inspector + "Basic/Item6/Field 3500");
            // A depth of 3500 forces girder index 1 and hides the girder choice item altogether.
            Assert.Equal(1, terrazza.roofGirder.index);
            Assert.False(Player.Find(Inspector + "Basic/Item12").activeSelf);
        }
    }

    [Fact]
    public void AddOnsShowInTheModel()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);
            Terrazzas model = TerrazzaController.Instance.actualTerrazzas;

            // Checking the LED item shows item 2 and turns on eight LED objects in the first bay.
            session.Run("click " + Inspector + "Headers/AddOns", "click " + Inspector + "AddOns/Item1/Check");
            Assert.True(terrazza.addOns.ledSystems[0].selected);
            Assert.True(Player.Find(Inspector + "AddOns/Item2").activeSelf);
            Assert.Equal(8, model.Leds[0].AddOnObjects.Count(l => l.gameObject.activeSelf));

            // Heating type 1 with 3 typed for the back leaves exactly three back heaters active.
            session.Run("choose " + Inspector + "AddOns/Item11/Choice 1", "type " + Inspector + "AddOns/Item12/Field 3");
            Assert.Equal(1, terrazza.addOns.heating.type);
            Assert.Equal(3, model.Systems[0].HeatingsBack.AddOnObjects.Count(h => h.gameObject.activeSelf));
            // Nine typed for the front leaves five front heaters active, and the item is marked as
            // clamped.
            session.Run("type " + Inspector + "AddOns/Item15/Field 9");
            Assert.Equal(5, model.Systems[0].HeatingsFront.AddOnObjects.Count(h => h.gameObject.activeSelf));
            Assert.True(Player.Find(Inspector + "AddOns/Item15/Clamped").activeSelf);

            // The button on item 24 turns on the roof vent toggles of the first bay.
            session.Run("click " + Inspector + "AddOns/Item24/Press");
            Assert.True(model.Systems[0].roof.Toggles[0].activeSelf);
        }
    }

    /// <summary>
    /// Opening the pillar panel hides the tab bar. The caption shows the 1-based pillar number and
    /// the total inside rich-text size tags.
    /// </summary>
    [Fact]
    public void PillarPanelStepsThroughThePillarsAndTakesClicks()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);
            session.Run("click " + Inspector + "Headers/Pillars", "click " + Inspector + "Pillars/Item6/Press");

            Assert.False(Player.Find("Canvas/Menus/Tabs").activeSelf);
            Assert.Equal("Pillar<size=36> 1 </size>of<size=36> 3</size>", Text("Canvas/PillarUI/Cycle"));

            // Last jumps from pillar 1 to pillar 3, and Next wraps from 3 back to 1.
            session.Run("click Canvas/PillarUI/Last");
            Assert.Equal("Pillar<size=36> 3 </size>of<size=36> 3</size>", Text("Canvas/PillarUI/Cycle"));
            session.Run("click Canvas/PillarUI/Next");
            Assert.Equal("Pillar<size=36> 1 </size>of<size=36> 3</size>", Text("Canvas/PillarUI/Cycle"));

            // The camera looks at the front's middle, where the middle pillar stands.
            session.Run("pointer 960 540", "press", "release");
            // actualIndices holds {set, pillar}; the click on the middle pillar gives set 0,
            // pillar 1, and that pillar's highlight turns on.
            Assert.Equal(new[] { 0, 1 }, PillarInspector.Instance.actualIndices);
            Assert.True(TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].PillarSetters[1].HighlightUI.activeSelf);

            // Item 3 of the panel stores the discharge flag on the selected pillar only.
            session.Run("click Canvas/PillarUI/Pillar/Item3/Check");
            Assert.True(terrazza.terrazzaPillars.pillarSets[0].pillars[1].useDischarge.selected);

            // Closing the panel brings the tabs back, so the Shading tab can be clicked.
            session.Run("click Canvas/PillarUI/Close", "click Canvas/Menus/Tabs/Shading");
            Assert.True(Player.Find("Canvas/Menus/Shading").activeSelf);
        }
    }

    [Fact]
    public void ArtaresPillarPanelStepsPastTheBuildingSide()
    {
        using (Session session = new Session())
        {
            session.Choose("Artares", 1);
            // Basic item 15 is switched off before the pillar panel opens, so a building side
            // exists when the panel cycles through the sides.
            session.Run("toggle " + Inspector + "Basic/Item15/Check off", "click " + Inspector + "Headers/Pillars", "click " + Inspector + "Pillars/Item6/Press");

            // Side 4 stands at the building: the panel goes round the other three.
            string[] sides = Enumerable.Range(0, 3).Select(i =>
            {
                // Each pass reads the caption before stepping, so the array holds the first three
                // sides in order, and the third step lands back on S1.
                string text = Text("Canvas/PillarUI/Side/Cycle");
                session.Run("click Canvas/PillarUI/Side/NextSide");
                return text;
            }).ToArray();
            // A caption reads "Side<size=36> S1</size>". IndexOf('S', 1) skips the S of "Side" and
            // finds the side code, and Substring takes its two characters.
            Assert.Equal(new[] { "S1", "S2", "S3" }, sides.Select(s => s.Substring(s.IndexOf('S', 1), 2)));
            Assert.Equal("Side<size=36> S1</size>", Text("Canvas/PillarUI/Side/Cycle"));
            // LastSide wraps from S1 to S3, which is the last side in the cycle.
            session.Run("click Canvas/PillarUI/Side/LastSide");
            Assert.Equal("Side<size=36> S3</size>", Text("Canvas/PillarUI/Side/Cycle"));
            // Only the current side's pillars take clicks: side 3's first click target is on, and
            // side 1's is off.
            Assert.True(TerrazzaController.Instance.actualTerrazzas.PillarSystems[2].PillarSetters[0].ClickTarget.activeSelf);
            Assert.False(TerrazzaController.Instance.actualTerrazzas.PillarSystems[0].PillarSetters[0].ClickTarget.activeSelf);

            // Next to the building side 3's first pillar is hidden: the panel steps over the other three.
            session.Run("type Canvas/PillarUI/Side/Count/Field 4", "click Canvas/PillarUI/Last");
            Assert.Equal("Pillar<size=36> 3 </size>of<size=36> 3</size>", Text("Canvas/PillarUI/Cycle"));
            Assert.Equal(new[] { 2, 3 }, PillarInspector.Instance.actualIndices);
        }
    }

    [Fact]
    public void JoinedPillarSetsReachTheChosenPillar()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Sempra", 2);
            // A toggle by name sends {set, isOn}: the left set's right pillar comes in.
            session.Run("click " + Inspector + "Headers/Pillars", "click " + Inspector + "Pillars/Item3/Check");
            // The check sets useLeftRight on set 0, which joins a pillar from the other set.
            Assert.True(terrazza.terrazzaPillars.pillarSets[0].useLeftRight.selected);

            session.Run("click " + Inspector + "Pillars/Item6/Press", "click Canvas/PillarUI/Last");

            // The last of the four is the right set's second pillar.
            Assert.Equal("Pillar<size=36> 4 </size>of<size=36> 4</size>", Text("Canvas/PillarUI/Cycle"));
            // The fourth pillar in the cycle resolves to {1, 1}: set 1, pillar 1.
            Assert.Equal(new[] { 1, 1 }, PillarInspector.Instance.actualIndices);
            session.Run("click Canvas/PillarUI/Pillar/Item3/Check");
            Assert.True(terrazza.terrazzaPillars.pillarSets[1].pillars[1].useDischarge.selected);
            // The flag lands on set 1's pillar 1, not on a pillar of set 0 at the cycle's
            // position.
            Assert.False(terrazza.terrazzaPillars.pillarSets[0].pillars[3].useDischarge.selected);
        }
    }

    [Fact]
    public void MenusSwitchSectionsAndTabMovesBetweenFields()
    {
        using (Session session = new Session())
        {
            session.Choose("Terrazza", 1);
            Assert.True(Player.Find(Inspector + "Basic").activeSelf);

            session.Run("click " + Inspector + "Headers/Walls");
            Assert.True(Player.Find(Inspector + "Walls").activeSelf);
            Assert.False(Player.Find(Inspector + "Basic").activeSelf);

            // An unavailable section gives way to the first one.
            InspectorSwitcher switcher = Player.Find("Canvas/Menus/Product").GetComponent<InspectorSwitcher>();
            // Switch(6) asks for a section this product does not offer, so Basic is shown instead.
            switcher.Switch(6);
            Assert.True(Player.Find(Inspector + "Basic").activeSelf);
            // Reopening the Product tab after visiting Walls shows Basic again, not the last
            // section used.
            session.Run("click " + Inspector + "Headers/Walls", "click Canvas/Menus/Tabs/Product");
            Assert.True(Player.Find(Inspector + "Basic").activeSelf);

            // Width, depth, height and front height make a ring.
            session.Run("type " + Inspector + "Basic/Item0/Field 5000", "key Tab");
            // Tab from the width (item 0) goes to the depth (item 6).
            Assert.Same(Player.Find(Inspector + "Basic/Item6/Field"), UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
            session.Run("key LeftShift+Tab", "key LeftShift+Tab");
            // Two Shift+Tab steps go from the depth back to the width, then wrap round to the
            // front height (item 10).
            Assert.Same(Player.Find(Inspector + "Basic/Item10/Field"), UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
        }
    }
}
