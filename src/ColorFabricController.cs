/*
 * Drives the colour, fabric and decor choices for the awning or terrazza being configured. It
 * loads colour and fabric catalogues from JSON resources, builds scrollable menus of groups from
 * them, and writes each pick into ProjectController's current project and shared materials before
 * asking it to refresh. In Awake the awning's front and back fabric renderers get their own
 * material copies and generated meshes; RecalculateFabricMeshes later moves their vertices and
 * rescales texture tiling from the project's tiling value. menuType is set when a menu opens and
 * decides which part a later SelectColor or SelectFabric call changes, so a menu must be opened
 * before its selection arrives. Menu builds bracket their work with ProjectController task counts.
 * On project load, stored fabric names are resolved to resource paths through the fabric
 * catalogue.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.EventSystems;

public class ColorFabricController : MonoBehaviour
{
    [field: SerializeField]
    public Renderer FrontFabric { get; set; }

    [field: SerializeField]
    public Renderer BackFabric { get; set; }

    /// <summary>
    /// Both catalogues are overwritten in LoadData, called from Start, with the parsed "colors" and
    /// "fabrics" text resources; every menu and fabric lookup below reads them.
    /// </summary>
    public FenveroColors AllColors;
    public FenveroFabrics AllFabrics;

    public AwningsController AwningsControllerScript;

    MeshFilter frontFabricMeshFilter;
    MeshFilter backFabricMeshFilter;

    /// <summary>
    /// Edge lengths of the fabric quad from the last RecalculateFabricMeshes call: x is the
    /// distance from vertex 0 to 1, y from vertex 0 to 3; SetTiling divides it by the project's
    /// tiling.
    /// </summary>
    [HideInInspector]
    public Vector2 ScaledFabricUVs;

    [Space(20)]
    public GameObject ColorUI;
    public GameObject FabricUI;
    public GameObject DecorUI;

    public RectTransform ColorGroupParent;
    public ScrollRect ColorScroller;
    public RectTransform FabricGroupParent;
    public ScrollRect FabricScroller;

    public RectTransform ColorFabricGroupPrefab;

    public Sprite[] DecorSprites;
    /// <summary>
    /// Decor index 0 is "None"; indices 1 to 5 use decorHexColors entries 0 to 4, which is why that
    /// array is one shorter and the decor setters subtract one, so decor 3 takes decorColors[2].
    /// </summary>
    public readonly string[] decorKeys = { "None", "aluSilver", "aluCopper", "aluBrown", "aluBrass", "aluAnthra" };
    private readonly string[] decorHexColors = { "F2FBFF", "83432b", "59473c", "8f733e", "60666b" };
    /// <summary>
    /// Built from decorHexColors in Start and null before then, so decor must not be applied before
    /// Start has run.
    /// </summary>
    private Color[] decorColors;

    private bool isColorMenu = false;

    /// <summary>
    /// Becomes true once the fabric groups have been built and is not cleared in this class, so
    /// CreateFabricsMenuCo builds the fabric list only on its first run and afterwards just filters
    /// it.
    /// </summary>
    private bool wasFabricsMenu = false;
    private bool isVolantFabricsMenu = false;
    /// <summary>
    /// Which target the open menu edits, -1 until a menu opens: 0 frame colour or roof fabric, 1
    /// window colour or volant and vertical fabric, 2 shadowing roof colour or sub fabric, 3 top
    /// fabric.
    /// </summary>
    private int menuType = -1;

    /// <summary>
    /// One group object per catalogue group, in AllFabrics.groups order, each named by its group
    /// key so CreateFabricsMenuCo can match it against allowed keys.
    /// </summary>
    private GameObject[] FabricObjects;

    /// <summary>
    /// Group keys whose fabrics set rotateOnVerticals when selected.
    /// </summary>
    private List<string> groupsToRotate = new List<string>(){"my_collections_2_mbb",
      "my_collections_2_hihello",
      "my_collections_2_evermore"
  };

    public static ColorFabricController Instance = null;

    public bool rotateOnVerticals = false;

    private void Awake()
    {
        // Keeps one instance: a second copy destroys its whole GameObject and skips the material
        // and mesh setup below.
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        Instance = this;
        // FrontFabric and BackFabric must be assigned before Awake, since both steps read their
        // components directly.
        CloneFabricMaterial(FrontFabric);
        CloneFabricMaterial(BackFabric);
        AssignFabricMeshFilters();
    }

    private void CloneFabricMaterial(Renderer targetFabric)
    {
        MeshRenderer originalMeshRenderer = targetFabric.GetComponent<MeshRenderer>();
        if (originalMeshRenderer != null && originalMeshRenderer.materials.Length > 0)
        {
            Material originalMaterial = originalMeshRenderer.materials[0];
            // Slot 0 is replaced by a new copy, so later texture and tiling changes through this
            // renderer's sharedMaterial affect only the copy, not the material it started from.
            // Nothing changes when there is no MeshRenderer or it has no materials.
            Material clonedMaterial = new Material(originalMaterial);
            Material[] materials = targetFabric.materials;
            materials[0] = clonedMaterial;
            targetFabric.materials = materials;
        }
    }

    private void AssignFabricMeshFilters()
    {
        // Each fabric gets a fresh mesh from MeshCreator; RecalculateFabricMeshes later replaces
        // only its vertices, so the vertex count and triangles come from here.
        frontFabricMeshFilter = FrontFabric.GetComponent<MeshFilter>();
        backFabricMeshFilter = BackFabric.GetComponent<MeshFilter>();

        frontFabricMeshFilter.mesh = MeshCreator.CreateFrontMesh();
        backFabricMeshFilter.mesh = MeshCreator.CreateBackMesh();
    }

    public void RecalculateFabricMeshes(Transform[] fabricPositions)
    {
        // Both meshes receive the same vertex array, in the transforms' order. fabricPositions
        // needs at least four entries because indices 0, 1 and 3 set the tiling. SetTiling must
        // run last, as it reads the ScaledFabricUVs computed just before it.
        Vector3[] vertices = GetVerticesFromTransforms(fabricPositions);

        UpdateMesh(frontFabricMeshFilter.mesh, vertices);
        UpdateMesh(backFabricMeshFilter.mesh, vertices);

        UpdateScaledFabricUVs(vertices);
        SetTiling();
    }

    private Vector3[] GetVerticesFromTransforms(Transform[] fabricPositions)
    {
        Vector3[] vertices = new Vector3[fabricPositions.Length];
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = fabricPositions[i].position;
        }

        return vertices;
    }

    private void UpdateMesh(Mesh mesh, Vector3[] vertices)
    {
        mesh.vertices = vertices;
        // Bounds and normals are recomputed after the vertices move, so culling and lighting
        // follow the new shape.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }

    private void UpdateScaledFabricUVs(Vector3[] vertices)
    {
        // Example: vertices (0,0,0), (4,0,0), (4,0,3), (0,0,3) give (4, 3).
        ScaledFabricUVs = new Vector2(Vector3.Distance(vertices[0], vertices[1]), Vector3.Distance(vertices[0], vertices[3]));
    }

    private void SetTiling()
    {
        // Texture repeats grow with the fabric's size: ScaledFabricUVs (4, 3) with awning tiling
        // 200 gives (4 / 200 * 100, 3 / 200 * 100) = (2, 1.5). It reads actualProject.awning, so
        // the current project needs an awning.
        Vector2 scaleVector = ScaledFabricUVs / ProjectController.Instance.actualProject.awning.tiling * 100;

        FrontFabric.sharedMaterial.SetTextureScale("_MainTex", scaleVector);
        BackFabric.sharedMaterial.SetTextureScale("_MainTex", scaleVector);
    }

    void OnApplicationQuit()
    {
        Instance = null;
    }

    private void Start()
    {
        // LoadData runs in Start and uses ProjectController.Instance, which must be set by then.
        LoadData();

        decorColors = new Color[decorHexColors.Length];
        for (int i = 0; i < decorHexColors.Length; i++)
        {
            decorColors[i] = HexToColor(decorHexColors[i]);
        }
    }

    void LoadData()
    {
        // The AddTask and RemoveTask pair marks ProjectController busy while both files are parsed
        // synchronously.
        ProjectController.Instance.AddTask();

        TextAsset colorsFile = Resources.Load<TextAsset>("colors");
        AllColors = JsonConvert.DeserializeObject<FenveroColors>(colorsFile.ToString());

        TextAsset fabricsFile = Resources.Load<TextAsset>("fabrics");
        AllFabrics = JsonConvert.DeserializeObject<FenveroFabrics>(fabricsFile.ToString());

        ProjectController.Instance.RemoveTask();
    }

    /// <summary>
    /// Once built, the colour menu is only shown again. The caller adds a task: the RemoveTask
    /// here, or the one at the end of the first build, balances it.
    /// </summary>
    public void CreateColorMenu(int type)
    {
        menuType = type;
        if (ColorGroupParent.childCount > 0)
        {
            ColorUI.SetActive(true);
            ProjectController.Instance.RemoveTask();
            return;
        }

        StartCoroutine("CreateColorMenuCo", type);
    }

    IEnumerator CreateColorMenuCo(int type)
    {
        // The build waits for the end of two frames, so it runs in a later frame than the call
        // that opened the menu.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ColorUI.SetActive(true);
        // Type 1 edits the window colour, and MyHomeController's handlers are deactivated before
        // the menu is built.
        if(type == 1){
            MyHomeController.Instance.DeactivateHandlers();
        }

        // Set again because a fabric menu opened during the two-frame wait would have changed it.
        menuType = type;

        ColorFabricsMenu(true, false, true);
    }

    public void CreateFabricsMenu(int type, int index)
    {
        StartCoroutine("CreateFabricsMenuCo", type);
    }

    IEnumerator CreateFabricsMenuCo(int type)
    {
        menuType = type;
        bool isVolant = false;
        // Only type 1 lists volant fabrics; type 0 and any other value list main fabrics.
        switch (type)
        {
            case 0:
                isVolant = false;
                break;
            case 1:
                isVolant = true;
                break;
            default:
                isVolant = false;
                break;
        }

        // Only the first opening builds the groups; it adds a task, which ColorFabricsMenu removes
        // when it is done. Later openings add no task and only refilter the existing group
        // objects.
        if (!wasFabricsMenu)
        {

            ProjectController.Instance.AddTask();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            ColorFabricsMenu(false, isVolant, true);
        }

        FabricUI.SetActive(true);

        // The allowed keys depend on both menuType and the volant flag. A group is shown only if
        // its object's name, the group key, appears in the list.
        string[] keys = ProjectController.Instance.GetAllowedFabricKeys(menuType, isVolant);

        float elementsHeight = 0;

        for (int i = 0; i < FabricObjects.Length; i++)
        {
            bool isAllowed = false;
            for (int j = 0; j < keys.Length; j++)
            {
                if (keys[j] == FabricObjects[i].name)
                {
                    isAllowed = true;
                }
            }
            if (isAllowed)
            {
                FabricObjects[i].SetActive(true);
                // Each shown group adds its height plus 40. Two shown groups of 630 and 450 give
                // 630 + 40 + 450 + 40 = 1160, the content height set below for scrolling.
                elementsHeight += FabricObjects[i].GetComponent<RectTransform>().sizeDelta.y + (40f);
            }
            else
            {
                FabricObjects[i].SetActive(false);
            }
        }

        FabricGroupParent.sizeDelta = new Vector2(FabricGroupParent.sizeDelta.x, elementsHeight);
    }

    void ColorFabricsMenu(bool isColor, bool isVolant, bool selectActual)
    {
        isColorMenu = isColor;
        if (!isColor)
        {
            // For fabrics, existing group objects are destroyed first. Destroy takes effect at the
            // end of the frame, so the new groups are added alongside them until then.
            FabricUI.SetActive(true);
            if (FabricGroupParent.childCount > 0)
            {
                isVolantFabricsMenu = isVolant;
                for (int i = (FabricGroupParent.childCount - 1); i >= 0; --i)
                {
                    Destroy(FabricGroupParent.GetChild(i).gameObject);
                }
            }
            else
            {
                isVolantFabricsMenu = isVolant;
                for (int i = (FabricGroupParent.childCount - 1); i >= 0; --i)
                {
                    Destroy(FabricGroupParent.GetChild(i).gameObject);
                }
            }
        }
        int keysCount = 0;
        RectTransform groupParent = null;
        Resources.UnloadUnusedAssets();

        if (isColor)
        {
            // The colour menu always builds three groups, from colorSet entries 0 to 2, so
            // AllColors.colorSet needs at least three entries.
            keysCount = 3;
            groupParent = ColorGroupParent;
            // Searcher is reset before the groups register their items, and finished only after
            // all groups are built.
            Searcher.Instance.ResetColors();
        }
        else
        {
            keysCount = AllFabrics.groups.Length;
            FabricObjects = new GameObject[keysCount];
            groupParent = FabricGroupParent;
            Searcher.Instance.ResetFabrics();
        }
        // Height starts with the layout spacing once per group, read from ColorGroupParent's
        // VerticalLayoutGroup for both menus: three groups with spacing 20 start at 60.
        float elementsHeight = ColorGroupParent.GetComponent<VerticalLayoutGroup>().spacing * keysCount; ;

        for (int i = 0; i < keysCount; i++)
        {
            RectTransform emptyParent = Instantiate(ColorFabricGroupPrefab, groupParent);

            // Reset after parenting, so each group sits at the parent's origin with unit scale.
            emptyParent.localPosition = Vector3.zero;
            emptyParent.localScale = Vector3.one;

            int itemCount = 0;

            if (isColor)
            {
                itemCount = AllColors.colorSet[i].color.Length;
            }
            else
            {
                itemCount = AllFabrics.groups[i].fabrics.Length;
                FabricObjects[i] = emptyParent.gameObject;
                wasFabricsMenu = true;
            }

            float newHeight = 0;
            ColorFabricGroup colorFabricGroup = emptyParent.GetComponent<ColorFabricGroup>();
            if (isColor)
            {
                colorFabricGroup.SetColors(AllColors.colorSet[i].color, i, AllColors.colorSet[i]._id, emptyParent.gameObject);
                // Items sit two per row at 180 each, plus 90: 5 items give ceil(2.5) = 3 rows, so
                // 3 * 180 + 90 = 630.
                newHeight = Mathf.Ceil(itemCount * 0.5f) * 180f;
                newHeight += 90;
                // Colour groups are named by their set id and fabric groups by their key;
                // CreateFabricsMenuCo filters on these names.
                emptyParent.name = AllColors.colorSet[i]._id;
            }
            else
            {
                colorFabricGroup.SetFabrics(AllFabrics.groups[i], AllFabrics.groups[i].key, AllFabrics.groups[i].key + "Info", menuType, emptyParent.gameObject);
                newHeight = Mathf.Ceil(itemCount * 0.5f) * 180f;
                newHeight += 90;
                emptyParent.name = AllFabrics.groups[i].key;
            }

            emptyParent.sizeDelta = new Vector2(emptyParent.sizeDelta.x, newHeight);

            elementsHeight += newHeight;
        }

        groupParent.sizeDelta = new Vector2(groupParent.sizeDelta.x, elementsHeight);
        if (isColor)
        {
            // A normalized y of 1 scrolls the list to its top.
            ColorScroller.normalizedPosition = new Vector2(ColorScroller.normalizedPosition.x, 1);
            Searcher.Instance.FinishColors();
        }
        else
        {
            FabricScroller.normalizedPosition = new Vector2(FabricScroller.normalizedPosition.x, 1);
            Searcher.Instance.FinishFabrics();
        }

        // This release balances the task added by CreateColorMenu's caller or by
        // CreateFabricsMenuCo's first build.
        ProjectController.Instance.RemoveTask();
    }

    public void CreateDecorMenu()
    {
        DecorUI.SetActive(true);
    }

    public void SelectDecor(int index)
    {
        DecorUI.SetActive(false);
        // The undo step is recorded before any change, so it holds the previous decor.
        ProjectController.Instance.AddUndo();
        if (ProjectController.Instance.actualProject.terrazza != null)
        {
            ProjectController.Instance.actualProject.terrazza.addOns.decor.mat = index;
            // Any decor other than 0 switches off the terrazza LED stripe: type 0 and roof
            // unselected.
            if (index != 0)
            {
                ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.type = 0;
                ProjectController.Instance.actualProject.terrazza.addOns.ledStripe.roofSelected = false;
            }
            ProjectController.Instance.RefreshTerrazza(true);
        }
        // Not an else branch: a project holding both a terrazza and an awning gets the index in
        // both, and both refresh.
        if (ProjectController.Instance.actualProject.awning != null)
        {
            ProjectController.Instance.actualProject.awning.decor.mat = index;
            ProjectController.Instance.RefreshAwning(true);
        }
    }

    public void SetDecorTerrazza(Decor decor)
    {
        // All three decor materials return to the metal colour first, so unselected parts, or
        // decor 0, show plain metal.
        ResetDecorMaterials();

        if (decor.mat != 0)
        {
            if (decor.decorRoof.selected)
            {
                ProjectController.Instance.DecorRoofMaterial.color = decorColors[decor.mat - 1];
            }
            if (decor.decorSide.selected)
            {
                ProjectController.Instance.DecorSideMaterial.color = decorColors[decor.mat - 1];
            }
            if (decor.decorPillar.selected)
            {
                ProjectController.Instance.DecorPillarMaterial.color = decorColors[decor.mat - 1];
            }
        }
    }
    public void SetDecorAwning(Decor decor)
    {
        // Awnings tint only the roof decor material; side and pillar stay metal.
        ResetDecorMaterials();
        if (decor.mat != 0)
        {
            ProjectController.Instance.DecorRoofMaterial.color = decorColors[decor.mat - 1];
        }
    }

    public void ResetDecorMaterials()
    {
        // Uses the current metal colour, so after SelectColor changes MetalMaterial, reset decor
        // follows the new frame colour.
        ProjectController.Instance.DecorSideMaterial.color = ProjectController.Instance.MetalMaterial.color;
        ProjectController.Instance.DecorRoofMaterial.color = ProjectController.Instance.MetalMaterial.color;
        ProjectController.Instance.DecorPillarMaterial.color = ProjectController.Instance.MetalMaterial.color;
    }

    public void SelectColor(object[] colorObject)
    {
        ColorUI.SetActive(false);
        ProjectController.Instance.AddUndo();
        // colorObject holds the chosen FenveroColor at index 0 and an int at index 1.
        FenveroColor fenveroColor = (FenveroColor)colorObject[0];
        int colorIndex = (int)colorObject[1];

        // menuType, left by the last menu opened, picks what changes; any value other than 0, 1 or
        // 2 changes nothing beyond the recorded undo.
        switch (menuType)
        {
            case 0:
                // The frame and attica materials take the same colour.
                ProjectController.Instance.MetalMaterial.color = ProjectController.Instance.MetalAtticaMaterial.color = GetColor(fenveroColor);
                if (ProjectController.Instance.isTerrazza)
                {
                    // Except in category 2, decor materials are reset to the new metal colour;
                    // category 2 keeps its decor tints.
                    if (ProjectController.Instance.actualProject.terrazza.cat != 2)
                    {
                        ResetDecorMaterials();
                    }
                    // For Blade, a roof colour that matched the old frame colour by name follows
                    // the new one. The check must run before terrazza.color is replaced below, or
                    // it would compare against the new colour.
                    if (ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade && ProjectController.Instance.actualProject.terrazza.color.name == ProjectController.Instance.actualProject.terrazza.shadowing.roof.color.name)
                    {
                        ProjectController.Instance.MetalExtraMaterial.color = GetColor(fenveroColor);
                        ProjectController.Instance.actualProject.terrazza.shadowing.roof.color = fenveroColor;
                    }
                    ProjectController.Instance.actualProject.terrazza.color = fenveroColor;
                    ProjectController.Instance.RefreshTerrazza(true);
                }
                else
                {
                    ProjectController.Instance.actualProject.awning.color = fenveroColor;
                    ProjectController.Instance.RefreshAwning(true);
                }
                break;
            case 1:
                ProjectController.Instance.actualProject.myHome.window = fenveroColor;
                ProjectController.Instance.RefreshMyHome(true);
                break;
            case 2:
                // Changes only the shadowing roof colour and its extra metal material, leaving the
                // frame as it is.
                ProjectController.Instance.MetalExtraMaterial.color = GetColor(fenveroColor);
                ProjectController.Instance.actualProject.terrazza.shadowing.roof.color = fenveroColor;
                ProjectController.Instance.RefreshTerrazza(true);
                break;
        }
    }

    /// <summary>
    /// Expects the fabric, its group, its texture and its back texture (null when it has none) in
    /// elements 0 to 3.
    /// </summary>
    public void SelectFabric(object[] fabricObject)
    {
        FabricUI.SetActive(false);
        ProjectController.Instance.AddUndo();
        FenveroFabric fenveroFabric = (FenveroFabric)fabricObject[0];
        FabricGroup fabricGroup = (FabricGroup)fabricObject[1];
        Texture frontTexture = (Texture)fabricObject[2];
        Texture backTexture = (Texture)fabricObject[3];

        // Set for every menu type; it is true only when the selected group's key is listed in
        // groupsToRotate.
        rotateOnVerticals = groupsToRotate.Contains(fabricGroup.key);

        switch (menuType)
        {
            case 0:
                ProjectController.Instance.actualFabricPath = fabricGroup.path;
                // The volant mask copies the roof's front texture for both terrazza and awning.
                ProjectController.Instance.VolantMaskMaterials[0].mainTexture = frontTexture;
                if (ProjectController.Instance.isTerrazza)
                {
                    ProjectController.Instance.FabricMaterials[0].mainTexture = frontTexture;
                    ProjectController.Instance.actualProject.terrazza.shadowing.roof.fabric = fenveroFabric.name;
                    ProjectController.Instance.actualProject.terrazza.shadowing.roof.tiling = fenveroFabric.tile;
                    ProjectController.Instance.RefreshTerrazza(true);
                }
                else
                {
                    FrontFabric.materials[0].mainTexture = frontTexture;
                    // backTexture may be null, which leaves the awning's back without a texture;
                    // LoadOnProjectStart(Awning) does the same on load.
                    BackFabric.materials[0].mainTexture = backTexture;
                    ProjectController.Instance.actualProject.awning.fabric = fenveroFabric.name;
                    ProjectController.Instance.actualProject.awning.tiling = fenveroFabric.tile;
                    ProjectController.Instance.RefreshAwning(true);
                }
                break;
            case 1:
                ProjectController.Instance.actualVolantPath = fabricGroup.path;
                ProjectController.Instance.PlusFrontMaterials[0].mainTexture = frontTexture;
                for (int i = 0; i < ProjectController.Instance.VerticalMaterials.Length; i++)
                {
                    ProjectController.Instance.VerticalMaterials[i].mainTexture = frontTexture;
                }
                // When the fabric has no back texture, the back of the volant plus uses the front
                // texture.
                if (backTexture != null)
                {
                    ProjectController.Instance.PlusBackMaterials[0].mainTexture = backTexture;
                }
                else
                {
                    ProjectController.Instance.PlusBackMaterials[0].mainTexture = frontTexture;
                }
                if (ProjectController.Instance.isTerrazza)
                {
                    // For category 3 with index 0, the choice is also stored as the volant add-on
                    // fabric, alongside the vertical fabric stored for every terrazza.
                    if (ProjectController.Instance.actualProject.terrazza.cat == 3 && ProjectController.Instance.actualProject.terrazza.index == 0)
                    {
                        ProjectController.Instance.actualProject.terrazza.addOns.volant.fabric = fenveroFabric.name;
                        ProjectController.Instance.actualProject.terrazza.addOns.volant.tiling = fenveroFabric.tile;
                    }
                    ProjectController.Instance.actualProject.terrazza.shadowing.verticalFabric.fabric = fenveroFabric.name;
                    ProjectController.Instance.actualProject.terrazza.shadowing.verticalFabric.tiling = fenveroFabric.tile;
                    ProjectController.Instance.RefreshTerrazza(true);
                }
                else
                {
                    ProjectController.Instance.actualProject.awning.volant.fabric = fenveroFabric.name;
                    ProjectController.Instance.actualProject.awning.volant.tiling = fenveroFabric.tile;
                    ProjectController.Instance.RefreshAwning(true);
                }
                break;
            case 2:
                // Sub and top fabrics record their group in actualFabricPath, not
                // actualVolantPath.
                ProjectController.Instance.actualFabricPath = fabricGroup.path;
                for (int i = 0; i < ProjectController.Instance.SubMaterials.Length; i++)
                {
                    ProjectController.Instance.SubMaterials[i].mainTexture = frontTexture;
                }
                ProjectController.Instance.actualProject.terrazza.shadowing.subFabric.fabric = fenveroFabric.name;
                ProjectController.Instance.actualProject.terrazza.shadowing.subFabric.tiling = fenveroFabric.tile;
                ProjectController.Instance.RefreshTerrazza(true);
                break;
            case 3:
                ProjectController.Instance.actualFabricPath = fabricGroup.path;
                for (int i = 0; i < ProjectController.Instance.TopMaterials.Length; i++)
                {
                    ProjectController.Instance.TopMaterials[i].mainTexture = frontTexture;
                }
                ProjectController.Instance.actualProject.terrazza.shadowing.topFabric.fabric = fenveroFabric.name;
                ProjectController.Instance.actualProject.terrazza.shadowing.topFabric.tiling = fenveroFabric.tile;
                ProjectController.Instance.RefreshTerrazza(true);
                break;
            default:
                break;
        }
    }

    public void GetTexture(string fabricGroupPath, string fileName, Material material = null, RawImage rawImage = null)
    {
        if (!string.IsNullOrEmpty(fabricGroupPath) && !string.IsNullOrEmpty(fileName))
        {
            Texture texture = Resources.Load("fabrics/" + fabricGroupPath + "/" + fileName, typeof(Texture)) as Texture;
            if (material != null)
            {
                material.mainTexture = texture;
            }
            else if (rawImage)
            {
                rawImage.texture = texture;
            }
        }
    }

    IEnumerator LoadTexture(string url, Material[] materials, RawImage rawImage)
    {
        // AsyncLoader hands the bytes to the callback; null data leaves every target unchanged.
        yield return AsyncLoader.GetBytesAsync(url, "GET", (returnData) =>
        {
            if (returnData != null)
            {
                // LoadImage resizes the texture to the decoded image, so the 16x16 start size is
                // only a placeholder. All given materials share this one texture, and rawImage is
                // used only when materials is null.
                Texture2D tex = new Texture2D(16, 16, TextureFormat.RGBA32, 4, false);
                tex.filterMode = FilterMode.Trilinear;
                tex.LoadImage(returnData);
                if (materials != null)
                {
                    for (int i = 0; i < materials.Length; i++)
                    {
                        materials[i].mainTexture = tex;
                    }
                }
                else if (rawImage)
                {
                    rawImage.texture = tex;
                }
            }
        });
    }

    private void CheckRotateOnVerticals(FabricGroup[] fabricGroups)
    {
        // Each pass overwrites the flag, so only the last group's key decides; an empty array
        // leaves it unchanged.
        for (int i = 0; i < fabricGroups.Length; i++)
        {
            rotateOnVerticals = groupsToRotate.Contains(fabricGroups[i].key);
        }
    }

    public Color GetColor(FenveroColor fenveroColor)
    {
        // Catalogue channels run from 0 to 255: r = 128 becomes 128 / 255 ≈ 0.502. Alpha is 1.
        return new Color(fenveroColor.r / 255f, fenveroColor.g / 255f, fenveroColor.b / 255f);
    }

    public string GetFabricGroupPath(string textureName, string defaultGroupPath)
    {
        string path = defaultGroupPath;
        // break leaves only the inner loop, so later groups are still scanned. If a name appears
        // in several groups, the last such group's path is returned; with no match the default is
        // returned.
        for (int i = 0; i < AllFabrics.groups.Length; i++)
        {
            for (int j = 0; j < AllFabrics.groups[i].fabrics.Length; j++)
            {
                if (AllFabrics.groups[i].fabrics[j].name == textureName)
                {
                    path = AllFabrics.groups[i].path;
                    break;
                }
            }
        }
        return path;
    }

    FabricGroup GetFabricGroup(string textureName, FabricGroup defaultFabricGroup)
    {
        // Same search as GetFabricGroupPath, returning the matching group, or defaultFabricGroup
        // when none matches.
        FabricGroup fabricGroup = defaultFabricGroup;
        for (int i = 0; i < AllFabrics.groups.Length; i++)
        {
            for (int j = 0; j < AllFabrics.groups[i].fabrics.Length; j++)
            {
                if (AllFabrics.groups[i].fabrics[j].name == textureName)
                {
                    fabricGroup = AllFabrics.groups[i];
                    break;
                }
            }
        }
        return fabricGroup;
    }

    bool GetFabric(string textureName, out FenveroFabric fenveroFabric)
    {
        // Returns true with the match set, the last one if several groups list the name; otherwise
        // returns false with null.
        fenveroFabric = null;
        for (int i = 0; i < AllFabrics.groups.Length; i++)
        {
            for (int j = 0; j < AllFabrics.groups[i].fabrics.Length; j++)
            {
                if (AllFabrics.groups[i].fabrics[j].name == textureName)
                {
                    fenveroFabric = AllFabrics.groups[i].fabrics[j];
                    break;
                }
            }
        }
        return fenveroFabric != null;
    }

    public void LoadOnProjectStart(string fabricPath, string fabricFile, Material fabricMaterial, string plusPath = null, string plusFrontFile = null, Material[] plusFrontMaterials = null, string plusBackFile = null, Material[] plusBackMaterials = null)
    {
        // Overwritten on every call, so after several calls it holds the last fabricPath passed.
        ProjectController.Instance.actualFabricPath = fabricPath;
        GetTexture(fabricPath, fabricFile, fabricMaterial);
        if (!ProjectController.Instance.isTerrazza)
        {
            // For awnings, the volant mask loads the same main fabric file.
            GetTexture(fabricPath, fabricFile, ProjectController.Instance.VolantMaskMaterials[0]);
        }
        // Plus textures load only with a non-empty plusPath, and then both material arrays must be
        // non-null with at least one element. An empty plusBackFile skips the back texture and
        // keeps the current one.
        if (!string.IsNullOrEmpty(plusPath))
        {
            ProjectController.Instance.actualVolantPath = plusPath;
            GetTexture(plusPath, plusFrontFile, plusFrontMaterials[0]);
            GetTexture(plusPath, plusBackFile, plusBackMaterials[0]);
        }
    }

    public void LoadOnProjectStart(Awning awning)
    {
        string fileName = null;
        // An unknown awning fabric falls back to AwningsControllerScript's default path and
        // default fabric name.
        string fabricPath = GetFabricGroupPath(awning.fabric, AwningsControllerScript.defaultFabricPath);

        FenveroFabric fenveroFabric;
        if (GetFabric(awning.fabric, out fenveroFabric))
        {
            fileName = fenveroFabric.front;
        }
        else
        {
            fileName = AwningsControllerScript.defaultFabricName;
        }
        // The back takes the fabric's back texture, or none, as when the fabric is chosen.
        BackFabric.materials[0].mainTexture = null;
        // GetTexture skips a null or empty back file, so the null set above stays in place.
        GetTexture(fabricPath, fenveroFabric != null ? fenveroFabric.back : null, BackFabric.materials[0]);

        string volantPath = null;
        string volantFile = "";
        string volantBackFile = "";

        // With the volant plus option its textures load with the main fabric's.
        if (awning.volant.plus)
        {
            volantPath = GetFabricGroupPath(awning.volant.fabric, AwningsControllerScript.defaultVolantPath);
            FenveroFabric plusFenveroFabric;
            if (GetFabric(awning.volant.fabric, out plusFenveroFabric))
            {
                volantFile = plusFenveroFabric.front;
                // A volant fabric without its own back uses its front on both sides. An unknown
                // volant fabric uses the default fabric name, and because volantBackFile stays
                // empty, no back texture loads.
                if (!string.IsNullOrEmpty(plusFenveroFabric.back))
                {
                    volantBackFile = plusFenveroFabric.back;
                }
                else
                {
                    volantBackFile = volantFile;
                }
            }
            else
            {
                volantFile = AwningsControllerScript.defaultFabricName;
            }

            LoadOnProjectStart(fabricPath, fileName, FrontFabric.materials[0], volantPath, volantFile, ProjectController.Instance.PlusFrontMaterials, volantBackFile, ProjectController.Instance.PlusBackMaterials);

            // After loading, the volant mask is pointed at the front material's texture again.
            ProjectController.Instance.VolantMaskMaterials[0].mainTexture = FrontFabric.materials[0].mainTexture;
        }
        else
        {
            LoadOnProjectStart(fabricPath, fileName, FrontFabric.materials[0]);
        }
    }

    public void LoadOnProjectStart(Terrazza terrazza)
    {
        // Without shadowing nothing loads. Each present part resolves its stored fabric, with a
        // TerrazzaController or AwningsControllerScript default, and loads it through the string
        // overload, so actualFabricPath ends as the path of the last part loaded.
        if (terrazza.shadowing != null)
        {
            string path = "";
            string file = "";
            // Verticals and pvCombi share the vertical fabric; the Blade category falls back to
            // the blade roof vertical fabric instead of the usual default.
            if (terrazza.shadowing.verticals != null || terrazza.shadowing.pvCombi != null)
            {
                if (terrazza.cat == (int)Category.Blade)
                {
                    file = CheckPathAndFabric(terrazza.shadowing.verticalFabric.fabric, TerrazzaController.Instance.bladeRoofVerticalFabric.fabric, out path);
                }
                else
                {
                    file = CheckPathAndFabric(terrazza.shadowing.verticalFabric.fabric, TerrazzaController.Instance.defaultVerticalFabric.fabric, out path);
                }
                LoadOnProjectStart(path, file, ProjectController.Instance.VerticalMaterials[0]);
            }
            if (terrazza.shadowing.tops != null)
            {
                file = CheckPathAndFabric(terrazza.shadowing.topFabric.fabric, TerrazzaController.Instance.defaultTopFabric.fabric, out path);
                LoadOnProjectStart(path, file, ProjectController.Instance.TopMaterials[0]);
            }
            if (terrazza.shadowing.subs != null)
            {
                file = CheckPathAndFabric(terrazza.shadowing.subFabric.fabric, TerrazzaController.Instance.defaultSubFabric.fabric, out path);
                LoadOnProjectStart(path, file, ProjectController.Instance.SubMaterials[0]);
            }
            // Only categories 3 and 4 load a roof fabric into FrontFabric, each with its own
            // default name.
            if (terrazza.cat == 3)
            {
                file = CheckPathAndFabric(terrazza.shadowing.roof.fabric, AwningsControllerScript.defaultFabricName, out path);
                LoadOnProjectStart(path, file, FrontFabric.materials[0]);
            }
            else if (terrazza.cat == 4)
            {
                file = CheckPathAndFabric(terrazza.shadowing.roof.fabric, AwningsControllerScript.defaultPergoTexFabricName, out path);
                LoadOnProjectStart(path, file, FrontFabric.materials[0]);
            }


        }
    }

    /// <summary>
    /// An unknown fabric takes the default fabric and that fabric's group path.
    /// </summary>
    private string CheckPathAndFabric(string fabricName, string defaultFabricName, out string path)
    {
        // Worked case: unknown "X" with default "D", which is listed in a group with path "g",
        // returns file "D" and path "g". A known fabric returns its front file and its own group's
        // path.
        string file = defaultFabricName;
        path = GetFabricGroupPath(fabricName, defaultFabricName);
        FenveroFabric fenveroFabric;

        if (GetFabric(fabricName, out fenveroFabric))
        {
            file = fenveroFabric.front;
        }
        else
        {
            file = defaultFabricName;
            path = GetFabricGroupPath(defaultFabricName, path);
        }
        return file;
    }

    public Color HexToColor(string hex)
    {
        // Strips "0x" and "#" anywhere in the string, then reads two hex digits each for red,
        // green and blue, plus alpha only when exactly eight digits remain. "0x1A2B3C" gives (26,
        // 43, 60, 255); fewer than six digits makes Substring throw.
        hex = hex.Replace("0x", "");
        hex = hex.Replace("#", "");
        byte a = 255;
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }
        return new Color32(r, g, b, a);
    }

    public void SetTiling(int type, int x, int y)
    {
        Material tilingMaterial = null;
        // Type 0 selects the volant mask material with factor 17.
        int tiling = 4;
        if (type == 0)
        {
            tilingMaterial = ProjectController.Instance.VolantMaskMaterials[0];
            tiling = 17;
        }

        SetTiling(tilingMaterial, tiling, x, y);
    }

    public void SetTiling(Material material, int tiling, int x, int y)
    {
        // The scale is size times tiling over 1000: x 3000 and y 2000 with tiling 17 give (51,
        // 34).
        Vector2 volantScaleVector = new Vector2(x * tiling, y * tiling) * 0.001f;
        material.SetTextureScale("_MainTex", volantScaleVector);
    }
}
