// The host's inspector panels: the menu frame with its tabs, the terrace inspector with its
// sections and rows, and the pillar panel, built as the scene holds them.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The builders add components to newly made objects and assign those components' public fields
/// directly, so each inspector, menu or controller gets its widgets by reference. The public
/// methods take the canvas, a root or a prefab holder from the caller and return or fill what the
/// next build steps need.
/// </summary>
public static class PanelBuilder
{
    /// <summary>The panels stand at the right edge of the screen, off the 3D view in its middle.</summary>
    private static readonly Vector3 panelPosition = new Vector3(760, 0, 0);

    /// <summary>The terrace inspector's sections, in the order of its Headers and Contents.</summary>
    private static readonly string[] sections =
    {
        "Basic", "Pillars", "RoofFrames", "Colour", "Extension", "ProductModel", "Roof", "PergoTex",
        "BladeRoof", "AddOns", "Engravings", "BladeHeating", "Walls"
    };

    /// <summary>
    /// The menu frame: a tab a panel (the terrace's or the awning's, shading, under-glazing, My
    /// Home) and the button that shows My Home, hidden until a product is opened.
    /// </summary>
    public static MenuSwitcher Menus(GameObject canvas, out Button showMyHome, out Button pictureTab, out Button start)
    {
        // The terrace inspector, the other panels and the tabs are all children of this one
        // object, so they share its position.
        GameObject menus = SceneBuilder.UI(canvas, "Menus");
        menus.transform.localPosition = panelPosition;
        MenuSwitcher switcher = menus.AddComponent<MenuSwitcher>();
        GameObject tabs = SceneBuilder.UI(menus, "Tabs");
        // The terrace inspector is built first and becomes the first entry of SwitchObjects below.
        switcher.TerrazzaSwitcher = TerrazzaInspector(menus);
        switcher.AwningSwitcher = Switcher(menus, "Awning", new[] { "Awning" });
        AwningInspector awning = switcher.AwningSwitcher.gameObject.AddComponent<AwningInspector>();
        awning.InspectorSwitcherScript = switcher.AwningSwitcher;
        // Seven rows, named Item0 to Item6, go under the awning's only content.
        awning.AwningItems = Items(switcher.AwningSwitcher.Contents[0], 7);
        // AllMenus holds only the tab strip; the panels go in SwitchObjects.
        switcher.AllMenus = new[] { tabs };
        // The tab buttons must exist before SwitchObjects is built, because UbeInspector is given
        // Buttons[2], the "Ube" tab.
        switcher.Buttons = new[] { Tab(tabs, "Product"), Tab(tabs, "Shading"), Tab(tabs, "Ube"), Tab(tabs, "MyHome") };
        // SwitchObjects is index-aligned with Buttons: Product opens the terrace inspector,
        // Shading the shading inspector, Ube the under-glazing inspector and MyHome the house
        // panel.
        switcher.SwitchObjects = new[] { switcher.TerrazzaSwitcher, ShadowingInspector(menus), UbeInspector(menus, switcher.Buttons[2].gameObject), Switcher(menus, "MyHome", new[] { "House" }) };
        // SwitchObjects[3] is the "MyHome" switcher, so HomeBuilder fills that panel.
        HomeBuilder.Inspector(switcher.SwitchObjects[3]);
        // SpecialItemsItems lists the Ube tab first and then the Shading tab, the reverse of their
        // order in Buttons.
        switcher.SpecialItemsItems = new[] { switcher.Buttons[2].gameObject, switcher.Buttons[1].gameObject };
        // ShowMyHome, Picture and Start are placed under the tab strip but are not in Buttons, so
        // the switcher never pairs them with a panel; the caller receives them through the out
        // parameters.
        GameObject myHome = SceneBuilder.UI(tabs, "ShowMyHome");
        SceneBuilder.Label(myHome, "Label", "myHome");
        showMyHome = myHome.AddComponent<Button>();
        GameObject pictures = SceneBuilder.UI(tabs, "Picture");
        SceneBuilder.Label(pictures, "Label", "picture");
        pictureTab = pictures.AddComponent<Button>();
        GameObject back = SceneBuilder.UI(tabs, "Start");
        SceneBuilder.Label(back, "Label", "start");
        start = back.AddComponent<Button>();
        // The panels stay hidden until a product opens and its tab shows one.
        foreach (InspectorSwitcher panel in switcher.SwitchObjects.Append(switcher.AwningSwitcher))
        {
            // The awning switcher is appended because it is not one of the four SwitchObjects.
            panel.gameObject.SetActive(false);
        }
        // An empty array, not null, so the switcher has a valid checkmark list with no entries.
        switcher.Checkmarks = new GameObject[0];
        switcher.OnColor = Color.white;
        switcher.OffColor = new Color(0.5f, 0.5f, 0.5f);
        return switcher;
    }

