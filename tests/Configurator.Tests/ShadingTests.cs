/*
 * Each test opens a fresh Session and drives it with typed actions (click, slide, type, choose,
 * toggle) on the shading and under-glazing panels. It then checks both the project data the panels
 * write and the scene objects that follow that data. A test first opens a product through Choose,
 * which returns the terrace data, and reads the matching scene parts from TerrazzaController's
 * current terraces. The assertions read singletons such as ProjectController.Instance, so they
 * only describe the session that is open inside the using block.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The shading and under-glazing panels, and the model parts they drive.</summary>
public class ShadingTests
{
    /// <summary>
    /// These are path prefixes of the two panels; each action joins one with the item path below
    /// that panel.
    /// </summary>
    private const string Shading = "Canvas/Menus/Shading/";
    private const string Ube = "Canvas/Menus/Ube/";

    [Fact]
    public void FrontVerticalIsChosenAndLetDown()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);
            Verticaller front = TerrazzaController.Instance.actualTerrazzas.Verticals[2];
            // The check is Item2 and the slider is Item3, yet both act on verticals[2], the same
            // index that is read from Verticals as the front vertical.
            session.Run("click Canvas/Menus/Tabs/Shading", "click " + Shading + "Verticals/Item2/Check", "slide " + Shading + "Verticals/Item3/Slide 1800");

            Assert.True(terrazza.shadowing.verticals[2].selected);
            Assert.Equal(1800, terrazza.shadowing.verticals[2].inOut);
            Assert.True(front.Main.activeSelf);
            // An inOut of 1800 shows as a fabric scale of 1.8. This is the same 0.001 factor that
            // turns the top's extension into the TopBar position further down.
            Assert.Equal(1.8f, front.Extenders[0].Fabric.localScale.y, 3);
            Assert.Equal(4f, front.WidthScalers[0].Scalers[0].localScale.z, 3);

            // A lower front leaves less room under it: the vertical is brought back into its range.
            session.Run("click Canvas/Menus/Tabs/Product", "type Canvas/Menus/Product/Basic/Item10/Field 1800");
            // After the front field is set to 1800, the stored 1800 drops to 1700 and the fabric
            // scale follows at 1.7. So the clamp updates both the data and the scene.
            Assert.Equal(1700, terrazza.shadowing.verticals[2].inOut);
            Assert.Equal(1.7f, front.Extenders[0].Fabric.localScale.y, 3);
        }
    }

    [Fact]
    public void SubsAndTopsAreChosenAndSet()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);
            TerrazzaSystem bay = TerrazzaController.Instance.actualTerrazzas.Systems[0];
            // The Subs header is clicked before its items are used. The three checks must leave
            // the sub, its LED and the LED's on state all true.
            session.Run("click Canvas/Menus/Tabs/Shading", "click " + Shading + "Headers/Subs", "click " + Shading + "Subs/Item0/Check",
                "click " + Shading + "Subs/Item1/Check", "click " + Shading + "Subs/Item2/Check", "slide " + Shading + "Subs/Item3/Slide 800");

            TopSub sub = terrazza.shadowing.subs[0];
            Assert.True(sub.selected && sub.led.selected && sub.led.isOn);
            Assert.True(bay.Sub.activeSelf && bay.SubLed.Spot.enabled);
            // A slide of 800 gives a fabric scale of 0.8.
            Assert.Equal(0.8f, bay.SubFabric.localScale.y, 3);

            session.Run("click " + Shading + "Headers/Tops", "click " + Shading + "Tops/Item0/Check", "type " + Shading + "Tops/Item1/Field 5000");

            TopSub top = terrazza.shadowing.tops[0];
            Assert.True(top.selected && bay.Top.activeSelf);
            // The typed 5000 is not kept: the stored z ends equal to y, and the next line's
            // Clamped marker shows that the value was cut.
            Assert.Equal(top.extend.vector.y, top.extend.vector.z);
            Assert.True(Player.Find(Shading + "Tops/Item1/Clamped").activeSelf);
            // The top bar's x position is the clamped value times 0.001, the same scaling the
            // fabrics use.
            Assert.Equal(top.extend.vector.y * 0.001f, Player.Find("TerrazzaController/Terrazza0(Clone)/Bay0/Top/TopBar").transform.localPosition.x, 3);
        }
    }

    [Fact]
    public void UnderGlazingSystemsAndElements()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);
            UnderSystem left = terrazza.ube.underSystems[0];
            // In the Left panel, Item0 and Item2 choose option 2 for the classic and lower types,
            // and Item5 asks for nine W50 fields.
            session.Run("click Canvas/Menus/Tabs/Ube", "choose " + Ube + "Left/Item0/Choice 2", "choose " + Ube + "Left/Item2/Choice 2", "type " + Ube + "Left/Item5/Field 9");

            Assert.Equal(2, left.classicType);
            Assert.Equal(2, left.lowerType);
            // Nine is clamped to four. The scene then has exactly four active pillar setters,
            // matching the stored count.
            Assert.Equal(4, left.fiftys[0].count.vector.z);
            Assert.True(Player.Find(Ube + "Left/Item5/Clamped").activeSelf);
            PillarSystem fifty = TerrazzaController.Instance.actualTerrazzas.ube.UbeSystems[0].Fifties[0];
            Assert.Equal(4, fifty.PillarSetters.Count(e => e.gameObject.activeSelf));
            Assert.Equal(2.625f, fifty.PillarSetters[3].transform.localPosition.z, 3);

            // The element panel: a fixed element with a width of its own, up to the field's.
            session.Run("click " + Ube + "Left/Item6/Press", "choose Canvas/PillarUI/Element/Item0/Choice 2",
                "click Canvas/PillarUI/Element/Item1/Check", "type Canvas/PillarUI/Element/Item2/Field 5000", "type Canvas/PillarUI/Element/Item3/Field 1200");
            WFiftyElement element = left.fiftys[0].elements[0];
            Assert.Equal(W50ElementType.Fixed, element.type);
            Assert.False(element.autoWidth);
            // The width typed as 5000 is stored as 3000, while the height of 1200 is kept as
            // typed.
            Assert.Equal(3000, element.width.vector.z);
            Assert.Equal(1200, element.height.vector.z);

            // With the last element shown, a lower count brings the panel back to the first one.
            session.Run("click Canvas/PillarUI/Last", "type " + Ube + "Left/Item5/Field 2", "choose Canvas/PillarUI/Element/Item0/Choice 0");
            // After Last and the drop to a count of 2, Choice 0 lands on element 0, not on the
            // last one, so element 0 reads Empty.
            Assert.Equal(new[] { W50ElementType.Empty, 1 }, left.fiftys[0].elements.Take(2).Select(e => e.type));

            // The front between the pillars has a field a gap: its second one takes a W17.
            session.Run("click Canvas/PillarUI/Close", "click " + Ube + "Headers/FrontZero", "choose " + Ube + "FrontZero/Item5/Choice 1",
                "type " + Ube + "FrontZero/Item6/Field 5");
            // The FrontZero panel edits underSystems[2]. Item5's choice 1 sets frontTypes[1], and
            // Item6's 5 becomes the count of sevenTeens[1].
            Assert.Equal(new[] { 0, 1 }, terrazza.ube.underSystems[2].frontTypes.Take(2));
            Assert.Equal(5, terrazza.ube.underSystems[2].sevenTeens[1].count.vector.z);

            // The right classic count, clamped, is marked on the right.
            session.Run("click " + Ube + "Headers/Right", "choose " + Ube + "Right/Item0/Choice 1", "type " + Ube + "Right/Item1/Field 9");
            // The right-side count uses its own Clamped marker, separate from the left panel's
            // Item5.
            Assert.True(Player.Find(Ube + "Right/Item1/Clamped").activeSelf);
        }
        // A new session opens another product line, Sempra, at product 2.
        using (Session session = new Session())
        {
            // Two fronts keep their own W50 glazings.
            Terrazza terrazza = session.Choose("Sempra", 2);
            session.Run("click Canvas/Menus/Tabs/Ube", "click " + Ube + "Headers/FrontOne", "choose " + Ube + "FrontOne/Item1/Choice 2", "type " + Ube + "FrontOne/Item2/Field 2");
            // FrontOne writes into underSystems[2]'s W50 glazing as well; here the typed 2 is
            // stored as a count of 3.
            Assert.Equal(3, terrazza.ube.underSystems[2].fiftys[0].count.vector.z);
        }
    }

    [Fact]
    public void PureRiegelsAreItsSpecials()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Pure", 1);
            session.Run("click Canvas/Menus/Tabs/Ube", "click " + Ube + "Left/Item7/Check", "click " + Ube + "Headers/Right", "click " + Ube + "Right/Item7/Check");
            // The Left and Right Item7 checks select specials 0 and 1, and the third special stays
            // unselected.
            Assert.Equal(new[] { true, true, false }, terrazza.specials.Select(s => s.selected));
            // Unity's SendMessage prints "no receiver" when no component handles a message, so the
            // output must not contain it.
            Assert.DoesNotContain("no receiver", session.Output);
        }
    }

    [Fact]
    public void HeightAndPillarTypeFitTheUnderGlazing()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);
            WFiftyElement element = terrazza.ube.underSystems[2].fiftys[0].elements[0];
            // The first element's height upper end is 2000 before the front is changed. Typing
            // 1900 into Item10 moves it to 1900.
            Assert.Equal(2000, element.height.vector.y);

            session.Run("type Canvas/Menus/Product/Basic/Item10/Field 1900");
            Assert.Equal(1900, element.height.vector.y);

            // Square pillars: the front goes behind them and its fields start over.
            terrazza.ube.underSystems[2].frontTypes[0] = 2;
            session.Run("click Canvas/Menus/Product/Headers/Pillars", "choose Canvas/Menus/Product/Pillars/Item0/Choice 0");
            // Choosing pillar type 0 puts frontPos[0] at 0 and zeroes every front type.
            Assert.Equal(0, terrazza.ube.frontPos[0]);
            Assert.All(terrazza.ube.underSystems[2].frontTypes, t => Assert.Equal(0, t));
        }
    }

    [Fact]
    public void ArtaresBladesTurnAndItsSidesTakeVerticals()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Artares", 1);
            session.Run("click Canvas/Menus/Product/Headers/BladeRoof", "slide Canvas/Menus/Product/BladeRoof/Item2/Slide 45");
            // The slider's 45 is stored as the angle and also shows as the first blade's x
            // rotation.
            Assert.Equal(45, terrazza.shadowing.roof.angle[0].vector.z);
            Assert.Equal(45f, TerrazzaController.Instance.actualTerrazzas.BladeRoofScript.Blades[0].localEulerAngles.x, 3);

            // With the other blade colour off again, the blades take the frame colour.
            session.Run("toggle Canvas/Menus/Product/BladeRoof/Item0/Check on", "click Canvas/Menus/Product/BladeRoof/Item1/Press", "frames 3",
                "click Canvas/ColorUI/Scroller/Groups/roofColors/Items/RAL 9007", "toggle Canvas/Menus/Product/BladeRoof/Item0/Check off");
            Assert.Equal(ProjectController.Instance.MetalMaterial.color, ProjectController.Instance.MetalExtraMaterial.color);

            session.Run("click Canvas/Menus/Tabs/Shading", "click " + Shading + "Sides/Side1/Item0/Check", "slide " + Shading + "Sides/Side1/Item1/Slide 1200");
            Verticaller side = TerrazzaController.Instance.actualTerrazzas.Verticals[1];
            Assert.True(terrazza.shadowing.verticals[1].selected);
            // A slide of 1200 on side 1 gives a fabric scale of 1.2 on Verticals[1].
            Assert.Equal(1.2f, side.Extenders[0].Fabric.localScale.y, 3);
            Assert.Equal(4f, side.WidthScalers[0].Scalers[0].localScale.z, 3);

            // Three pillars on side 1 leave two fields: the second one's W17 count is clamped and marked there only.
            session.Run("click Canvas/Menus/Tabs/Product", "click Canvas/Menus/Product/Headers/Pillars", "click Canvas/Menus/Product/Pillars/Item6/Press",
                "type Canvas/PillarUI/Side/Count/Field 3", "click Canvas/PillarUI/Close", "click Canvas/Menus/Tabs/Ube", "click " + Ube + "Headers/Side1",
                "choose " + Ube + "Side1/Item0/Choice 1", "choose " + Ube + "Side1/Item3/Choice 1", "type " + Ube + "Side1/Item4/Field 99");
            // The typed 99 for the second field's W17 count is clamped to 7.
            Assert.Equal(7, terrazza.ube.underSystems[0].sevenTeens[1].count.vector.z);
            Assert.Equal(new[] { false, true }, new[] { "Item1", "Item4" }.Select(i => Player.Find(Ube + "Side1/" + i + "/Clamped").activeSelf));

            // Side 1 runs along the width: at 7000 its chosen vertical is marked, and no other side.
            session.Run("click Canvas/Menus/Tabs/Product", "click Canvas/Menus/Product/Headers/Basic", "type Canvas/Menus/Product/Basic/Item0/Field 7000", "click Canvas/Menus/Tabs/Shading");
            // After a width of 7000, only Side1's Clamped marker is on among the four sides.
            Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(i => Player.Find(Shading + "Sides/Side" + i + "/Item0/Clamped").activeSelf));
        }
    }
}
