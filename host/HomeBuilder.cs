// The host's My Home scene: the row of house segments along the product, its wall, ground and
// window materials with their texture groups, the sun, the decorations and their menus.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the My Home objects and menus in code and sets the references MyHomeController and its
/// helpers read. Each name array below fixes the index order of the arrays built from it.
/// </summary>
public static class HomeBuilder
{
    /// <summary>
    /// Each group becomes a TextureGroup of three textures named after it. Brick gives Brick1 to
    /// Brick3, at index 1 of WallTextures.
    /// </summary>
    private static readonly string[] wallGroups = { "Plaster", "Brick" };
    private static readonly string[] groundGroups = { "Grass", "Stone", "Wood" };
    private static readonly string[] decorations = { "Plant", "Table", "Lounger" };
    /// <summary>
    /// BuildingSystems has segments + 2 entries. With 3 segments that is five, Building0 to
    /// Building4, and only 1 to 3 have windows.
    /// </summary>
    private const int segments = 3;
    /// <summary>
    /// Each house segment gets this many window frames and as many sliding-door frames.
    /// </summary>
    private const int frames = 6;

    /// <summary>MyHomeController with everything it sets; ground is the stage's ground material.</summary>
    public static MyHomeController MyHome(GameObject root, GameObject canvas, GameObject prefabs, Camera eye, Material ground)
    {
        MyHomeController home = root.AddComponent<MyHomeController>();
        GameObject objects = SceneBuilder.Child(root, "MyHome");
        home.MyHomeObjects = objects;
        home.DecoObjectsParent = SceneBuilder.Child(objects, "Decorations").transform;
        home.BuildingWallMaterial = SceneBuilder.Material("BuildingWall");
        home.WindowMaterial = SceneBuilder.Material("Window");
        // The ground material is the stage's own object, so the segments' ground parts share it
        // with the stage.
        home.GroundMaterial = ground;
        home.WallTextures = wallGroups.Select(g => Textures(g)).ToArray();
        home.GroundTextures = groundGroups.Select(g => Textures(g)).ToArray();

        GameObject row = SceneBuilder.Child(objects, "Buildings");
        home.BuildingRoot = row.transform;
        // The check i > 0 && i <= segments leaves the first and last entries, 0 and 4, without
        // windows.
        home.BuildingSystems = Enumerable.Range(0, segments + 2)
            .Select(i => Building(row, "Building" + i, i > 0 && i <= segments, home)).ToArray();

        GameObject sun = SceneBuilder.Child(root, "Sun");
        home.SunTransform = sun.transform;
        home.SunLight = sun.AddComponent<Light>();
        home.AmbientDay = new Color(0.8f, 0.8f, 0.8f);
        home.AmbientNight = new Color(0.1f, 0.1f, 0.2f);
        home.MainEye = eye;

        // DecoObjects and DecoIcons come from the same names, so index i names the same decoration
        // in both. The objects are children of prefabs.
        home.DecoObjects = decorations.Select(d => SceneBuilder.Child(prefabs, d).transform).ToArray();
        home.DecoIcons = decorations.Select(d => (Texture)new Texture2D(256, 256) { name = d }).ToArray();
        home.DecoHandlerPrefab = DecoHandler(prefabs).transform;

        SelectMenu textures = SceneBuilder.UI(canvas, "WallGroundUI").AddComponent<SelectMenu>();
        textures.transform.localPosition = new Vector3(760, 0, 0);
        textures.Title = SceneBuilder.Label(textures.gameObject, "Title", null).GetComponent<LanguageEntry>();
        GameObject items = SceneBuilder.UI(textures.gameObject, "Textures");
        items.AddComponent<GridLayoutGroup>().cellSize = new Vector2(180, 180);
        textures.ItemParent = (RectTransform)items.transform;
        // The template item is inactive and sits beside the Textures grid, not in it, so it is not
        // laid out as an item.
        GameObject item = SceneBuilder.UI(textures.gameObject, "Texture");
        item.SetActive(false);
        item.AddComponent<Button>();
        item.AddComponent<RawImage>();
        textures.ItemPrefab = (RectTransform)item.transform;
        // The texture menu and the decoration menu both start inactive.
        textures.gameObject.SetActive(false);
        PanelBuilder.Close(textures.gameObject);
        home.WallGroundUI = textures;
        home.DecoUI = SceneBuilder.UI(canvas, "DecoUI");
        home.DecoUI.SetActive(false);
        PanelBuilder.Close(home.DecoUI);
        GameObject decoParent = SceneBuilder.UI(home.DecoUI, "Decorations");
        decoParent.AddComponent<GridLayoutGroup>().cellSize = new Vector2(180, 180);
        home.DecoParent = (RectTransform)decoParent.transform;
        // The decoration button is built under prefabs. Its AddDecoButton points at the Button and
        // RawImage on the same object.
        GameObject decoButton = SceneBuilder.UI(prefabs, "DecoButton");
        AddDecoButton add = decoButton.AddComponent<AddDecoButton>();
        add.AddButton = decoButton.AddComponent<Button>();
        add.Icon = decoButton.AddComponent<RawImage>();
        home.DecoPrefab = (RectTransform)decoButton.transform;
        return home;
    }