    /// <summary>The terrace inspector: a header and a content a section, with the rows each section handles.</summary>
    private static InspectorSwitcher TerrazzaInspector(GameObject menus)
    {
        // The switcher is named "Product", the same name as its tab, under the Menus object.
        InspectorSwitcher switcher = Switcher(menus, "Product", sections);
        TerrazzaInspector inspector = switcher.gameObject.AddComponent<TerrazzaInspector>();
        inspector.InspectorSwitcherScript = switcher;
        // Headers are stored as the header buttons' GameObjects, in section order.
        inspector.Headers = switcher.Headers.Select(h => h.gameObject).ToArray();
        inspector.Contents = switcher.Contents;
        inspector.BasicItems = Items(switcher.Contents[0], 17);
        inspector.PillarItems = Items(switcher.Contents[1], 7);
        inspector.RoofframeItems = Items(switcher.Contents[2], 3);
        // The Colour section has a single row, kept as one item rather than an array.
        inspector.ColorItem = Items(switcher.Contents[3], 1)[0];
        inspector.ExtensionItems = Items(switcher.Contents[4], 1);
        inspector.ProductModelItems = Items(switcher.Contents[5], 2);
        inspector.RoofItems = Items(switcher.Contents[6], 2);
        inspector.PergoTexItems = Items(switcher.Contents[7], 7);
        inspector.BladeRoofItems = Items(switcher.Contents[8], 3);
        inspector.AddOnItems = Items(switcher.Contents[9], 41);
        inspector.BladeHeatingItems = Items(switcher.Contents[11], 5);
        inspector.WallItems = Items(switcher.Contents[12], 4);
        return switcher;
    }

    /// <summary>The shading inspector: verticals, PlazaViva, subs, tops, roof and Artares' four sides.</summary>
    private static InspectorSwitcher ShadowingInspector(GameObject menus)
    {
        InspectorSwitcher switcher = Switcher(menus, "Shading", new[] { "Verticals", "PlazaViva", "Subs", "Tops", "Roof", "Sides" });
        ShadowingInspector inspector = switcher.gameObject.AddComponent<ShadowingInspector>();
        inspector.InspectorSwitcherScript = switcher;
        inspector.Headers = switcher.Headers.Select(h => h.gameObject).ToArray();
        inspector.Contents = switcher.Contents;
        inspector.VerticalItems = Items(switcher.Contents[0], 12);
        inspector.PlazaVivaItems = Items(switcher.Contents[1], 6);
        inspector.SubItems = Items(switcher.Contents[2], 13);
        inspector.TopItems = Items(switcher.Contents[3], 10);
        inspector.RoofItems = Items(switcher.Contents[4], 11);
        // Range(0, 4) builds four children, Side0 to Side3, under the Sides content, each with two
        // rows (Item0 and Item1).
        inspector.SideItems = Enumerable.Range(0, 4).Select(i => new InspectorItems { sideItems = Items(SceneBuilder.UI(switcher.Contents[5], "Side" + i), 2) }).ToArray();
        // The Fabric row sits directly under the Sides content, next to the four side groups, as
        // one item shared by all of them.
        inspector.SideMaterialItem = Item(switcher.Contents[5], "Fabric");
        return switcher;
    }

