// The host's scene: what the Unity scene holds, built in code. One root object per controller or
// panel, named after its component; serialized references are set as the scene sets them, then
// the filler gives the rest blank placeholders. Roots are built inactive and woken in order.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds every root through Root, wires the serialized fields the components need, and leaves the
/// rest of each root's fields to Filler at the end of Build.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Holds each root with the active state it gets at the end of Build, in the order Root created
    /// them; both closing passes walk the roots in this order.
    /// </summary>
    private static readonly List<(GameObject root, bool active)> roots = new List<(GameObject, bool)>();
    /// <summary>
    /// Lists the roots that Filler skips; only Models is added, so its parts stay exactly as
    /// ModelBuilder made them.
    /// </summary>
    private static readonly HashSet<GameObject> unfilled = new HashSet<GameObject>();

    /// <summary>The partner-search address of each language: in the host, on this machine.</summary>
    private static readonly string[] serviceURLs =
    {
        "http://localhost:8080/partner-search/en",
        "http://localhost:8080/partner-search/de",
        "http://localhost:8080/partner-search/fr",
        "http://localhost:8080/partner-search/nl"
    };

    /// <summary>The product lines of the start menu: name, label key and category.</summary>
    private static readonly (string name, string key, int category)[] productLines =
    {
        ("Terrazza", "Terrazza", 0),
        ("Sempra", "Sempra", 1),
        ("Pure", "TerrazzaPure", 2),
        ("Artares", "Artares", 5)
    };

    /// <summary>Awning models, by awning index (AwningsController.Prefabs).</summary>
    private const int awningModels = 5;

    /// <summary>Models of each category, by product index (TerrazzaController.Prefabs).</summary>
    private static readonly (string name, int count)[] productModels =
    {
        ("Terrazza", 12), ("Sempra", 12), ("Pure", 1), ("PlazaViva", 0), ("PergoTex", 0), ("Artares", 1)
    };

    /// <summary>
    /// The steps must run in this order: filler sizes first, then the roots (all inactive) and
    /// their wiring, then one filling pass, then one activation pass. The lists are static, so they
    /// are cleared first to keep a second call from filling or waking the roots of an earlier one.
    /// </summary>
    public static void Build()
    {
        roots.Clear();
        unfilled.Clear();
        // These are filler entries keyed by component and field name, and they must be set before
        // Filler.Fill runs below. The icon counts match productModels: Terrazza 12, Sempra 12,
        // Pure 1, Artares 1.
        Filler.Sizes["TerrazzaController.TerrazzaGroupIcons"] = 2;
        Filler.Sizes["TerrazzaController.TerrazzaIcons"] = 12;
        Filler.Sizes["TerrazzaController.SempraGroupIcons"] = 2;
        Filler.Sizes["TerrazzaController.SempraIcons"] = 12;
        Filler.Sizes["TerrazzaController.PureGroupIcons"] = 1;
        Filler.Sizes["TerrazzaController.PureIcons"] = 1;
        Filler.Sizes["TerrazzaController.ArtaresGroupIcons"] = 1;
        Filler.Sizes["TerrazzaController.ArtaresIcons"] = 1;

        // The canvas is made with ui true so that it gets a RectTransform; the cast on the next
        // line would throw on a plain Transform.
        GameObject canvas = Root("Canvas", true);
        RectTransform canvasRect = (RectTransform)canvas.transform;
        // Centres the canvas and sizes it to the screen; a 1920 by 1080 screen gives a position of
        // (960, 540) and a size of (1920, 1080).
        canvasRect.localPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);
        canvasRect.sizeDelta = new Vector2(Screen.width, Screen.height);

        // The shared materials are set right away, so they exist before ModelBuilder receives
        // project further down.
        ProjectController project = Add<ProjectController>(Root("ProjectController"));
        Materials(project);
        project.showDimensions = true;
        LanguageController language = Add<LanguageController>(Root("LanguageController"));
        // One partner-search address is given for each of the four languages.
        language.ServiceURLs = serviceURLs;
        Add<CoroutineHandler>(Root("CoroutineHandler"));

        // The picture mode turns and moves the rig about the product's place; the camera on it
        // stands before the product and looks at the roof's edge at the building.
        GameObject rig = Root("PictureCam");
        // The camera must be a child of the rig, because Pictures puts PictureCam on
        // eye.transform.parent.
        Camera eye = Add<Camera>(Child(rig, "MainEye"));
        eye.transform.localPosition = new Vector3(12, 5, 0);
        eye.transform.LookAt(new Vector3(0, 2.5f, 0));
        project.MainEye = eye;
        TerrazzaController terrazzas = Add<TerrazzaController>(Root("TerrazzaController"));
        PillarInspector pillarInspector = Add<PillarInspector>(Root("PillarInspector"));
        Add<ShadowingController>(Root("ShadowingController")).verticalSliderOffset = 100;
        Add<UbeController>(Root("UbeController"));

        GameObject eventSystem = Root("EventSystem");
        // A single object carries both the EventSystem, which is also handed to TabInput, and the
        // PointerManager.
        PanelBuilder.TabInput(Root("TabInput"), Add<EventSystem>(eventSystem));
        Add<PointerManager>(eventSystem);

        // Menus hands back three of its buttons; Pictures later adds more listeners to the start
        // button, after ResetConfigurator.
        MenuSwitcher menus = PanelBuilder.Menus(canvas, out Button showMyHome, out Button pictureTab, out Button start);
        start.onClick.AddPersistentListener(project, nameof(ProjectController.ResetConfigurator));
        project.MenuSwitcherScript = menus;
        project.TerrazzaInspectorScript = menus.TerrazzaSwitcher.GetComponent<TerrazzaInspector>();
        // The inspectors are looked up by position, so SwitchObjects 1, 2 and 3 must carry the
        // shadowing, Ube and MyHome inspectors, or GetComponent returns null.
        project.ShadowingInspectorScript = menus.SwitchObjects[1].GetComponent<ShadowingInspector>();
        project.UbeInspectorScript = menus.SwitchObjects[2].GetComponent<UbeInspector>();
        project.MyHomeInspectorScript = menus.SwitchObjects[3].GetComponent<MyHomeInspector>();
        project.AwningInspectorScript = menus.AwningSwitcher.GetComponent<AwningInspector>();
        // The pillar panel goes into the first menu, and the click object casts from the main
        // camera.
        PanelBuilder.PillarPanel(canvas, pillarInspector, PanelBuilder.ClickObject(Root("ClickObject"), eye), menus.AllMenus[0]);

        GameObject stage = Root("Stage");
        // One ground material is shared by the stage's ground, the usage finder's target and
        // MyHome.
        Material ground = new Material(new Shader("Shader/Triplanar/Lightmapping")) { name = "Ground" };
        Add<MeshRenderer>(Child(stage, "Ground")).sharedMaterial = ground;

        // DebugTools is built with active false, so it is still filled but stays off after the
        // activation pass.
        GameObject debugTools = Root("DebugTools", false, false);
        Add<ShaderSearch>(debugTools);
        Add<MaterialUsageFinder>(debugTools).targetMaterial = ground;

        // Prefabs stays inactive and holds the templates that are copied at run time, such as the
        // group, product and project rows.
        GameObject prefabs = Root("Prefabs", false, false);
        // The models are whole prefabs: a part they lack stays unset.
        GameObject models = Root("Models", false, false);
        unfilled.Add(models);
        // There is one entry per category, in productModels order; PlazaViva and PergoTex have a
        // count of 0, so they get empty arrays.
        terrazzas.Prefabs = new TerrazzaPrefabs[productModels.Length];
        for (int c = 0; c < productModels.Length; c++)
        {
            terrazzas.Prefabs[c] = new TerrazzaPrefabs { prefabs = new Transform[productModels[c].count] };
            for (int i = 0; i < productModels[c].count; i++)
            {
                // Each model is named after its category and index, for example "Sempra3".
                GameObject model = Child(models, productModels[c].name + i);
                // The Blade category uses the Artares builder; all the others use the terrace
                // builder with the model's index, and a flag that is true only for index 2, Pure.
                if (c == (int)Category.Blade)
                {
                    ModelBuilder.Artares(model, project);
                }
                else
                {
                    ModelBuilder.Terrace(model, i, c == 2, project);
                }
                terrazzas.Prefabs[c].prefabs[i] = model.transform;
            }
        }

        AwningsController awnings = Add<AwningsController>(Root("AwningsController"));
        // defaultFabricName becomes each awning's fabric and volant fabric in
        // AwningsController.CreateAwnings, so it must be set before AwningsStart runs.
        awnings.defaultFabricPath = "awning";
        awnings.defaultFabricName = "301 white";
        awnings.defaultVolantPath = "awning";
        awnings.defaultPergoTexFabricName = "pergotex white";
        // The measures are built before the awning models because every awning receives them.
        Dimensioning dimensions = Dimensions(canvas);
        // One arm bar template, kept under Prefabs and given a renderer, is shared by all awning
        // models.
        Transform armBar = Child(prefabs, "ArmBar").transform;
        Add<MeshRenderer>(armBar.gameObject);
        // The position of each model must equal its Awning.index (0 to 4) from CreateAwnings,
        // because AwningSetup instantiates Prefabs[awning.index].
        awnings.Prefabs = new Transform[awningModels];
        for (int i = 0; i < awningModels; i++)
        {
            GameObject model = Child(models, "Awning" + i);
            // Only the Cassette awning's volant is plus, as the catalogue has it.
            ModelBuilder.Awning(model, project, dimensions, armBar, i == 0);
            awnings.Prefabs[i] = model.transform;
        }
        // The icon count equals the five awning models, matching the five products that
        // CreateAwnings makes.
        Filler.Sizes["AwningsController.AwningIcons"] = awningModels;
        PanelBuilder.Volants(Root("VolantController"), canvas, prefabs, dimensions);
        // The Searcher is created before ColorMenus, which receives it.
        Searcher searcher = Add<Searcher>(Root("Searcher"));
        PanelBuilder.ColorMenus(Root("ColorFabricController"), canvas, prefabs, searcher);
        HomeBuilder.Quality(Root("QualityManager"));
        MyHomeController myHome = HomeBuilder.MyHome(Root("MyHomeController"), canvas, prefabs, eye, ground);
        showMyHome.onClick.AddPersistentListener(myHome, nameof(MyHomeController.Switch));
        Add<PictureComposer>(Root("PictureComposer"));
        Pictures(canvas, eye, pictureTab, start);

        // The product list fills the screen and stays hidden until a start-menu button shows it.
        GameObject productsUI = Panel(canvas, "ProductsUI", Screen.width, Screen.height);
        productsUI.SetActive(false);
        terrazzas.ProductsUI = productsUI;
        terrazzas.ProductScroller = Add<ScrollRect>(UI(productsUI, "ProductScroller"));
        GameObject groups = UI(terrazzas.ProductScroller.gameObject, "Groups");
        Add<VerticalLayoutGroup>(groups).spacing = 40;
        // Groups is both the scroller's content and GroupParent; AwningsStart reads the spacing of
        // this VerticalLayoutGroup when it sizes the list.
        terrazzas.ProductScroller.content = terrazzas.GroupParent = (RectTransform)groups.transform;
        terrazzas.GroupPrefab = GroupPrefab(prefabs);
        // The awnings share the panel, the parent and the group template with the terraces;
        // AwningsStart destroys every child of GroupParent, so whichever line starts last owns the
        // list.
        awnings.ProductsUI = productsUI;
        awnings.GroupParent = terrazzas.GroupParent;
        awnings.GroupPrefab = terrazzas.GroupPrefab;

        GameObject startMenu = Panel(canvas, "StartMenu", Screen.width, Screen.height);
        // Each button starts its line with its category (for example, Pure sends 2 and Artares 5),
        // shows the product list and hides the start menu.
        foreach ((string name, string key, int category) in productLines)
        {
            Button button = Add<Button>(Label(startMenu, name, key));
            button.onClick.AddPersistentListener(terrazzas, nameof(TerrazzaController.TerrazzasStart), category);
            button.onClick.AddPersistentListener(productsUI, nameof(GameObject.SetActive), true);
            button.onClick.AddPersistentListener(startMenu, nameof(GameObject.SetActive), false);
        }
        Button awningLine = Add<Button>(Label(startMenu, "Awnings", "awnings"));
        awningLine.onClick.AddPersistentListener(awnings, nameof(AwningsController.AwningsStart));
        awningLine.onClick.AddPersistentListener(productsUI, nameof(GameObject.SetActive), true);
        awningLine.onClick.AddPersistentListener(startMenu, nameof(GameObject.SetActive), false);
        project.StartMenu = startMenu;
        GameObject projects = UI(startMenu, "Projects");
        Add<VerticalLayoutGroup>(projects);
        project.ProjectParent = (RectTransform)projects.transform;
        project.ProjectPrefab = ProjectPrefab(prefabs);
        GameObject partnerSearch = Label(startMenu, "PartnerSearch", "partnerSearch");
        // The button and the PartnerSearch it calls are on the same label.
        Add<Button>(partnerSearch).onClick.AddPersistentListener(Add<PartnerSearch>(partnerSearch), nameof(PartnerSearch.StartSearch));

        GameObject toggleObject = UI(canvas, "ToggleGraphic");
        // The toggle sits 800 units right of and 300 above the canvas centre.
        toggleObject.transform.localPosition = new Vector3(800, 300, 0);
        Toggle toggle = Add<Toggle>(toggleObject);
        ToggleGraphic toggleGraphic = Add<ToggleGraphic>(toggleObject);
        toggleGraphic.CheckMark = Add<Image>(UI(toggleObject, "CheckMark"));
        // Each change of the toggle's value is sent to ToggleGraphic.Switch, which owns the check
        // mark.
        toggle.onValueChanged.AddPersistentListener(toggleGraphic, nameof(ToggleGraphic.Switch));

        // The spinner is 200 by 200 and hidden; Spin turns the Image that Panel added.
        GameObject loading = Panel(canvas, "Loading", 200, 200);
        loading.SetActive(false);
        Spin spin = Add<Spin>(loading);
        spin.Curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        spin.Spinner = loading.GetComponent<Image>();
        project.Loading = loading;

        // This runs while every root is still inactive, and only Models is skipped.
        foreach ((GameObject root, bool _) in roots)
        {
            if (!unfilled.Contains(root))
            {
                Filler.Fill(root);
            }
        }
        // Roots created with active false (DebugTools, Prefabs and Models) stay inactive.
        foreach ((GameObject root, bool active) in roots)
        {
            root.SetActive(active);
        }
    }

    /// <summary>A saved project's row: its icon, its name and date, the button that opens it and its selection mark.</summary>
    private static RectTransform ProjectPrefab(GameObject prefabs)
    {
        GameObject row = UI(prefabs, "UIProject");
        UIProject uiProject = Add<UIProject>(row);
        uiProject.Icons = new[] { Add<Image>(UI(row, "Icon")) };
        uiProject.Names = new[] { Add<Text>(UI(row, "Name")) };
        uiProject.SelectButton = Add<Button>(row);
        uiProject.Selected = UI(row, "Selected");
        // The selection mark starts hidden on the template, so every copied row starts unselected.
        uiProject.Selected.SetActive(false);
        return (RectTransform)row.transform;
    }

    /// <summary>
    /// Picture mode: the camera's drag modes, stop and reset, a Picture tab that opens it, and the
    /// Start tab that closes it and resets the rig.
    /// </summary>
    private static void Pictures(GameObject canvas, Camera eye, Button tab, Button start)
    {
        // PictureCam goes on the rig, the camera's parent, so it moves the camera with it.
        PictureCam cam = Add<PictureCam>(eye.transform.parent.gameObject);
        GameObject panel = UI(canvas, "PictureUI");
        panel.transform.localPosition = new Vector3(760, 0, 0);
        panel.SetActive(false);
        tab.onClick.AddPersistentListener(panel, nameof(GameObject.SetActive), true);
        // There is one button per Tasks value, named after it; each button sends its number to
        // SetAndStart.
        foreach (PictureUI.Tasks task in System.Enum.GetValues(typeof(PictureUI.Tasks)))
        {
            Add<Button>(UI(panel, task.ToString())).onClick.AddPersistentListener(cam, nameof(PictureCam.SetAndStart), (int)task);
        }
        Add<Button>(UI(panel, "Stop")).onClick.AddPersistentListener(cam, nameof(PictureCam.Stop));
        Add<Button>(UI(panel, "Reset")).onClick.AddPersistentListener(cam, nameof(PictureCam.Reset));
        Button close = Add<Button>(UI(panel, "Close"));
        // Close and Start both stop the camera and hide the panel; only Start also resets the rig,
        // in the listener that follows.
        foreach (Button closing in new[] { close, start })
        {
            closing.onClick.AddPersistentListener(cam, nameof(PictureCam.Stop));
            closing.onClick.AddPersistentListener(panel, nameof(GameObject.SetActive), false);
        }
        start.onClick.AddPersistentListener(cam, nameof(PictureCam.Reset));
    }

    /// <summary>An awning's measures: the lines and a text each for width, depth, height and front height.</summary>
    private static Dimensioning Dimensions(GameObject canvas)
    {
        GameObject go = UI(canvas, "Dimensions");
        go.transform.localPosition = new Vector3(-760, -400, 0);
        Dimensioning dimensioning = Add<Dimensioning>(go);
        // No lines until an awning shows its measures.
        dimensioning.Lines = Child(go, "Lines");
        // The lines start hidden, while the four texts stay visible.
        dimensioning.Lines.SetActive(false);
        dimensioning.Width = Add<Text>(UI(go, "Width"));
        dimensioning.Depth = Add<Text>(UI(go, "Depth"));
        dimensioning.Height = Add<Text>(UI(go, "Height"));
        dimensioning.HeightFront = Add<Text>(UI(go, "HeightFront"));
        return dimensioning;
    }

    /// <summary>The materials the products share, which the colour and fabric choices change.</summary>
    private static void Materials(ProjectController project)
    {
        project.MetalMaterial = Material("Metal");
        project.MetalAtticaMaterial = Material("MetalAttica");
        project.MetalExtraMaterial = Material("MetalExtra");
        project.DecorRoofMaterial = Material("DecorRoof");
        project.DecorSideMaterial = Material("DecorSide");
        project.DecorPillarMaterial = Material("DecorPillar");
        project.FabricMaterials = new[] { Material("Fabric") };
        project.VolantMaskMaterials = new[] { Material("VolantMask") };
        project.PlusFrontMaterials = new[] { Material("PlusFront") };
        project.PlusBackMaterials = new[] { Material("PlusBack") };
        project.VerticalMaterials = new[] { Material("Vertical") };
        project.SubMaterials = new[] { Material("Sub") };
        project.TopMaterials = new[] { Material("Top") };
    }

    /// <summary>A blank material of that name.</summary>
    internal static Material Material(string name)
    {
        // Every shared material starts blank, on the Standard shader, and differs from the others
        // only by name.
        return new Material(new Shader("Standard")) { name = name };
    }

    /// <summary>A group of the product list and, beside it, the product button it fills in.</summary>
    private static RectTransform GroupPrefab(GameObject prefabs)
    {
        // The product template stays a separate child of Prefabs; the group refers to it only
        // through ProductPrefab.
        GameObject product = UI(prefabs, "UIProduct");
        UIProduct uiProduct = Add<UIProduct>(product);
        uiProduct.Select = Add<Button>(product);
        uiProduct.Icon = Add<Image>(UI(product, "Icon"));
        // The name label gets a null key; its Text and LanguageEntry are read back into the
        // product.
        GameObject productName = Label(product, "Name", null);
        uiProduct.Name = productName.GetComponent<Text>();
        uiProduct.languageEntry = productName.GetComponent<LanguageEntry>();
        uiProduct.Index = Add<Text>(UI(product, "Index"));

        GameObject group = UI(prefabs, "UIGroup");
        UIGroup uiGroup = Add<UIGroup>(group);
        uiGroup.Icon = Add<Image>(UI(group, "Icon"));
        uiGroup.LanguageEntryScript = Label(group, "Name", null).GetComponent<LanguageEntry>();
        GameObject products = UI(group, "Products");
        // The 180 by 180 cells match AwningsStart's height of 180 per row of two; five awnings
        // give 3 rows, 540 units, plus a 200 header.
        Add<GridLayoutGroup>(products).cellSize = new Vector2(180, 180);
        uiGroup.ProductParent = (RectTransform)products.transform;
        uiGroup.ProductPrefab = (RectTransform)product.transform;
        return (RectTransform)group.transform;
    }

    /// <summary>
    /// Every root starts inactive whatever active says; active only records the state for the last
    /// pass of Build. ui chooses a RectTransform.
    /// </summary>
    private static GameObject Root(string name, bool ui = false, bool active = true)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.SetActive(false);
        roots.Add((go, active));
        return go;
    }

    internal static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the child's local values, so positions set afterwards are relative
        // to the parent.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// This is the same as Child but adds a RectTransform, which the casts to RectTransform
    /// elsewhere rely on.
    /// </summary>
    internal static GameObject UI(GameObject parent, string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A UI panel with a background image of the given size, which catches the pointer.</summary>
    private static GameObject Panel(GameObject parent, string name, float width, float height)
    {
        // The Image that is added catches the pointer and serves as the background; Loading reuses
        // it as the spinner.
        GameObject go = UI(parent, name);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        Add<Image>(go);
        return go;
    }

    /// <summary>A part that shows a material.</summary>
    internal static Transform Part(GameObject parent, string name, Material material)
    {
        GameObject go = Child(parent, name);
        // The renderer is given the shared material itself, so changing that material changes
        // every part that shows it.
        Add<MeshRenderer>(go).sharedMaterial = material;
        return go.transform;
    }

    /// <summary>A UI item with a translated text.</summary>
    internal static GameObject Label(GameObject parent, string name, string key)
    {
        GameObject go = UI(parent, name);
        Add<Text>(go);
        // The key is set on the LanguageEntry, next to the Text it goes with.
        Add<LanguageEntry>(go).key = key;
        return go;
    }

    private static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }
}
