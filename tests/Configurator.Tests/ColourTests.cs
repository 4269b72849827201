/*
 * Tests drive the colour, fabric and decor menus of a chosen product through Session commands and
 * check both the product data and the shared materials that ProjectController holds. The colour
 * and fabric menus show the loading overlay while they are built, so the tests run frames before
 * clicking an item in them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The colour, fabric and decor menus and what a choice changes.</summary>
public class ColourTests
{
    private const string Product = "Canvas/Menus/Product/";

    [Fact]
    public void FrameColourIsPickedFromTheMenu()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);
            GameObject loading = Player.Find("Canvas/Loading");
            session.Run("click " + Product + "Headers/Colour", "click " + Product + "Colour/Item0/Press");
            // Right after opening, the menu is still being built and the loading overlay is up;
            // three frames later it is gone.
            Assert.True(loading.activeSelf);

            session.Run("frames 3");
            Assert.False(loading.activeSelf);
            // Typing 70 into the search leaves RAL 7016 as the only button found under the frame
            // colours.
            session.Run("type Canvas/ColorUI/Search 70");
            Assert.Equal(new[] { "RAL 7016" }, Player.Find("Canvas/ColorUI/Scroller/Groups/frameColors/Items").GetComponentsInChildren<UnityEngine.UI.Button>().Select(b => b.name));

            session.Run("click Canvas/ColorUI/Scroller/Groups/frameColors/Items/RAL 7016");
            Assert.Equal("RAL 7016", terrazza.color.name);
            // The chosen colour reaches the shared metal material as 56, 62 and 66 over 255.
            Assert.Equal(new Color(56 / 255f, 62 / 255f, 66 / 255f), ProjectController.Instance.MetalMaterial.color);
            Assert.False(Player.Find("Canvas/ColorUI").activeSelf);

            // A second opening shows the built menu at once, and the busy counter stays balanced.
            session.Run("click " + Product + "Colour/Item0/Press");
            Assert.True(Player.Find("Canvas/ColorUI").activeSelf);
            Assert.False(loading.activeSelf);
        }
    }

    [Fact]
    public void FabricMenuOffersTheAllowedGroupsAndSetsTheFabric()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Terrazza", 1);
            session.Run("click Canvas/Menus/Tabs/Shading", "click Canvas/Menus/Shading/Verticals/Item10/Press", "frames 3");

            Transform groups = Player.Find("Canvas/FabricUI/Scroller/Groups").transform;
            // Names of the groups left active, in scroller order; they must match the vertical
            // fabric's allowed keys in the same order.
            string[] shown = Enumerable.Range(0, groups.childCount).Select(i => groups.GetChild(i).gameObject).Where(g => g.activeSelf).Select(g => g.name).ToArray();
            Assert.Equal(terrazza.shadowing.verticalFabric.fabricGroupKeys, shown);
            Assert.False(Player.Find("Canvas/Loading").activeSelf);

            session.Run("click Canvas/FabricUI/Scroller/Groups/soltis/Items/86-2171");
            Assert.Equal("86-2171", terrazza.shadowing.verticalFabric.fabric);
            Assert.Equal("86-2171", ProjectController.Instance.VerticalMaterials[0].mainTexture.name);
            // One choice reaches the vertical materials and the plus front materials, while the
            // plus back material takes the texture named with " back" appended.
            Assert.Equal("86-2171", ProjectController.Instance.PlusFrontMaterials[0].mainTexture.name);
            Assert.Equal("86-2171 back", ProjectController.Instance.PlusBackMaterials[0].mainTexture.name);

            // The sub fabric menu offers the sub fabric's groups only.
            session.Run("click Canvas/Menus/Shading/Headers/Subs", "click Canvas/Menus/Shading/Subs/Item12/Press", "frames 3");
            Assert.False(Player.Find("Canvas/FabricUI/Scroller/Groups/soltis").activeSelf);
            Assert.True(Player.Find("Canvas/FabricUI/Scroller/Groups/my_collections_2_mbb").activeSelf);
        }
    }

    [Fact]
    public void DecorColoursTheChosenParts()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Pure", 1);
            session.Run("click " + Product + "Headers/AddOns", "click " + Product + "AddOns/Item28/Press", "click Canvas/DecorUI/aluCopper");

            // aluCopper is stored as decor material 2, but the pillar material keeps the metal
            // colour until Item31 is checked.
            Assert.Equal(2, terrazza.addOns.decor.mat);
            Color copper = ColorFabricController.Instance.HexToColor("83432b");
            Assert.Equal(ProjectController.Instance.MetalMaterial.color, ProjectController.Instance.DecorPillarMaterial.color);

            // With Item31 checked, reopening the decor menu and closing it without a choice brings
            // the copper onto the pillar material, while the side material keeps the metal colour.
            session.Run("click " + Product + "AddOns/Item31/Check", "click " + Product + "AddOns/Item28/Press", "click Canvas/DecorUI/Close");
            Assert.Equal(copper, ProjectController.Instance.DecorPillarMaterial.color);
            Assert.False(Player.Find("Canvas/DecorUI").activeSelf);
            Assert.Equal(ProjectController.Instance.MetalMaterial.color, ProjectController.Instance.DecorSideMaterial.color);
        }
    }

    [Fact]
    public void ColoursConvertFromTheirNumbers()
    {
        using (Session session = new Session())
        {
            ColorFabricController colors = ColorFabricController.Instance;
            // GetColor divides each channel by 255, so 255 gives 1 and 128 gives 128 / 255.
            Assert.Equal(new Color(1, 0, 128 / 255f), colors.GetColor(new FenveroColor { r = 255, g = 0, b = 128 }));
            // A leading # is accepted and six digits give alpha 1: 83432b is 131, 67 and 43 over
            // 255, the copper of the decor test.
            Assert.Equal(new Color(131 / 255f, 67 / 255f, 43 / 255f, 1), colors.HexToColor("#83432b"));
            // A 0x prefix is accepted too, and with eight digits the last pair is the alpha: 80 is
            // 128, giving 128 / 255.
            Assert.Equal(new Color(1, 1, 1, 128 / 255f), colors.HexToColor("0xFFFFFF80"));
        }
    }
}