    /// <summary>The under-glazing inspector: left, front zero, middle, front one, right and Artares' four sides.</summary>
    private static InspectorSwitcher UbeInspector(GameObject menus, GameObject tab)
    {
        // Side1 to Side4 are both headers and content sections here, while the shading inspector
        // groups its sides under one section.
        InspectorSwitcher switcher = Switcher(menus, "Ube", new[] { "Left", "FrontZero", "Middle", "FrontOne", "Right", "Side1", "Side2", "Side3", "Side4" });
        UbeInspector inspector = switcher.gameObject.AddComponent<UbeInspector>();
        inspector.InspectorSwitcherScript = switcher;
        inspector.Headers = switcher.Headers.Select(h => h.gameObject).ToArray();
        inspector.Contents = switcher.Contents;
        // The under-glazing inspector is given its own tab's GameObject.
        inspector.TopMenuEntry = tab;
        inspector.LeftItems = Items(switcher.Contents[0], 8);
        inspector.FrontZeroItems = Items(switcher.Contents[1], 33);
        inspector.MiddleOneItems = Items(switcher.Contents[2], 1);
        inspector.FrontOneItems = Items(switcher.Contents[3], 33);
        inspector.RightItems = Items(switcher.Contents[4], 8);
        // Range(5, 4) yields indices 5 to 8, the contents Side1 to Side4, each given nine rows.
        inspector.SideItems = Enumerable.Range(5, 4).Select(i => new InspectorItems { sideItems = Items(switcher.Contents[i], 9) }).ToArray();
        return switcher;
    }

    /// <summary>
    /// The object and its label both take the name, so a tab such as "Product" can be reached by
    /// that name in a path.
    /// </summary>
    private static Button Tab(GameObject tabs, string name)
    {
        Button tab = SceneBuilder.UI(tabs, name).AddComponent<Button>();
        tab.gameObject.AddComponent<Image>();
        SceneBuilder.Label(tab.gameObject, "Label", name);
        return tab;
    }

    /// <summary>The pillar panel: the pillar or element shown, stepping buttons, its side for Artares, and its rows.</summary>
    public static void PillarPanel(GameObject canvas, PillarInspector inspector, ClickObject clickObject, GameObject menus)
    {
        GameObject panel = SceneBuilder.UI(canvas, "PillarUI");
        panel.transform.localPosition = panelPosition;
        // The pillar panel starts hidden; only the inspector's own code can show it.
        panel.SetActive(false);
        inspector.PillarUI = panel;
        inspector.ClickObjectScript = clickObject;
        // The pillar inspector gets the whole Menus object as its single top menu.
        inspector.TopMenus = new[] { menus };
        // A null label text leaves the header to be filled later through its LanguageEntry.
        inspector.Header = SceneBuilder.Label(panel, "Header", null).GetComponent<LanguageEntry>();
        inspector.InfoText = SceneBuilder.Label(panel, "Info", null).GetComponent<LanguageEntry>();
        inspector.CycleText = SceneBuilder.UI(panel, "Cycle").AddComponent<Text>();
        // The listeners are persistent calls to PillarInspector methods by name; nameof makes a
        // renamed method fail at compile time rather than at click time.
        Button(panel, "Last", inspector, nameof(PillarInspector.Last));
        Button(panel, "Next", inspector, nameof(PillarInspector.Next));
        Button(panel, "Close", inspector, nameof(PillarInspector.Close));
        GameObject side = SceneBuilder.UI(panel, "Side");
        // The cast assumes the new UI object has a RectTransform; if it does not, it throws
        // InvalidCastException.
        inspector.SideUI = (RectTransform)side.transform;
        inspector.SideCycleText = SceneBuilder.UI(side, "Cycle").AddComponent<Text>();
        Button(side, "LastSide", inspector, nameof(PillarInspector.LastSide));
        Button(side, "NextSide", inspector, nameof(PillarInspector.NextSide));
        inspector.SidePillarShowItem = Item(side, "AtBuilding");
        inspector.SidePillarCountItem = Item(side, "Count");
        // The pillar rows and the element rows each have four items, Item0 to Item3, under
        // separate "Pillar" and "Element" children.
        inspector.PillarItems = Items(SceneBuilder.UI(panel, "Pillar"), 4);
        inspector.UbeItems = Items(SceneBuilder.UI(panel, "Element"), 4);
    }

