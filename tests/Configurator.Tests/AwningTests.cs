/*
 * Tests drive the configurator through Session.Run commands (clicks, menu choices, slider values,
 * frame waits) against scene objects found by Player.Find, then read the result off the project
 * data and the transforms of the built awning model. Each check runs in its own Session inside a
 * using block and reads state through the controllers' Instance singletons. Choose picks an awning
 * product from the start menu. Where a test edits the awning's fields directly, it calls
 * RefreshAwning(true) so the model is rebuilt from them before any assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Awnings: the choice, the model built by the awning's rules, the volant and the common menus.</summary>
public class AwningTests
{
    /// <summary>
    /// Prefix of the awning menu, whose ItemN entries are addressed by number: Item0 to Item2 open
    /// the colour, fabric and decor menus and Item3 opens the volant menu.
    /// </summary>
    private const string Panel = "Canvas/Menus/Awning/Awning/";

    /// <summary>
    /// The number after # picks that product among the like-named clones, counted from 1 as the
    /// catalogue tests' Texts helper counts them; the awning is then read back from the current
    /// project.
    /// </summary>
    private static Awning Choose(Session session, int product)
    {
        session.Run("click Canvas/StartMenu/Awnings", "click Canvas/ProductsUI/ProductScroller/Groups/UIGroup(Clone)/Products/UIProduct(Clone)#" + product);
        return ProjectController.Instance.actualProject.awning;
    }

    /// <summary>
    /// Looked up again on every call rather than kept, so it reads the variables of whatever model
    /// is current.
    /// </summary>
    private static AwningVariables Parts()
    {
        return AwningsController.Instance.actualAwnings.AwningVariablesScript;
    }

    [Fact]
    public void ChosenAwningIsBuiltByItsRules()
    {
        using (Session session = new Session())
        {
            Awning awning = Choose(session, 1);
            Assert.False(ProjectController.Instance.isTerrazza);
            Assert.Null(ProjectController.Instance.actualProject.terrazza);
            Assert.Equal("Cassette awning", awning.name);
            Assert.False(Player.Find("Canvas/Menus/Tabs/Shading").activeSelf);

            // 3 m out at 15 degrees along the curve; the roll shrinks with the extension.
            Transform model = AwningsController.Instance.actualAwnings.transform;
            Assert.Equal(new Vector3(0, 2.5f, -2), model.localPosition);
            Assert.Equal(3f, Parts().MoveDepthParts[0].localPosition.x, 3);
            // Worked: 3 / 3.5 * 0.7 is 0.6, so the roll's x scale must be 0.4.
            Assert.Equal(1 - 3f / 3.5f * 0.7f, Parts().FabricRoll.localScale.x, 3);
            // Consoles at least 2000 apart: two over 4000.
            Assert.Equal(new[] { 1.333f, 2.667f }, Parts().CenterParts.Where(c => c.gameObject.activeSelf).Select(c => (float)System.Math.Round(c.localPosition.z, 3)));
            // Eight lights are switched on; the count looks at each child's own active flag.
            Assert.Equal(8, Enumerable.Range(0, Parts().LedParent.childCount).Count(i => Parts().LedParent.GetChild(i).gameObject.activeSelf));
            // The spots lie within the width, 0.25 m in from each edge; the front shows its plain bar only.
            Assert.Equal(1.75f, Parts().LedParent.GetChild(7).position.z, 3);
            Assert.Equal(new[] { true, false, false }, Parts().Variants.Select(v => v.Parts[0].activeInHierarchy));
            // The label shows the depth in whole millimetres, so a depth of 3 would read "3000
            // mm".
            Assert.Equal((int)(awning.depth * 1000) + " mm", Player.Find("Canvas/Dimensions/Depth").GetComponent<UnityEngine.UI.Text>().text);

            // The elbow stands out of the line from wall to front: c = 0.51 * 3 m, half the span 1.5 m.
            AwningsArm arm = AwningsController.Instance.actualAwnings.LeftArms[0];
            // Worked: 1.53² - 1.5² = 2.3409 - 2.25 = 0.0909, whose root, about 0.30, is checked to
            // two places.
            Assert.Equal(Mathf.Sqrt(1.53f * 1.53f - 1.5f * 1.5f), arm.CenterConnectorBack.localPosition.z, 2);
        }
        using (Session session = new Session())
        {
            // The awning with variants shows the variant of its type: type 2 the wall profile alone.
            Choose(session, 4).type = 2;
            ProjectController.Instance.RefreshAwning(true);
            // Of the three variants only the third, for type 2, has its first part active in the
            // hierarchy.
            Assert.Equal(new[] { false, false, true }, Parts().Variants.Select(v => v.Parts[0].activeInHierarchy));
        }
    }

    [Fact]
    public void WideAwningsTakeASecondPairOfArmsAndMoreConsoles()
    {
        using (Session session = new Session())
        {
            Awning awning = Choose(session, 2);
            Awnings model = AwningsController.Instance.actualAwnings;
            // Before widening, the second left arm is inactive; the assertions below check what
            // the wider awning switches on.
            Assert.False(model.LeftArms[1].gameObject.activeInHierarchy);

            awning.width.z = 6500;
            ProjectController.Instance.RefreshAwning(true);

            Assert.True(model.CoupleArms.gameObject.activeSelf);
            // An arm at each edge, the coupled pair in the middle: the elbows 0.3 m in from where each arm starts.
            Assert.Equal(new[] { -2.95, -0.3, 0.3, 2.95 }, model.LeftArms.Concat(model.RightArms).Select(a => System.Math.Round(a.CenterConnectorBack.position.z, 2)).OrderBy(z => z));
            Assert.Equal(3.25f, model.CoupleArms.localPosition.z, 3);
            Assert.Equal(-3.25f, model.RightArms[0].transform.localPosition.z, 3);
            // Three consoles show at 6500, against two in the first test.
            Assert.Equal(3, Parts().CenterParts.Count(c => c.gameObject.activeSelf));

            // Awning 5 never takes a second pair.
            session.Run("click Canvas/Menus/Tabs/Product");
        }
        using (Session session = new Session())
        {
            // A separate session, so awning 2's widened model plays no part.
            Awning awning = Choose(session, 5);
            awning.width.z = 6500;
            ProjectController.Instance.RefreshAwning(true);
            Assert.False(AwningsController.Instance.actualAwnings.CoupleArms.gameObject.activeSelf);
        }
    }

    [Fact]
    public void VolantTypeHeightAndReach()
    {
        using (Session session = new Session())
        {
            Awning awning = Choose(session, 1);
            // The sixth volant button sets volant type 5, one below its place in the list.
            session.Run("click " + Panel + "Item3/Press", "click Canvas/VolantUI/Volants/VolantButton(Clone)#6");

            Assert.Equal(5, awning.volant.type);
            // Choosing a volant closes the volant menu.
            Assert.False(Player.Find("Canvas/VolantUI").activeSelf);
            VolantPlusSetter plus = Parts().VolantPlusSetters[0];
            Assert.True(plus.VolantPlus.gameObject.activeInHierarchy);
            Assert.True(Parts().LedParent.gameObject.activeInHierarchy);
            Assert.Equal(0.2f, plus.VolantPlus.localScale.y, 3);

            // Choice 2 sets the extension to 2 and the slider writes 900 straight into inOut; the
            // plus volant's y scale follows as 900 / 1000 = 0.9 and its bar drops by the same 0.9.
            session.Run("choose " + Panel + "Item5/Choice 2", "slide " + Panel + "Item6/Slide 900");
            Assert.Equal(2, awning.volant.ext);
            Assert.Equal(900, awning.volant.inOut);
            Assert.Equal(0.9f, plus.VolantPlus.localScale.y, 3);
            Assert.Equal(-0.9f, plus.PlusBar.localPosition.y, 3);

            session.Run("click " + Panel + "Item3/Press");
            // Reopening the menu still offers the sixth button for this awning, in contrast with
            // awning 3 below.
            Assert.True(Player.Find("Canvas/VolantUI/Volants/VolantButton(Clone)#6").activeSelf);
        }
        using (Session session = new Session())
        {
            // An awning without the plus volant is not offered it, and its model carries none.
            Choose(session, 3);
            session.Run("click " + Panel + "Item3/Press");
            Assert.False(Player.Find("Canvas/VolantUI/Volants/VolantButton(Clone)#6").activeSelf);
            session.Run("click Canvas/VolantUI/Volants/VolantButton(Clone)#3");
            // After the third volant is chosen, no VolantPlusSetter is found anywhere under the
            // model.
            Assert.Empty(AwningsController.Instance.actualAwnings.GetComponentsInChildren<VolantPlusSetter>());
        }
    }

    [Fact]
    public void ColourFabricDecorAndHouseWorkForAnAwning()
    {
        using (Session session = new Session())
        {
            Awning awning = Choose(session, 2);
            // The colour and fabric menus get three frames after opening before an item is
            // clicked, the time ColourTests shows the loading overlay lasting while a menu is
            // built.
            session.Run("click " + Panel + "Item0/Press", "frames 3", "click Canvas/ColorUI/Scroller/Groups/frameColors/Items/RAL 7016",
                "click " + Panel + "Item1/Press", "frames 3", "click Canvas/FabricUI/Scroller/Groups/awning/Items/pergotex white",
                "click " + Panel + "Item2/Press", "click Canvas/DecorUI/aluBrass");

            Assert.Equal("RAL 7016", awning.color.name);
            // RAL 7016 reaches the shared metal material as the channels 56, 62 and 66 over 255.
            Assert.Equal(new Color(56 / 255f, 62 / 255f, 66 / 255f), ProjectController.Instance.MetalMaterial.color);
            Assert.Equal("pergotex white", awning.fabric);
            Assert.Equal("pergotex white", ColorFabricController.Instance.FrontFabric.sharedMaterial.mainTexture.name);
            // The fabric reaches both the front fabric and the roll, each checked through its
            // material's main texture name.
            Assert.Equal("pergotex white", Parts().FabricRoll.GetComponent<Renderer>().sharedMaterial.mainTexture.name);
            Assert.Equal(4, awning.decor.mat);
            // aluBrass is stored as decor material 4, and the left offset takes the colour
            // HexToColor gives for 8f733e.
            Assert.Equal(ColorFabricController.Instance.HexToColor("8f733e"), Parts().LeftOffsets[0].GetComponent<Renderer>().sharedMaterial.color);

            session.Run("click Canvas/Menus/Tabs/ShowMyHome");
            // The house view activates MyHome, and its placement is checked against fixed
            // positions for building system 4 and the building root.
            Assert.True(Player.Find("MyHomeController/MyHome").activeSelf);
            Assert.Equal(4f, MyHomeController.Instance.BuildingSystems[4].transform.localPosition.z, 3);
            Assert.Equal(-2f, MyHomeController.Instance.BuildingRoot.localPosition.z, 3);
        }
    }
}
