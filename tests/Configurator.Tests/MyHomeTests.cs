/*
 * Checks the house shown next to the product. This covers its show/hide tab, the panel that sets
 * wall, ground, sun and window colour, the row of buildings laid out along the product widths, and
 * decorations placed and moved through handle buttons. Results are read from the project's MyHome
 * data and from objects under MyHomeController found by path. Decoration handles are reached under
 * the first cloned DecoHandler, and "#2" picks a second clone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>My Home: the house along the product, its settings and its decorations.</summary>
public class MyHomeTests
{
    private const string House = "Canvas/Menus/MyHome/House/";
    /// <summary>
    /// These are the handle buttons of the first decoration handler; Replace turns the path into
    /// that of the second clone.
    /// </summary>
    private const string Handles = "MyHomeController/MyHome/Decorations/DecoHandler(Clone)/Handles/";

    /// <summary>
    /// Reads a building's z by its name under Buildings, in metres rounded to millimetres.
    /// </summary>
    private static float Z(string building)
    {
        return (float)System.Math.Round(Player.Find("MyHomeController/MyHome/Buildings/" + building).transform.localPosition.z, 3);
    }

    [Fact]
    public void HouseIsShownAndSetFromItsPanel()
    {
        using (Session session = new Session())
        {
            session.Choose("Terrazza", 1);
            MyHome myHome = ProjectController.Instance.actualProject.myHome;
            GameObject objects = Player.Find("MyHomeController/MyHome");
            Assert.False(objects.activeSelf);

            session.Run("click Canvas/Menus/Tabs/ShowMyHome");
            Assert.True(objects.activeSelf);

            // Choice 0 sets type 0. Items 0 and 1 open the texture panel: Plaster2 gives wall
            // group 0 and wall 1, and Stone1 gives ground group 1 and ground 0.
            session.Run("click Canvas/Menus/Tabs/MyHome", "choose " + House + "Item3/Choice 0", "click " + House + "Item0/Press", "click Canvas/WallGroundUI/Textures/Plaster2",
                "click " + House + "Item1/Press", "click Canvas/WallGroundUI/Textures/Stone1", "slide " + House + "Item5/Slide 0.25", "slide " + House + "Item6/Slide 0.5");

            Assert.Equal(new[] { 0, 0, 1, 1, 0 }, new[] { myHome.type, myHome.wallGroup, myHome.wall, myHome.groundGroup, myHome.ground });
            Assert.Equal("Plaster2", MyHomeController.Instance.BuildingWallMaterial.mainTexture.name);
            Assert.Equal("Stone1", MyHomeController.Instance.GroundMaterial.mainTexture.name);
            // The slider at 0.25 of a full turn gives a sun direction of 90 degrees, and the one
            // at 0.5 gives an intensity of 0.5.
            Assert.Equal(90, myHome.sunDir);
            Assert.Equal(90f, MyHomeController.Instance.SunTransform.localEulerAngles.y, 3);
            Assert.Equal(0.5f, MyHomeController.Instance.SunLight.intensity);
            // Door and window frames: a 4 m segment holds two of 1.5 m, with 0.5 m walls outside.
            BuildingSystem segment = MyHomeController.Instance.BuildingSystems[1];
            // Two 1.5 m frames take 3 m of the 4 m segment, leaving 1 m split into two 0.5 m outer
            // walls; the third frame stays off.
            Assert.Equal(new[] { true, true, false }, segment.WindowDoors.Take(3).Select(w => w.gameObject.activeSelf));
            Assert.Equal(0.5f, segment.OuterWalls[0].localScale.z, 3);

            // A colour whose name holds a '/' is reached by its path; the menus close without a choice.
            session.Run("click " + House + "Item2/Press", "frames 3", "click Canvas/ColorUI/Scroller/Groups/windowColors/Items/RAL 9016",
                "click " + House + "Item2/Press", "frames 3", "click Canvas/ColorUI/Scroller/Groups/windowColors/Items/029\\/70786");
            Assert.Equal("029/70786", myHome.window.name);
            session.Run("click " + House + "Item0/Press", "click Canvas/WallGroundUI/Close", "click " + House + "Item4/Press", "click Canvas/DecoUI/Close");
            Assert.False(Player.Find("Canvas/WallGroundUI").activeSelf || Player.Find("Canvas/DecoUI").activeSelf);

            session.Run("click Canvas/Menus/Tabs/ShowMyHome");
            Assert.False(objects.activeSelf);
        }
    }

    [Fact]
    public void BuildingRowFollowsTheWidthsAndIsCentred()
    {
        using (Session session = new Session())
        {
            session.Choose("Terrazza", 4);

            // Bays of 3000, 3000 and 4000 between two 3 m fillers, the row centred on the product.
            Assert.Equal(new[] { -3f, 0f, 3f, 6f, 10f }, Enumerable.Range(0, 5).Select(i => Z("Building" + i)));
            // The row is shifted by −5 m, half of the 10 m product width, and the product moves by
            // the same amount.
            Assert.Equal(-5f, Player.Find("MyHomeController/MyHome/Buildings").transform.localPosition.z, 3);
            Assert.Equal(-5f, TerrazzaController.Instance.actualTerrazzas.transform.position.z, 3);

        }
        using (Session session = new Session())
        {
            // A single width over 8 m is split into two halves and the filler closes the row.
            session.Choose("Pure", 1);
            session.Run("type Canvas/Menus/Product/Basic/Item0/Field 10000");
            // 10000 becomes two halves of 5000 at 0 and 5; Building3 is left unused, and the
            // filler sits at 10.
            Assert.Equal(new[] { 0f, 5f, 10f }, new[] { Z("Building1"), Z("Building2"), Z("Building4") });
            Assert.False(Player.Find("MyHomeController/MyHome/Buildings/Building3").activeSelf);
            Assert.Equal(-5f, Player.Find("MyHomeController/MyHome/Buildings").transform.localPosition.z, 3);
        }
    }

    [Fact]
    public void DecorationsAreAddedHandledAndDeleted()
    {
        using (Session session = new Session())
        {
            session.Choose("Terrazza", 1);
            MyHome myHome = ProjectController.Instance.actualProject.myHome;
            session.Run("click Canvas/Menus/Tabs/ShowMyHome", "click Canvas/Menus/Tabs/MyHome", "click " + House + "Item4/Press", "click Canvas/DecoUI/Decorations/Table");

            Decoration table = myHome.decos.Single();
            Assert.Equal(1, table.type);
            Assert.NotNull(Player.Find("MyHomeController/MyHome/Decorations/DecoHandler(Clone)/Holder/Table(Clone)"));

            session.Run("click " + Handles + "Away", "click " + Handles + "Right", "click " + Handles + "TurnLeft", "click " + Handles + "Bigger");
            // pos is in millimetres: the handler's world x of 4.25 m matches pos.x of 4250.
            Assert.Equal(new Vector3Int(4250, 0, 250), table.pos);
            Assert.Equal(345, table.angle);
            Assert.Equal(1100, table.scale);
            Transform handler = Player.Find("MyHomeController/MyHome/Decorations/DecoHandler(Clone)").transform;
            Assert.Equal(4.25f, handler.position.x, 3);

            // A second decoration, deleted again: the list keeps the first.
            session.Run("click " + House + "Item4/Press", "click Canvas/DecoUI/Decorations/Plant", "click " + Handles.Replace("(Clone)", "(Clone)#2") + "Delete", "frames 1");
            Assert.Equal(new[] { 1 }, myHome.decos.Select(d => d.type));
            Assert.Equal(1, Player.Find("MyHomeController/MyHome/Decorations").transform.childCount);

            // Hiding and showing the house keeps each decoration once.
            session.Run("click Canvas/Menus/Tabs/ShowMyHome", "click Canvas/Menus/Tabs/ShowMyHome");
            // Showing the house again does not add a second handler for the decoration that was
            // kept.
            Assert.Equal(1, Player.Find("MyHomeController/MyHome/Decorations").transform.childCount);
        }
    }

    [Fact]
    public void ArtaresStandsFreeOrAgainstTheBuilding()
    {
        using (Session session = new Session())
        {
            Terrazza terrazza = session.Choose("Artares", 1);
            MyHome myHome = ProjectController.Instance.actualProject.myHome;
            // By default this product stands free: hide is available and selected, and the
            // building segment is hidden.
            Assert.True(myHome.hide.available && myHome.hide.selected);
            Assert.False(MyHomeController.Instance.BuildingSystems[1].Building.gameObject.activeSelf);

            // Item 15 is switched off and then item 16 is pressed, which turns the product by 90
            // degrees.
            session.Run("toggle Canvas/Menus/Product/Basic/Item15/Check off", "click Canvas/Menus/Product/Basic/Item16/Press");

            // Turned by 90 degrees, side 2 stands at the building: its pillars go and its wall with them.
            Assert.False(myHome.hide.selected);
            Assert.Equal(90, terrazza.rotation);
            // The y of side 2's wall vector drops to 0, and both pillars on that side are marked
            // hidden.
            Assert.Equal(0, terrazza.walls[2].vector.y);
            Assert.Equal(new[] { true, true }, TerrazzaController.Instance.actualTerrazzas.hiddenPillars[2]);
            Assert.True(MyHomeController.Instance.BuildingSystems[1].Building.gameObject.activeSelf);
            // The blade roof shows its top cover on side 2.
            Assert.True(TerrazzaController.Instance.actualTerrazzas.BladeRoofScript.TopCovers[2].activeSelf);
            Assert.True(Player.Find(House + "Item0").activeSelf);
        }
    }
}