    /// <summary>
    /// ColorFabricController with the awning's fabric meshes, the colour, fabric and decor menus
    /// and the group prefab they are built from; the menus' search fields go to the Searcher.
    /// </summary>
    public static void ColorMenus(GameObject root, GameObject canvas, GameObject prefabs, Searcher searcher)
    {
        ColorFabricController colors = root.AddComponent<ColorFabricController>();
        colors.FrontFabric = FabricSide(root, "FabricFront");
        colors.BackFabric = FabricSide(root, "FabricBack");
        // The out arguments write directly into the controller's and the Searcher's fields, so
        // each menu's scroller, group parent and search field are wired as the menu is built.
        colors.ColorUI = Menu(canvas, "ColorUI", out colors.ColorScroller, out colors.ColorGroupParent, out searcher.ColorSearch);
        colors.FabricUI = Menu(canvas, "FabricUI", out colors.FabricScroller, out colors.FabricGroupParent, out searcher.FabricSearch);
        colors.DecorUI = SceneBuilder.UI(canvas, "DecorUI");
        colors.DecorUI.SetActive(false);
        // The decor menu gets only a close button and its decor buttons, with no search field or
        // scroller.
        Close(colors.DecorUI);
        // Each decor key gets a blank 256×256 texture named after the key, so DecorSprites stays
        // index-aligned with decorKeys.
        colors.DecorSprites = colors.decorKeys.Select(k => Sprite.Create(new Texture2D(256, 256) { name = k })).ToArray();
        for (int i = 0; i < colors.decorKeys.Length; i++)
        {
            GameObject decor = SceneBuilder.UI(colors.DecorUI, colors.decorKeys[i]);
            decor.AddComponent<Image>().sprite = colors.DecorSprites[i];
            // The index i is stored as the persistent call's argument, so clicking the i-th decor
            // calls SelectDecor with the index of its own key and sprite.
            decor.AddComponent<Button>().onClick.AddPersistentListener(colors, nameof(ColorFabricController.SelectDecor), i);
        }

        // The group is built once under the prefab holder and is stored as ColorFabricGroupPrefab
        // at the end.
        GameObject group = SceneBuilder.UI(prefabs, "ColorFabricGroup");
        ColorFabricGroup colorFabricGroup = group.AddComponent<ColorFabricGroup>();
        colorFabricGroup.Title = SceneBuilder.Label(group, "Title", null).GetComponent<LanguageEntry>();
        colorFabricGroup.Info = SceneBuilder.Label(group, "Info", null).GetComponent<LanguageEntry>();
        GameObject items = SceneBuilder.UI(group, "Items");
        // Each swatch cell in a group's grid is 180×180.
        items.AddComponent<GridLayoutGroup>().cellSize = new Vector2(180, 180);
        colorFabricGroup.ItemParent = (RectTransform)items.transform;
        GameObject item = SceneBuilder.UI(group, "Item");
        // The item is an inactive template under the group: it has a button, a swatch image and a
        // name text, and it is stored as ItemPrefab.
        item.SetActive(false);
        item.AddComponent<Button>();
        SceneBuilder.UI(item, "Swatch").AddComponent<RawImage>();
        SceneBuilder.UI(item, "Name").AddComponent<Text>();
        colorFabricGroup.ItemPrefab = (RectTransform)item.transform;
        colors.ColorFabricGroupPrefab = (RectTransform)group.transform;
    }

