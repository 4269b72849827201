/*
 * Writes projects as JSON into a projects folder under the persistent data path. Fresh sessions
 * then check that the start menu lists and reopens them with their product, measures, colours,
 * fabrics and decorations. The picture-mode test checks that the camera rig follows pointer drags
 * and that its pose is stored on the PictureComposer. Tests that write to the folder clear it
 * before and after, and their sessions run in order, each reading what the previous one saved.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Saved projects on the start screen, and picture mode.</summary>
public class ProjectTests
{
    /// <summary>
    /// Save and Clear share this folder, and the start menu lists the projects the tests save here.
    /// </summary>
    private static readonly string folder = Path.Combine(Application.persistentDataPath, "projects");

    /// <summary>Saves the project as the `project` command prints it, with a name and a date.</summary>
    private static void Save(string file, string name, string date)
    {
        // The name and date are set on the live project before it is written, so they stay on it
        // for the rest of the session.
        Project project = ProjectController.Instance.actualProject;
        project.name = name;
        project.date = date;
        // CreateDirectory does nothing when the folder exists, so every save can call it.
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, file), JsonConvert.SerializeObject(project, Formatting.Indented));
    }

    private static void Clear()
    {
        if (Directory.Exists(folder))
        {
            // The recursive delete removes the saved files together with the folder.
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void SavedProjectsAreListedAndReopened()
    {
        Clear();
        using (Session session = new Session())
        {
            // A terrace volant as the catalogue builds an awning's.
            session.Choose("Terrazza", 3).addOns.volant = new AwningVolant { available = true, plus = true, allowedTypes = new[] { 0, 1, 2, 3, 4, 5 }, inOut = 200, possibleExt = new[] { 200, 300, 1500 }, fabric = "301 white", tiling = 50 };
            session.Run("type Canvas/Menus/Product/Basic/Item0/Field 3500", "click Canvas/Menus/Tabs/MyHome", "click Canvas/Menus/MyHome/House/Item4/Press", "click Canvas/DecoUI/Decorations/Plant");
            Save("a.json", "Garden", "2026-12-14_10-30");
        }
        using (Session session = new Session())
        {
            // UIProduct(Clone)#2 picks the second product card in the first awning group.
            session.Run("click Canvas/StartMenu/Awnings", "click Canvas/ProductsUI/ProductScroller/Groups/UIGroup(Clone)/Products/UIProduct(Clone)#2");
            session.Run("click Canvas/Menus/Awning/Awning/Item0/Press", "frames 3", "click Canvas/ColorUI/Scroller/Groups/frameColors/Items/RAL 7016");
            Save("b.json", "Balcony", "2026-11-02_08-00");
        }
        using (Session session = new Session())
        {
            // The name and date are joined by a newline; the time after the underscore is left
            // out.
            Assert.Equal("Garden\n2026-12-14", session.Get<Text>("Canvas/StartMenu/Projects/UIProject(Clone)/Name").text);
            Assert.False(Player.Find("Canvas/StartMenu/Projects/UIProject(Clone)/Selected").activeSelf);
            // With actualLng set to 1 and the list rebuilt, the date reads day.month.year; one
            // frame passes before the text is read.
            LanguageController.Instance.actualLng = 1;
            ProjectController.Instance.ListProjects();
            session.Run("frames 1");
            Assert.Equal("Balcony\n02.11.2026", session.Get<Text>("Canvas/StartMenu/Projects/UIProject(Clone)#2/Name").text);

            session.Run("click Canvas/StartMenu/Projects/UIProject(Clone)#2");
            Assert.False(Player.Find("Canvas/StartMenu").activeSelf);
            Assert.False(ProjectController.Instance.isTerrazza);
            // 56, 62 and 66 over 255 give the frame colour picked in the second session.
            Assert.Equal(new Color(56 / 255f, 62 / 255f, 66 / 255f), ProjectController.Instance.MetalMaterial.color);
            Assert.NotNull(AwningsController.Instance.actualAwnings);
            // Its volant is not plus: the fabric loads all the same, front and back.
            Renderer[] fabric = { ColorFabricController.Instance.FrontFabric, ColorFabricController.Instance.BackFabric };
            // The ?. operator turns a missing texture into null in the list, so a failed load
            // shows up as a mismatch rather than an exception.
            Assert.Equal(new[] { "301 white", "301 white back" }, fabric.Select(r => r.sharedMaterial.mainTexture?.name));
        }
        using (Session session = new Session())
        {
            session.Run("click Canvas/StartMenu/Projects/UIProject(Clone)");
            Terrazza terrazza = ProjectController.Instance.actualProject.terrazza;
            Assert.Equal(3500, terrazza.widths[0].vector.z);
            // The reopened width of 3500 puts the second bay at 3.5 m.
            Assert.Equal(3.5f, TerrazzaController.Instance.actualTerrazzas.Systems[1].transform.localPosition.z, 3);
            // The vertical fabric's texture name matches the value stored in the project.
            Assert.Equal(terrazza.shadowing.verticalFabric.fabric, ProjectController.Instance.VerticalMaterials[0].mainTexture.name);
            session.Run("click Canvas/Menus/Product/Headers/AddOns", "click Canvas/Menus/Product/AddOns/Item18/Press");
            // The sixth volant button is active, matching the six allowedTypes given before
            // saving.
            Assert.True(Player.Find("Canvas/VolantUI/Volants/VolantButton(Clone)#6").activeSelf);

            // The saved decoration comes back with the house; picked in the view (ClickObject sends
            // it "Switch"), it can be deleted again.
            session.Run("click Canvas/Menus/Tabs/ShowMyHome");
            Player.Find("MyHomeController/MyHome/Decorations/DecoHandler(Clone)").SendMessage("Switch");
            session.Run("click MyHomeController/MyHome/Decorations/DecoHandler(Clone)/Handles/Delete");
            // Deleting the only decoration leaves decos null rather than an empty list.
            Assert.Null(ProjectController.Instance.actualProject.myHome.decos);
        }
        Clear();
    }

    [Fact]
    public void StartTabClosesTheProductAndListsTheProjectsAnew()
    {
        Clear();
        using (Session session = new Session())
        {
            session.Choose("Terrazza", 1);
            Save("c.json", "Terrace", "2026-12-14_12-00");
            // The pillar panel turns the camera, the picture mode moves its rig; a menu is left open.
            session.Run("click Canvas/Menus/Product/Headers/Pillars", "click Canvas/Menus/Product/Pillars/Item6/Press", "click Canvas/PillarUI/Close",
                "click Canvas/Menus/Tabs/Picture", "click Canvas/PictureUI/Near", "pointer 960 500", "press", "pointer 960 580", "release",
                "click Canvas/Menus/Tabs/ShowMyHome", "click Canvas/Menus/Tabs/MyHome", "click Canvas/Menus/MyHome/House/Item4/Press", "click Canvas/DecoUI/Decorations/Plant",
                "click Canvas/Menus/MyHome/House/Item2/Press", "frames 3", "click Canvas/Menus/Tabs/Start");

            // The Start tab closes every panel, hides the house and resets the picture eye to (12,
            // 5, 0); it also removes the product and decoration objects.
            Assert.True(Player.Find("Canvas/StartMenu").activeSelf);
            Assert.False(Player.Find("Canvas/Menus/Tabs").activeSelf || Player.Find("Canvas/Menus/MyHome").activeSelf || Player.Find("MyHomeController/MyHome").activeSelf
                || Player.Find("Canvas/ColorUI").activeSelf || Player.Find("Canvas/PictureUI").activeSelf);
            Assert.Equal(new Vector3(12, 5, 0), Player.Find("PictureCam/MainEye").transform.position);
            Assert.Equal(0, TerrazzaController.Instance.transform.childCount + Player.Find("MyHomeController/MyHome/Decorations").transform.childCount);
            // The listing is rebuilt from the folder, so the project saved in this session shows
            // at once.
            Assert.Equal("Terrace\n2026-12-14", session.Get<Text>("Canvas/StartMenu/Projects/UIProject(Clone)/Name").text);

            // Another product opens from there, and after it the saved project.
            Assert.Equal(1, session.Choose("Sempra", 2).cat);
            Assert.Equal(1, TerrazzaController.Instance.transform.childCount);
            // An awning's measures go with it.
            session.Run("click Canvas/Menus/Tabs/Start", "click Canvas/StartMenu/Awnings", "click Canvas/ProductsUI/ProductScroller/Groups/UIGroup(Clone)/Products/UIProduct(Clone)#1",
                "click Canvas/Menus/Tabs/Start", "click Canvas/StartMenu/Projects/UIProject(Clone)");
            Assert.Equal(0, ProjectController.Instance.actualProject.terrazza.cat);
            Assert.Equal(1, TerrazzaController.Instance.transform.childCount);
            // The awning's width text is empty after the terrace project opens.
            Assert.Equal("", session.Get<Text>("Canvas/Dimensions/Width").text);
        }
        Clear();
    }

    [Fact]
    public void PictureCameraFollowsTheDragAndKeepsThePose()
    {
        using (Session session = new Session())
        {
            session.Choose("Terrazza", 1);
            // The picture mode moves the rig that holds the camera.
            Transform eye = Player.Find("PictureCam").transform;
            session.Run("click Canvas/Menus/Tabs/Picture", "click Canvas/PictureUI/Near");
            // x is taken after Near is clicked, so the drag is measured from that position.
            float x = eye.position.x;

            session.Run("pointer 960 500", "press", "pointer 960 540", "pointer 960 580", "release");
            // The drag from y 500 to 580 is expected to move the rig 8 m in −x, clamped to the
            // range −8 to 50.
            Assert.Equal(Mathf.Clamp(x - 8, -8, 50), eye.position.x, 2);
            // The composition stores the position in millimetres, as whole numbers.
            Assert.Equal(Vector3Int.RoundToInt(eye.position * 1000), PictureComposer.Instance.actualComp.pos);

            session.Run("click Canvas/PictureUI/Rotate", "press", "pointer 1010 580", "release");
            Assert.NotEqual(Vector3Int.zero, PictureComposer.Instance.actualComp.rot);
            // Rotation is stored the same way, as local Euler angles times 1000.
            Assert.Equal(Vector3Int.RoundToInt(eye.localEulerAngles * 1000), PictureComposer.Instance.actualComp.rot);

            // Reset brings the camera back to where the scene has it, before the product.
            session.Run("click Canvas/PictureUI/Reset");
            // The eye returns to (12, 5, 0), the same pose the Start tab gives.
            Assert.Equal(new Vector3(12, 5, 0), Player.Find("PictureCam/MainEye").transform.position);
        }
    }
}
