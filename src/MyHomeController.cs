/*
 * Drives the home scene: it shows or hides the home objects, applies wall, ground and window
 * materials, sets sun and skybox, lays out the BuildingSystems row behind a terrazza or awning,
 * and keeps decorations in step with the project. Settings live in
 * ProjectController.Instance.actualProject.myHome; the menu handlers call AddUndo, write there and
 * then call RefreshMyHome, while Set reads the values back into the scene. Decorations are held in
 * two parallel lists, actualDecos and actualDecoHandlers, matched by index, and SaveDecos copies
 * the first into the project.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyHomeController : MonoBehaviour
{
    public GameObject MyHomeObjects;

    public Transform DecoObjectsParent;
    public Transform[] DecoObjects;
    public Texture[] DecoIcons;
    public Transform DecoHandlerPrefab;
    public TextureGroup[] WallTextures;
    public TextureGroup[] GroundTextures;
    public Material BuildingWallMaterial;
    public Material GroundMaterial;
    public Material WindowMaterial;
    [SerializeField] private Material skyboxDaylight = default;

    /// <summary>
    /// Four rows of two labels, one row per language, for the wall type choices.
    /// </summary>
    [HideInInspector]
    public readonly string[][] WallOptions =
    {
        new string[] { "Door/Window", "Slidedoor" },
        new string[] { "Tür/Fenster", "Schiebetür" },
        new string[] { "Porte/Fenêtrer", "Porte Glissante" },
        new string[] { "Deur/Venster", "Schuifdeur" }
    };
    /// <summary>
    /// Both keys hold the same text, so the wall and ground menus differ only in the texture groups
    /// and the final flag passed to WallGroundUI.Set.
    /// </summary>
    private readonly string wallKey = "chooseColor";
    private readonly string groundKey = "chooseColor";

    [Space(20)]
    public Transform SunTransform;
    public Light SunLight;
    public Color AmbientDay;
    public Color AmbientNight;

    [Space(20)]
    public BuildingSystem[] BuildingSystems;
    /// <summary>
    /// Compared in metres: a single terrazza width above 8 m, or an awning width of 8 m or more, is
    /// drawn as two halves.
    /// </summary>
    private readonly float maxSegmentWidth = 8.0f;
    public Transform BuildingRoot;

    [Space(20)]
    public SelectMenu WallGroundUI = default;
    public GameObject DecoUI;
    public RectTransform DecoParent = default;
    public RectTransform DecoPrefab = default;

    [Space(20)]
    public Camera MainEye;

    /// <summary>
    /// isMyHome is passed to the segment BuildingSystems in Building; wasActive records whether
    /// saved decorations were already instantiated since the last Reset.
    /// </summary>
    private bool isMyHome = false;
    private bool wasActive = false;
    /// <summary>
    /// Parallel lists: actualDecoHandlers[i] shows actualDecos[i]; both are appended together and
    /// Delete removes the same index from each.
    /// </summary>
    private List<DecoHandler> actualDecoHandlers = new List<DecoHandler>();
    private List<Decoration> actualDecos = new List<Decoration>();

    public static MyHomeController Instance;

    /// <summary>
    /// Keeps the first instance; a later duplicate destroys its own GameObject.
    /// </summary>
    void Awake()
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

    private void OnApplicationQuit()
    {
        Instance = null;
    }

    private void Start()
    {
        Reset();
    }

    public void Reset()
    {
        isMyHome = false;
        wasActive = false;
        MyHomeObjects.SetActive(false);
        // Children are destroyed from the last index down, and the handler list is then cleared to
        // match the emptied parent.
        for (int i = DecoObjectsParent.childCount - 1; i >= 0; i--)
        {
            Destroy(DecoObjectsParent.GetChild(i).gameObject);
        }
        actualDecoHandlers.Clear();
        actualDecos.Clear();
    }

    public void On()
    {
        isMyHome = true;
        MyHomeObjects.SetActive(isMyHome);
        DeactivateHandlers();
        // Decorations from the saved project are built only once after Reset, on the first
        // activation or the first added decoration; wasActive blocks duplicates on later calls.
        CheckDecos();
        Set(false);
        QualityManager.Instance.RefreshReflection();
    }

    public void Switch()
    {
        // Unlike On this toggles, and CheckDecos still runs in both states, so saved decorations
        // load even when switching off.
        isMyHome = !isMyHome;
        MyHomeObjects.SetActive(isMyHome);
        DeactivateHandlers();
        CheckDecos();
        Set(false);
        QualityManager.Instance.RefreshReflection();
    }

    public void ToggleBuildings(bool isOn)
    {
        // hide.selected takes isOn, so true hides the buildings when hiding is available (see
        // Set); hiding also resets the terrazza rotation to 0.
        ProjectController.Instance.actualProject.myHome.hide.selected = isOn;
        ProjectController.Instance.actualProject.terrazza.terrazzaPillars.atWall.selected = false;
        ShadowingController.Instance.ResetVerticals();
        if (isOn)
        {
            ProjectController.Instance.actualProject.terrazza.rotation = 0;
            TerrazzaController.Instance.DisableAtBuilding(false);
        }
        else
        {
            TerrazzaController.Instance.DisableAtBuilding(true);
        }
        TerrazzaController.Instance.CheckWallsAtWall(ProjectController.Instance.actualProject.terrazza);
        TerrazzaController.Instance.ResetPillars(true);
        ProjectController.Instance.RefreshTerrazza(true);
        ProjectController.Instance.RefreshMyHome(true);
    }

    private void CheckDecos()
    {
        // Runs its loop once per Reset; with no saved decos it only sets wasActive.
        if (!wasActive && ProjectController.Instance.actualProject.myHome.decos != null)
        {
            foreach (var deco in ProjectController.Instance.actualProject.myHome.decos)
            {
                actualDecos.Add(deco);
                InstantiateDeco(deco);
            }
        }
        wasActive = true;
    }

    // Set Sun --------------------------------------------------
    public void SunDirection(float angle)
    {
        DeactivateHandlers();
        // Sun yaw and skybox rotation move together: angle 40 gives a skybox _Rotation of 180. The
        // stored value is rounded up, so 45.2 saves as 46.
        SunTransform.localEulerAngles = Vector3.up * angle;
        SetSkyboxRotation(angle);
        ProjectController.Instance.actualProject.myHome.sunDir = Mathf.CeilToInt(angle);
        QualityManager.Instance.RefreshReflection();
    }

    private void SetSkyboxRotation(float angle)
    {
        skyboxDaylight.SetFloat("_Rotation", 220.0f - angle);
    }

    public void SunIntensity(float intensity)
    {
        DeactivateHandlers();
        SunLight.intensity = intensity;
        ProjectController.Instance.actualProject.myHome.sunInt = intensity;
        SetSkyboxExposure(intensity);
        // intensity is the blend factor for ambient, background and skybox exposure, clamped to
        // 0..1 by Lerp, while the light takes it unclamped; 0.5 gives exposure 0.6 and ambient
        // halfway between night and day.
        RenderSettings.ambientLight = Color.Lerp(AmbientNight, AmbientDay, intensity);
        MainEye.backgroundColor = QualityManager.Instance.Probe.backgroundColor = Color.Lerp(Color.black, AmbientDay, intensity);
        QualityManager.Instance.SetBloom(true);
        QualityManager.Instance.RefreshReflection();
    }

    private void SetSkyboxExposure(float intensity)
    {
        skyboxDaylight.SetFloat("_Exposure", Mathf.Lerp(0.2f, 1.0f, intensity));
    }
    // --------------------------------------------

    // Wall, Ground, Deco --------------------------------------------
    public void SwitchWall(int type)
    {
        DeactivateHandlers();
        ProjectController.Instance.AddUndo();
        ProjectController.Instance.actualProject.myHome.type = type;
        ProjectController.Instance.RefreshMyHome(true);
    }

    public void CreateWallMenu()
    {
        DeactivateHandlers();
        WallGroundUI.gameObject.SetActive(true);
        WallGroundUI.Set(wallKey, WallTextures, true);
    }

    public void CreateGroundMenu()
    {
        DeactivateHandlers();
        WallGroundUI.gameObject.SetActive(true);
        WallGroundUI.Set(groundKey, GroundTextures, false);
    }

    public void CreateDecoMenu()
    {
        DeactivateHandlers();
        DecoUI.SetActive(true);
        //bloom is generating weird colors at shadow
        QualityManager.Instance.SetBloom(false);

        // The buttons are built only on the first open; later opens reuse them.
        if (DecoParent.childCount > 0)
        {
            return;
        }
        for (int i = 0; i < DecoObjects.Length; i++)
        {
            var deco = Instantiate(DecoPrefab, DecoParent);
            deco.localPosition = Vector3.zero;
            deco.localScale = Vector3.one;
            // Each button is set up with its index i into DecoObjects.
            deco.GetComponent<AddDecoButton>().Set(i);
        }

        // Content height is 180 per pair of entries plus 40: 5 entries give ceil(2.5) = 3 rows, so
        // 3 * 180 + 40 = 580.
        DecoParent.sizeDelta = new Vector2(DecoParent.sizeDelta.x, Mathf.Ceil(DecoObjects.Length * 0.5f) * 180 + 40);
    }

    public void AddDeco(int index)
    {
        DecoUI.SetActive(false);
        // CheckDecos first loads any saved decorations; otherwise the new one, written to the
        // project by SaveDecos, would be instantiated a second time by the next CheckDecos.
        CheckDecos();
        DeactivateHandlers();
        // Position and scale are in thousandths: pos (4000, 0, 0) places the handler at world
        // position (4, 0, 0).
        var decoration = new Decoration { type = index, pos = new Vector3Int(4000, 0, 0), scale = 1000, angle = 0 };
        actualDecos.Add(decoration);
        InstantiateDeco(decoration);
        SaveDecos();
        QualityManager.Instance.SetBloom(false);
    }

    private void InstantiateDeco(Decoration decoration)
    {
        var handlerTransform = Instantiate(DecoHandlerPrefab, DecoObjectsParent);
        handlerTransform.localScale = Vector3.one;
        handlerTransform.localEulerAngles = Vector3.zero;
        handlerTransform.position = ((Vector3)decoration.pos) * 0.001f;
        var handler = handlerTransform.GetComponent<DecoHandler>();
        actualDecoHandlers.Add(handler);

        // decoration.type must be a valid index into DecoObjects.
        handler.Set(decoration, DecoObjects[decoration.type]);
        handler.Activate(true);
    }

    public void DeactivateHandlers()
    {
        for (int i = 0; i < actualDecoHandlers.Count; i++)
        {
            actualDecoHandlers[i].Activate(false);
        }
    }

    public void Delete(Decoration decoration)
    {
        // The decoration must be in actualDecos, since IndexOf gives -1 otherwise and RemoveAt
        // throws; the same index then removes and destroys the matching handler.
        int index = actualDecos.IndexOf(decoration);
        actualDecos.RemoveAt(index);
        Destroy(actualDecoHandlers[index].gameObject);
        actualDecoHandlers.RemoveAt(index);
        SaveDecos();
    }

    public void ClearDecos() // in ResetConfigurator
    {
        // Both lists are emptied without destroying handler objects or touching the project's
        // decos.
        actualDecos.Clear();
        actualDecoHandlers.Clear(); //zonder destroy-- maar instellingen reset en ook last project opening (deze laatste beide reeds gereset)
    }
    //-------------------------------------------------

    // Set Visuals --------------------------------------------
    /// <summary>
    /// sets visual settings of mybuilding
    /// </summary>
    /// <param name="newMyHome">true if reset needed</param>
    public void Set(bool newMyHome)
    {
        // A new home gets default indices, sun angle 0 and intensity 1; a Blade terrazza starts
        // with hiding available and selected, so its buildings are hidden.
        if (newMyHome)
        {
            ProjectController.Instance.actualProject.myHome = new MyHome
            {
                wall = 2,
                wallGroup = 1,
                type = 1,
                ground = 2,
                groundGroup = 2,
                window = new FenveroColor { name = "029/70786", r = 150, g = 150, b = 150 },
                decos = null,
                sunDir = 0,
                sunInt = 1.0f,
                hide = new BoolValue { available = false, selected = false }
            };

            if (ProjectController.Instance.isTerrazza && ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade)
            {
                ProjectController.Instance.actualProject.myHome.hide = new BoolValue { available = true, selected = true };
            }
        }

        var myHome = ProjectController.Instance.actualProject.myHome;

        // The stored group and index pick the texture, so both must be valid for WallTextures and
        // GroundTextures.
        var texture = WallTextures[myHome.wallGroup].textures[myHome.wall];
        BuildingWallMaterial.SetTexture("_MainTex", texture);

        texture = GroundTextures[myHome.groundGroup].textures[myHome.ground];
        GroundMaterial.SetTexture("_MainTex", texture);
        GroundMaterial.SetTexture("_TopMainTex", texture);

        WindowMaterial.color = ColorFabricController.Instance.GetColor(myHome.window);

        // These calls also rotate the skybox, set exposure and ambient, and refresh reflections.
        SunDirection(ProjectController.Instance.actualProject.myHome.sunDir);
        SunIntensity(ProjectController.Instance.actualProject.myHome.sunInt);

        Building();

        // Buildings show unless hiding is available and selected.
        bool isOn = true;
        if (myHome.hide.available)
        {
            isOn = !myHome.hide.selected;
        }
        for (int i = 0; i < BuildingSystems.Length; i++)
        {
            BuildingSystems[i].ShowBuilding(isOn);
        }
    }
    //---------------------------------

    //Settings for terrazza, awning and my home
    public void Building()
    {
        int wallType, i;

        // Every system between the first and the last is hidden first, so segments this layout
        // does not use stay off.
        for (i = 1; i < BuildingSystems.Length - 1; i++)
        {
            BuildingSystems[i].Set(false, 3.0f, 3.0f, 3.0f, 0.0f, false, 1);
        }

        wallType = ProjectController.Instance.actualProject.myHome.type;

        if (ProjectController.Instance.isTerrazza)
        {
            var terrazza = ProjectController.Instance.actualProject.terrazza;

            var toWall = 0.0f;

            // Distance to the wall: a Blade terrazza turned 90 or 270 uses its first width,
            // otherwise its first depth; other categories take the largest depth, e.g. depths 3000
            // and 4500 give 4.5.
            if (terrazza.cat == (int)Category.Blade)
            {
                if (terrazza.rotation == 90 || terrazza.rotation == 270)
                {
                    toWall = terrazza.widths[0].vector.z * 0.001f;
                }
                else
                {
                    toWall = terrazza.depths[0].vector.z * 0.001f;
                }
            }
            else
            {
                for (i = 0; i < terrazza.depths.Length; i++)
                {
                    toWall = Mathf.Max(toWall, terrazza.depths[i].vector.z * 0.001f);
                }
            }

            // BuildingSystems[0] is a 3 m piece starting at -3, so it ends where the segments
            // begin at 0.
            BuildingSystems[0].Set(true, 3.0f, terrazza.bldgWalls[0].vector.z * 0.001f, toWall, -3.0f, false, 1);

            float startPos = 0.0f;
            float width;
            float wallHeight = 0.0f;

            // A turned Blade terrazza lays its depth along the wall, split into two halves.
            if (terrazza.cat == (int)Category.Blade && (terrazza.rotation == 90 || terrazza.rotation == 270))
            {
                width = terrazza.depths[0].vector.z * 0.001f;
                var halfWidth = width * 0.5f;
                wallHeight = terrazza.bldgWalls[0].vector.z * 0.001f;
                BuildingSystems[1].Set(true, halfWidth, wallHeight, toWall, 0, isMyHome, wallType);
                BuildingSystems[2].Set(true, halfWidth, wallHeight, toWall, halfWidth, isMyHome, wallType);
                startPos = width;
            }
            else
            {
                // One width above maxSegmentWidth is split: 10000 gives two 5 m segments starting
                // at 0 and 5, and startPos 10.
                if (terrazza.widths.Length == 1 && terrazza.widths[0].vector.z * 0.001f > maxSegmentWidth)
                {
                    width = terrazza.widths[0].vector.z * 0.001f;
                    var halfWidth = width * 0.5f;
                    wallHeight = terrazza.bldgWalls[0].vector.z * 0.001f;
                    BuildingSystems[1].Set(true, halfWidth, wallHeight, toWall, 0, isMyHome, wallType);
                    BuildingSystems[2].Set(true, halfWidth, wallHeight, toWall, halfWidth, isMyHome, wallType);
                    startPos = width;
                }
                else
                {
                    // Otherwise each width fills the next segment side by side with its own wall
                    // height: widths 3000 and 4000 give segments at 0 and 3 and startPos 7, and
                    // the closing filler takes the last wall height.
                    for (i = 1; i < BuildingSystems.Length - 1; i++)
                    {
                        if (terrazza.widths.Length >= i)
                        {
                            wallHeight = terrazza.bldgWalls[i - 1].vector.z * 0.001f;
                            BuildingSystems[i].Set(true, terrazza.widths[i - 1].vector.z * 0.001f, wallHeight, toWall, startPos, isMyHome, wallType);
                            startPos += terrazza.widths[i - 1].vector.z * 0.001f;
                        }
                    }
                }
            }
            // The closing 3 m filler starts at startPos, where the segments end.
            BuildingSystems[BuildingSystems.Length - 1].Set(true, 3.0f, wallHeight, toWall, startPos, false, 1);

            // The row is centred by moving the root back half its length: startPos 7 gives -3.5
            // along forward.
            BuildingRoot.localPosition = Vector3.forward * startPos * -0.5f;
        }
        else
        {
            var awning = ProjectController.Instance.actualProject.awning;

            // The awning extension gives the distance to the wall; wall heights are 0 throughout
            // this branch.
            var toWall = awning.ext.z * 0.001f;
            BuildingSystems[0].Set(true, 3.0f, 0, toWall, -3.0f, isMyHome, 1);

            // Under 8 m one segment spans the width; from 8 m on two halves do, e.g. width 9000
            // gives 4.5 m pieces at 0 and 4.5.
            if (awning.width.z * 0.001f < maxSegmentWidth)
            {
                BuildingSystems[1].Set(true, awning.width.z * 0.001f, 0, toWall, 0, isMyHome, wallType);
            }
            else
            {
                float halfWidth = awning.width.z * 0.0005f;
                BuildingSystems[1].Set(true, halfWidth, 0, toWall, 0, isMyHome, wallType);
                BuildingSystems[2].Set(true, halfWidth, 0, toWall, halfWidth, isMyHome, wallType);
            }
            BuildingSystems[BuildingSystems.Length - 1].Set(true, 3.0f, 0, toWall, awning.width.z * 0.001f, isMyHome, 1);

            // 0.0005 folds the metre conversion and the halving into one factor: width 6000 moves
            // the root to -3.
            BuildingRoot.localPosition = Vector3.forward * (float)awning.width.z * -0.0005f;
        }
    }

    public void SaveDecos()
    {
        ProjectController.Instance.AddUndo();

        // An empty list is stored as null, which CheckDecos checks for.
        if (actualDecos.Count > 0)
        {
            ProjectController.Instance.actualProject.myHome.decos = actualDecos.ToArray();
        }
        else
        {
            ProjectController.Instance.actualProject.myHome.decos = null;
        }
    }

    //Call through cancel in WallUI
    public void SelectWall(int group, int index)
    {
        // Undo is recorded before the wall choice is written, as in SwitchWall and SelectGround.
        ProjectController.Instance.AddUndo();
        WallGroundUI.gameObject.SetActive(false);
        ProjectController.Instance.actualProject.myHome.wall = index;
        ProjectController.Instance.actualProject.myHome.wallGroup = group;
        ProjectController.Instance.RefreshMyHome(true);
    }

    //Call through cancel in GroundUI
    public void SelectGround(int group, int index)
    {
        ProjectController.Instance.AddUndo();
        WallGroundUI.gameObject.SetActive(false);
        ProjectController.Instance.actualProject.myHome.ground = index;
        ProjectController.Instance.actualProject.myHome.groundGroup = group;
        ProjectController.Instance.RefreshMyHome(true);
    }
}