    /// <summary>A menu panel, hidden: its search field, a close button and the scrolled list of groups.</summary>
    private static GameObject Menu(GameObject canvas, string name, out ScrollRect scroller, out RectTransform groups, out InputField search)
    {
        GameObject menu = SceneBuilder.UI(canvas, name);
        menu.SetActive(false);
        menu.transform.localPosition = panelPosition;
        // The children are created in this order: search field, then close button, then scroller.
        search = SceneBuilder.UI(menu, "Search").AddComponent<InputField>();
        Close(menu);
        scroller = SceneBuilder.UI(menu, "Scroller").AddComponent<ScrollRect>();
        GameObject content = SceneBuilder.UI(scroller.gameObject, "Groups");
        content.AddComponent<VerticalLayoutGroup>().spacing = 40;
        // One RectTransform becomes both the scroller's content and the groups parent returned to
        // the caller, so groups added there are scrolled.
        scroller.content = groups = (RectTransform)content.transform;
        return menu;
    }

    /// <summary>One side of an awning's fabric: a mesh with its own material.</summary>
    private static Renderer FabricSide(GameObject root, string name)
    {
        // A plain GameObject, not a UI object, because the fabric is a 3D mesh under the root.
        GameObject go = new GameObject(name);
        // Passing false keeps the new object's local transform as it is instead of keeping its
        // world position.
        go.transform.SetParent(root.transform, false);
        // The MeshFilter starts with no mesh.
        go.AddComponent<MeshFilter>();
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        // Each side gets its own material named after it, FabricFront or FabricBack.
        renderer.sharedMaterial = SceneBuilder.Material(name);
        return renderer;
    }

    /// <summary>VolantController with its type menu and the button each type gets in it.</summary>
    public static void Volants(GameObject root, GameObject canvas, GameObject prefabs, Dimensioning dimensions)
    {
        VolantController volants = root.AddComponent<VolantController>();
        volants.VolantMenu = SceneBuilder.UI(canvas, "VolantUI");
        volants.VolantMenu.transform.localPosition = panelPosition;
        volants.VolantMenu.SetActive(false);
        GameObject parent = SceneBuilder.UI(volants.VolantMenu, "Volants");
        // Volant buttons are laid out in a grid of 180×180 cells, as the colour swatches are.
        parent.AddComponent<GridLayoutGroup>().cellSize = new Vector2(180, 180);
        volants.VolantParent = (RectTransform)parent.transform;
        // The sprites and alpha masks are both built from volantKeys, so index i of each belongs
        // to the same key; a mask is named key + "Mask", for example "XMask" for key "X".
        volants.VolantSprites = volants.volantKeys.Select(k => Sprite.Create(new Texture2D(256, 256) { name = k })).ToArray();
        volants.AlphaMasks = volants.volantKeys.Select(k => (Texture)new Texture2D(256, 256) { name = k + "Mask" }).ToArray();
        // The controller is given a one-element array holding the single Dimensioning passed in.
        volants.AwningDimensions = new[] { dimensions };
        GameObject button = SceneBuilder.UI(prefabs, "VolantButton");
        VolantButton volantButton = button.AddComponent<VolantButton>();
        volantButton.Select = button.AddComponent<Button>();
        volantButton.VolantIcon = button.AddComponent<Image>();
        volantButton.LanguageEntryScript = SceneBuilder.Label(button, "Label", null).GetComponent<LanguageEntry>();
        // The button object stays under the prefab holder and is used as the prefab for each
        // volant type.
        volants.VolantPrefab = (RectTransform)button.transform;
    }

