/*
 * Tests of the product catalogue: starting a product line fills the product scroller with group
 * and product clones built from TerrazzaController's Terrazzas array, TerrazzasStart can also be
 * called with a category number directly, and clicking a product makes it the project's terrace
 * and loads its model. Each test opens its own Session and reads the screen through Player.Find
 * and Session.Get.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CatalogueTests
{
    private const string Groups = "Canvas/ProductsUI/ProductScroller/Groups";

    /// <summary>
    /// Reads one text child of every product under path, naming the products UIProduct(Clone)#1 up
    /// to #childCount; it relies on every child there being a product clone.
    /// </summary>
    private static string[] Texts(string path, string child)
    {
        Transform products = Player.Find(path).transform;
        return Enumerable.Range(1, products.childCount)
            .Select(i => Player.Find(path + "/UIProduct(Clone)#" + i + "/" + child).GetComponent<Text>().text)
            .ToArray();
    }

    [Fact]
    public void ProductLineListsItsGroupsAndProducts()
    {
        using (Session session = new Session())
        {
            session.Run("click Canvas/StartMenu/Terrazza");

            Assert.True(Player.Find("Canvas/ProductsUI").activeSelf);
            Assert.False(Player.Find("Canvas/StartMenu").activeSelf);
            Assert.Equal("Terrazza Plus", session.Get<Text>(Groups + "/UIGroup(Clone)#2/Name").text);
            Assert.Equal(new[] { "Type A pent roof", "Type A with offset eaves", "Type A with wall offset", "Type A with balcony cutout" },
                Texts(Groups + "/UIGroup(Clone)/Products", "Name"));
            // The second group's Index labels read 10 to 12.
            Assert.Equal(new[] { "10", "11", "12" }, Texts(Groups + "/UIGroup(Clone)#2/Products", "Index"));
            Assert.Equal("TerrazzaIcons[11]", session.Get<Image>(Groups + "/UIGroup(Clone)#2/Products/UIProduct(Clone)#3/Icon").sprite.name);
        }
    }

    [Fact]
    public void EachProductLineBuildsItsOwnProducts()
    {
        using (Session session = new Session())
        {
            session.Run("click Canvas/StartMenu/Sempra");
            // In the Sempra line the products at positions 0 to 3 and 9 to 11 of the array all
            // carry category 1.
            Assert.All(new[] { 0, 1, 2, 3, 9, 10, 11 }, i => Assert.Equal(1, TerrazzaController.Instance.Terrazzas[i].cat));
            Assert.Equal("Sempra Plus", session.Get<Text>(Groups + "/UIGroup(Clone)#2/Name").text);

            TerrazzaController.Instance.TerrazzasStart(2);
            // The list is read after one frame has run, and then holds Pure alone.
            session.Run("frames 1");
            Assert.Equal(new[] { "Pure" }, Texts(Groups + "/UIGroup(Clone)/Products", "Name"));

            TerrazzaController.Instance.TerrazzasStart(5);
            // Single throws unless category 5 built exactly one product.
            Assert.Equal(5, TerrazzaController.Instance.Terrazzas.Single().cat);
        }
    }

    [Fact]
    public void CategoriesThreeAndFourBuildNoProducts()
    {
        using (Session session = new Session())
        {
            TerrazzaController.Instance.TerrazzasStart(3);
            TerrazzaController.Instance.TerrazzasStart(4);
            session.Run("frames 1");

            // Starting category 3 and then 4 leaves no product array and, after a frame, no group
            // in the scroller.
            Assert.Null(TerrazzaController.Instance.Terrazzas);
            Assert.Equal(0, Player.Find(Groups).transform.childCount);
        }
    }

    [Fact]
    public void ChoosingATerraceOpensItsModel()
    {
        using (Session session = new Session())
        {
            session.Run("click Canvas/StartMenu/Terrazza", "click " + Groups + "/UIGroup(Clone)#2/Products/UIProduct(Clone)#2");

            Project project = ProjectController.Instance.actualProject;
            Assert.True(ProjectController.Instance.isTerrazza);
            Assert.Null(project.awning);
            // The second product of the second group shows "11" on its label, yet its index is 10,
            // and its model object is named Terrazza10(Clone).
            Assert.Equal(10, project.terrazza.index);
            Assert.Equal("typeAPentRoofWallOffset", project.terrazza.key);
            Assert.Equal(1, project.terrazza.model.index);
            Assert.Equal(2, project.terrazza.widths.Length);
            Assert.False(Player.Find("Canvas/ProductsUI").activeSelf);

            Terrazzas model = session.Get<Terrazzas>("TerrazzaController/Terrazza10(Clone)");
            Assert.Same(model, TerrazzaController.Instance.actualTerrazzas);
            // The project command returns the project as JSON text holding the chosen key.
            Assert.Contains("\"key\": \"typeAPentRoofWallOffset\"", session.Run("project"));
        }
    }

    [Fact]
    public void PlusProductsAreIndependentCopies()
    {
        using (Session session = new Session())
        {
            session.Run("click Canvas/StartMenu/Terrazza");
            Terrazza[] terraces = TerrazzaController.Instance.Terrazzas;

            // Editing the plus product at position 9 must leave the first product's width 4000,
            // pillar count -1 and model index 0, so the two share neither width vectors nor pillar
            // sets.
            terraces[9].widths[0].vector.z = 5000;
            terraces[9].terrazzaPillars.pillarSets[0].count.vector.z = 3;

            Assert.Equal(4000, terraces[0].widths[0].vector.z);
            Assert.Equal(-1, terraces[0].terrazzaPillars.pillarSets[0].count.vector.z);
            Assert.Equal(0, terraces[0].model.index);
        }
    }
}