    /// <summary>
    /// A decoration's handler: what ClickObject hits to bring its handles up, the holder of the
    /// decoration's object, and the handle buttons.
    /// </summary>
    private static DecoHandler DecoHandler(GameObject prefabs)
    {
        GameObject go = SceneBuilder.Child(prefabs, "DecoHandler");
        // The handler's object sits on DecoLayer and has a BoxCollider, so a hit on layer 11 can
        // find it.
        go.layer = DecoLayer;
        go.AddComponent<BoxCollider>();
        DecoHandler handler = go.AddComponent<DecoHandler>();
        handler.Holder = SceneBuilder.Child(go, "Holder").transform;
        handler.Handles = SceneBuilder.Child(go, "Handles");
        (string name, string method, int argument)[] handles =
        {
            ("Away", nameof(global::DecoHandler.Move), 0), ("Towards", nameof(global::DecoHandler.Move), 1),
            ("Right", nameof(global::DecoHandler.Move), 2), ("Left", nameof(global::DecoHandler.Move), 3),
            ("TurnRight", nameof(global::DecoHandler.Turn), 1), ("TurnLeft", nameof(global::DecoHandler.Turn), -1),
            ("Bigger", nameof(global::DecoHandler.Scale), 1), ("Smaller", nameof(global::DecoHandler.Scale), -1)
        };
        // Each handle is a child button that calls the named method with its argument: Move with 0
        // to 3 for Away, Towards, Right and Left; Turn with 1 or -1; Scale with 1 or -1. The names
        // come from nameof, so renaming a method breaks the build here.
        foreach ((string name, string method, int argument) in handles)
        {
            SceneBuilder.Child(handler.Handles, name).AddComponent<Button>().onClick.AddPersistentListener(handler, method, argument);
        }
        // Delete takes no argument, so it is added apart from the argument handles.
        SceneBuilder.Child(handler.Handles, "Delete").AddComponent<Button>().onClick.AddPersistentListener(handler, nameof(global::DecoHandler.Delete));
        return handler;
    }

    /// <summary>The My Home panel: a row for each setting of the house.</summary>
    public static MyHomeInspector Inspector(InspectorSwitcher switcher)
    {
        MyHomeInspector inspector = switcher.gameObject.AddComponent<MyHomeInspector>();
        inspector.InspectorSwitcherScript = switcher;
        // Contents[0] must exist; its panel gets seven item rows.
        inspector.MyHomeItems = PanelBuilder.Items(switcher.Contents[0], 7);
        return inspector;
    }

    /// <summary>The layer of what ClickObject hits to pick a decoration.</summary>
    public const int DecoLayer = 11;

    /// <summary>The reflection probe that the sun's light sets.</summary>
    public static void Quality(GameObject root)
    {
        // The QualityManager and the reflection probe it sets are on the same root object.
        root.AddComponent<QualityManager>().Probe = root.AddComponent<ReflectionProbe>();
    }

    /// <summary>
    /// A house segment: the house set back by its depth, its wall parts stretched over depth and
    /// width, the ground before and behind it, and for the segments the window or sliding-door
    /// frames of 1.5 m between two outer walls.
    /// </summary>
    private static BuildingSystem Building(GameObject row, string name, bool windows, MyHomeController home)
    {
        GameObject go = SceneBuilder.Child(row, name);
        BuildingSystem building = go.AddComponent<BuildingSystem>();
        building.hasWindows = windows;
        building.Building = SceneBuilder.Child(go, "House").transform;
        // The side wall and the front wall are separate entries, in Scalers and OffsetScalers, and
        // both use the shared wall material.
        building.Scalers = new[] { SceneBuilder.Part(building.Building.gameObject, "Wall", home.BuildingWallMaterial) };
        building.OffsetScalers = new[] { SceneBuilder.Part(building.Building.gameObject, "FrontWall", home.BuildingWallMaterial) };
        building.GroundPlus = SceneBuilder.Part(go, "GroundFront", home.GroundMaterial);
        building.GroundMinus = SceneBuilder.Part(go, "GroundBehind", home.GroundMaterial);
        building.OuterWalls = new[] { SceneBuilder.Part(building.Building.gameObject, "OuterWall0", home.BuildingWallMaterial), SceneBuilder.Part(building.Building.gameObject, "OuterWall1", home.BuildingWallMaterial) };
        // Every segment, the end pieces included, gets Window0 to Window5 and Slidedoor0 to
        // Slidedoor5 with the window material. Only hasWindows differs between segments.
        building.WindowDoors = Enumerable.Range(0, frames).Select(i => SceneBuilder.Part(building.Building.gameObject, "Window" + i, home.WindowMaterial)).ToArray();
        building.Slidedoors = Enumerable.Range(0, frames).Select(i => SceneBuilder.Part(building.Building.gameObject, "Slidedoor" + i, home.WindowMaterial)).ToArray();
        return building;
    }

    private static TextureGroup Textures(string group)
    {
        // Textures are numbered from 1, so a group gives group1 to group3, each 256 by 256.
        return new TextureGroup { textures = Enumerable.Range(1, 3).Select(i => (Texture)new Texture2D(256, 256) { name = group + i }).ToArray() };
    }
}