    /// <summary>A click in the 3D view: pillars and elements by the pillar panel's type, roof-vent toggles otherwise.</summary>
    public static ClickObject ClickObject(GameObject root, Camera eye)
    {
        ClickObject click = root.AddComponent<ClickObject>();
        click.Eye = eye;
        // Each layer number becomes a single-bit mask, for example layer 8 → 1 << 8 = 256. Index 0
        // is the pillar mask and index 1 the element mask.
        click.LayerMasks = new LayerMask[] { 1 << ModelBuilder.PillarLayer, 1 << ModelBuilder.ElementLayer };
        // Because << binds tighter than |, this is the union of the roof-vent bit and the home
        // decoration bit.
        click.DefaultMask = 1 << ModelBuilder.RoofVentLayer | 1 << HomeBuilder.DecoLayer;
        return click;
    }

    public static void TabInput(GameObject root, EventSystem eventSystem)
    {
        // The TabInput component is given the scene's EventSystem.
        root.AddComponent<TabInput>().eventSystem = eventSystem;
    }

    /// <summary>An inspector switcher with a header button and a content per section.</summary>
    private static InspectorSwitcher Switcher(GameObject parent, string name, string[] sectionNames)
    {
        // Headers and Contents are parallel arrays indexed by section. Each header is named after
        // its section under "Headers", and each content has the same name directly under the
        // switcher, for example Product/Headers/Basic and Product/Basic.
        GameObject go = SceneBuilder.UI(parent, name);
        InspectorSwitcher switcher = go.AddComponent<InspectorSwitcher>();
        GameObject headers = SceneBuilder.UI(go, "Headers");
        switcher.Headers = sectionNames.Select(s =>
        {
            GameObject header = SceneBuilder.UI(headers, s);
            SceneBuilder.Label(header, "Label", s);
            return header.AddComponent<Button>();
        }).ToArray();
        switcher.Contents = sectionNames.Select(s => SceneBuilder.UI(go, s)).ToArray();
        return switcher;
    }

    /// <summary>
    /// Rows are named Item0 to Item{count-1}; a count of 0 gives an empty array.
    /// </summary>
    internal static InspectorItem[] Items(GameObject parent, int count)
    {
        return Enumerable.Range(0, count).Select(i => Item(parent, "Item" + i)).ToArray();
    }

    /// <summary>An inspector row with every widget an item can show.</summary>
    private static InspectorItem Item(GameObject parent, string name)
    {
        // Every row gets all of these widgets, whichever one the inspector actually uses for it.
        GameObject go = SceneBuilder.UI(parent, name);
        InspectorItem item = go.AddComponent<InspectorItem>();
        item.Label = SceneBuilder.Label(go, "Label", null).GetComponent<LanguageEntry>();
        item.Field = SceneBuilder.UI(go, "Field").AddComponent<InputField>();
        item.Choice = SceneBuilder.UI(go, "Choice").AddComponent<Dropdown>();
        item.Check = SceneBuilder.UI(go, "Check").AddComponent<Toggle>();
        item.Slide = SceneBuilder.UI(go, "Slide").AddComponent<Slider>();
        item.Press = SceneBuilder.UI(go, "Press").AddComponent<Button>();
        item.Icon = SceneBuilder.UI(go, "Icon").AddComponent<Image>();
        item.Picture = SceneBuilder.UI(go, "Picture").AddComponent<RawImage>();
        item.Value = SceneBuilder.Label(go, "Value", null).GetComponent<LanguageEntry>();
        // ClampedMark is a bare child object with no component added here.
        item.ClampedMark = SceneBuilder.UI(go, "Clamped");
        return item;
    }

    /// <summary>The button that hides a menu.</summary>
    internal static void Close(GameObject menu)
    {
        // The persistent listener calls SetActive(false) on the menu itself, so the close button
        // hides its own parent.
        SceneBuilder.UI(menu, "Close").AddComponent<Button>().onClick.AddPersistentListener(menu, nameof(GameObject.SetActive), false);
    }

    private static void Button(GameObject parent, string name, Object target, string method)
    {
        // The method is bound by its string name on the target object.
        SceneBuilder.UI(parent, name).AddComponent<Button>().onClick.AddPersistentListener(target, method);
    }
}
