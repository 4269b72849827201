using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class ProjectController : MonoBehaviour
{
    /// <summary>The length of the product that a PartScaler follows, and so its axis.</summary>
    public enum Directions
    {
        Extend,
        ExtendInOut,
        Depth,
        RoofExtend,
        Height,
        HeightFront,
        Width,
        DepthAsWidth
    }

    // ***** References ***** \\
    public GameObject Loading;
    public GameObject StartMenu;
    /// <summary>The start screen's list of saved projects, its row and the rows' icon.</summary>
    public RectTransform ProjectParent;
    public RectTransform ProjectPrefab;
    public Sprite ProjectIcon;
    public TerrazzaInspector TerrazzaInspectorScript;
    public ShadowingInspector ShadowingInspectorScript;
    public UbeInspector UbeInspectorScript;
    public MyHomeInspector MyHomeInspectorScript;
    public AwningInspector AwningInspectorScript;
    public MenuSwitcher MenuSwitcherScript;
    public Camera MainEye;

    [Space(20)]
    public Material MetalMaterial;
    public Material MetalAtticaMaterial;
    public Material MetalExtraMaterial;
    public Material DecorRoofMaterial;
    public Material DecorSideMaterial;
    public Material DecorPillarMaterial;
    public Material[] FabricMaterials;
    public Material[] VolantMaskMaterials;
    public Material[] PlusFrontMaterials;
    public Material[] PlusBackMaterials;
    public Material[] VerticalMaterials;
    public Material[] SubMaterials;
    public Material[] TopMaterials;

    [Space(20)]
    public int customerVersion;
    public bool showDimensions;

    // ***** Project ***** \\
    [HideInInspector]
    public Project actualProject = new Project();
    [HideInInspector]
    public bool isTerrazza;
    [HideInInspector]
    public string actualFabricPath;
    [HideInInspector]
    public string actualVolantPath;
    [HideInInspector]
    public bool showRoofVentIcons;
    [HideInInspector]
    public int inspectorIndex = -1;
    [HideInInspector]
    public int[] coupledPillarIndices = new int[0];

    // ***** Values clamped by the last entry, by item index; an inspector removes what it shows ***** \\
    public List<int> basicsClamped = new List<int>();
    public List<int> roofExtendClamped = new List<int>();
    public List<int> pillarCountClamped = new List<int>();
    public List<int> roofFramesClamped = new List<int>();
    public List<int> roofOverhangsClamped = new List<int>();
    public List<int> heatingsBackClamped = new List<int>();
    public List<int> heatingsFrontClamped = new List<int>();
    public List<int> bearingsClamped = new List<int>();
    public List<int> backHeatingsClamped = new List<int>();
    public List<int> heatingsSideClamped = new List<int>();
    public List<int> wallsClamped = new List<int>();
    public List<int> pillarSideOffsetClamped = new List<int>();
    public List<int> transportProfilesClamped = new List<int>();
    public List<int> topExtendClamped = new List<int>();
    public List<int> ubeElementWidthClamped = new List<int>();
    public List<int> ubeElementHeightClamped = new List<int>();
    public List<int> ubeClassicCountClamped = new List<int>();
    public List<int>[] ubeCountClamped = { new List<int>(), new List<int>(), new List<int>(), new List<int>(), new List<int>() };

    private readonly Stack<Project> undos = new Stack<Project>();
    private string[] projectFiles = new string[0];
    private int tasks;
    // The camera's pose as the scene puts it, which the start menu brings back.
    private Vector3 eyePosition;
    private Quaternion eyeRotation;

    public static ProjectController Instance;
    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    private void Start()
    {
        eyePosition = MainEye.transform.localPosition;
        eyeRotation = MainEye.transform.localRotation;
        ListProjects();
    }

    private void OnApplicationQuit()
    {
        Instance = null;
    }

    /// <summary>
    /// Counts a running task; the loading object stays shown until every task is removed again.
    /// </summary>
    public void AddTask()
    {
        tasks++;
        Loading.SetActive(true);
    }

    public void RemoveTask()
    {
        tasks = Mathf.Max(tasks - 1, 0);

        if (tasks == 0)
        {
            Loading.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the chosen product: for a terrace, its model is instantiated and set up, its inspector
    /// filled and the menus opened on it.
    /// </summary>
    public void StartConfiguration()
    {
        Open(true);
    }

    /// <summary>Reopens saved project index as it was saved.</summary>
    public void SelectProject(int index)
    {
        StartMenu.SetActive(false);
        actualProject = JsonConvert.DeserializeObject<Project>(File.ReadAllText(projectFiles[index]));
        isTerrazza = actualProject.terrazza != null;
        Open(false);
    }

    /// <summary>
    /// The start screen's list: a row for each project file in the projects folder, by file name;
    /// a project without a name or a date takes its file's.
    /// </summary>
    public void ListProjects()
    {
        for (int i = ProjectParent.childCount - 1; i >= 0; i--)
        {
            Destroy(ProjectParent.GetChild(i).gameObject);
        }
        string folder = Path.Combine(Application.persistentDataPath, "projects");
        projectFiles = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json").OrderBy(f => f).ToArray() : new string[0];
        for (int i = 0; i < projectFiles.Length; i++)
        {
            Project project = JsonConvert.DeserializeObject<Project>(File.ReadAllText(projectFiles[i]));
            project.name = project.name ?? Path.GetFileNameWithoutExtension(projectFiles[i]);
            project.date = project.date ?? File.GetLastWriteTime(projectFiles[i]).ToString("yyyy-MM-dd_HH-mm", CultureInfo.InvariantCulture);
            RectTransform row = Instantiate(ProjectPrefab, ProjectParent);
            row.gameObject.SetActive(true);
            row.GetComponent<UIProject>().Set(project, i, ProjectIcon);
        }
    }

    /// <summary>
    /// Closes the open product, its models, menus, panels and decorations, puts the camera back,
    /// and goes back to the start menu with the saved projects listed anew.
    /// </summary>
    public void ResetConfigurator()
    {
        ColorFabricController.Instance.ColorUI.SetActive(false);
        ColorFabricController.Instance.FabricUI.SetActive(false);
        ColorFabricController.Instance.DecorUI.SetActive(false);
        MyHomeController.Instance.WallGroundUI.gameObject.SetActive(false);
        MyHomeController.Instance.DecoUI.SetActive(false);
        VolantController.Instance.VolantMenu.SetActive(false);
        MainEye.transform.localPosition = eyePosition;
        MainEye.transform.localRotation = eyeRotation;
        TerrazzaController.Instance.ClearTerrazzas();
        AwningsController.Instance.ClearAwnings();
        MyHomeController.Instance.Reset();
        MyHomeController.Instance.ClearDecos();
        MenuSwitcherScript.ActivateMenus(false, false);
        for (int i = 0; i < MenuSwitcherScript.SwitchObjects.Length; i++)
        {
            MenuSwitcherScript.SwitchObjects[i].gameObject.SetActive(false);
        }
        actualProject = new Project();
        StartMenu.SetActive(true);
        ListProjects();
    }

    private void Open(bool isNew)
    {
        // A new project starts with a new house; a saved one with its own. My Home starts off.
        MyHomeController.Instance.Reset();
        MyHomeController.Instance.ClearDecos();
        MyHomeController.Instance.Set(isNew);
        MyHomeInspectorScript.Set(actualProject.myHome);
        TerrazzaController.Instance.ClearTerrazzas();
        AwningsController.Instance.ClearAwnings();
        VolantController.Instance.Set();
        if (isTerrazza)
        {
            Terrazza terrazza = actualProject.terrazza;
            if (isNew)
            {
                TerrazzaController.Instance.TerrazzaSetup(terrazza, true);
            }
            else
            {
                // The fabric defaults a saved terrace falls back on.
                TerrazzaController.Instance.CreateDefaults();
                TerrazzaController.Instance.LoadExisting(terrazza);
            }
            ColorFabricController.Instance.LoadOnProjectStart(terrazza);
            MetalMaterial.color = MetalAtticaMaterial.color = ColorFabricController.Instance.GetColor(terrazza.color);
            SetDecor(terrazza);
            if (terrazza.ube != null)
            {
                UbeController.Instance.HeightSevenTeen(terrazza);
            }
            SetPanels(terrazza);
        }
        else
        {
            AwningsController.Instance.AwningSetup(actualProject.awning, true);
            AwningInspectorScript.Set(actualProject.awning);
        }
        MenuSwitcherScript.Set();
        // The shading and under-glazing tabs are a terrace's.
        MenuSwitcherScript.ActivateMenus(true, isTerrazza, 0);
    }

    /// <summary>
    /// Rebuilds the terrace model from the project after a change, and its panels if asked.
    /// </summary>
    public void RefreshTerrazza(bool refreshPanels)
    {
        TerrazzaController.Instance.TerrazzaSetup(actualProject.terrazza, false);
        SetDecor(actualProject.terrazza);
        // The house follows: its row along the new size, and shown or hidden.
        MyHomeController.Instance.Set(false);
        if (refreshPanels)
        {
            SetPanels(actualProject.terrazza);
        }
    }

    private void SetPanels(Terrazza terrazza)
    {
        TerrazzaInspectorScript.Set(terrazza);
        ShadowingInspectorScript.Set(terrazza);
        UbeInspectorScript.Set(terrazza);
    }

    /// <summary>
    /// The blades and bars take the roof colour while the other colour is chosen, else the frame
    /// colour; the decor parts take the decor colour, or the frame colour without decor.
    /// </summary>
    private void SetDecor(Terrazza terrazza)
    {
        MetalExtraMaterial.color = ColorFabricController.Instance.GetColor(terrazza.shadowing.roof.extraColor != null && terrazza.shadowing.roof.extraColor.selected ? terrazza.shadowing.roof.color : terrazza.color);
        if (terrazza.addOns.decor != null)
        {
            ColorFabricController.Instance.SetDecorTerrazza(terrazza.addOns.decor);
        }
        else
        {
            ColorFabricController.Instance.ResetDecorMaterials();
        }
    }

    /// <summary>Rebuilds the awning model from the project after a change, and its panel if asked.</summary>
    public void RefreshAwning(bool refreshPanels)
    {
        AwningsController.Instance.AwningSetup(actualProject.awning, false);
        MyHomeController.Instance.Set(false);
        if (refreshPanels)
        {
            AwningInspectorScript.Set(actualProject.awning);
        }
    }

    /// <summary>Sets My Home again from the project after a change.</summary>
    public void RefreshMyHome(bool refreshPanels)
    {
        MyHomeController.Instance.Set(false);
        if (refreshPanels)
        {
            MyHomeInspectorScript.Set(actualProject.myHome);
        }
    }

    /// <summary>
    /// Keeps a copy of the project as it is before a change.
    /// </summary>
    public void AddUndo()
    {
        JsonSerializerSettings settings = new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.Objects };
        undos.Push(JsonConvert.DeserializeObject<Project>(JsonConvert.SerializeObject(actualProject, settings), settings));
    }

    /// <summary>
    /// Turns the camera to a preset view at the height of the product's middle: shot 0 to 3 looks
    /// at it from the far side, the front, the near side and the back, far enough to hold it.
    /// </summary>
    public void BeautyShot(Terrazza terrazza, int shot)
    {
        int width = 0;
        int depth = 0;
        for (int i = 0; i < terrazza.widths.Length; i++)
        {
            width += terrazza.widths[i].vector.z;
        }
        for (int i = 0; i < terrazza.depths.Length; i++)
        {
            depth = Mathf.Max(depth, terrazza.depths[i].vector.z);
        }
        Vector3 size = new Vector3(depth, terrazza.height.vector.z, width) * 0.001f;
        Vector3 centre = TerrazzaController.Instance.actualTerrazzas.transform.TransformPoint(size * 0.5f);
        Vector3 direction = Quaternion.Euler(0, shot * 90, 0) * Vector3.forward;
        MainEye.transform.position = centre + direction * size.magnitude * 1.5f;
        MainEye.transform.LookAt(centre);
    }

    /// <summary>
    /// The fabric groups a fabric menu offers: a terrace's vertical, sub and top fabrics name
    /// theirs; a roof or an awning's fabric may come from any group.
    /// </summary>
    public string[] GetAllowedFabricKeys(int menuType, bool isVolant)
    {
        if (isTerrazza)
        {
            Shadowing shadowing = actualProject.terrazza.shadowing;
            switch (menuType)
            {
                case 1:
                    return shadowing.verticalFabric.fabricGroupKeys;
                case 2:
                    return shadowing.subFabric.fabricGroupKeys;
                case 3:
                    return shadowing.topFabric.fabricGroupKeys;
            }
        }
        return ColorFabricController.Instance.AllFabrics.groups.Select(g => g.key).ToArray();
    }
}
