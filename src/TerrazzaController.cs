/*
 * Holds the scene references, icon arrays and size constants for a product configurator, and keeps
 * one controller reachable through the static Instance field. Awake keeps the first controller
 * that registers, and quitting clears the field. TerrazzasStart always runs CreateDefaults first,
 * then picks one builder by category index.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class TerrazzaController : MonoBehaviour
{
    // ***** References ***** \\
    [HideInInspector][SerializeField] public Terrazzas actualTerrazzas;
    [HideInInspector][SerializeField] public Terrazza[] Terrazzas;
    public TerrazzaPrefabs[] Prefabs;

    [Space(20)]
    public Sprite[] TerrazzaGroupIcons;
    public Sprite[] TerrazzaIcons;
    public Sprite[] SempraGroupIcons;
    public Sprite[] SempraIcons;
    public Sprite[] PureGroupIcons;
    public Sprite[] PureIcons;
    public Sprite[] ArtaresGroupIcons;
    public Sprite[] ArtaresIcons;

    [Space(20)]
    public ScrollRect ProductScroller;
    public RectTransform GroupParent;
    public RectTransform GroupPrefab;

    [Space(20)]
    public GameObject ProductsUI;
    public PillarInspector PillarInspectorScript;

    [HideInInspector]
    public Transform terrazzaModel;

    private const int terrazzaCount = 12;
    private const int minWidth = 2000;
    private const int defaultHeight = 2500;

    private const int pureCount = 1;
    private const int artaresCount = 1;

    private const int wallMaxHeightFront = 1900;
    private const int wallMaxHeightSide = 4000;
    private const int minFrontOffset = 300;

    [HideInInspector]
    public PillarSet defaultPillarSet;
    private FenveroColor defaultColor;
    private ProductModel originaleModel;

    private TerrazzaRoof noRoof;

    private Led defaultLedDesign;
    [HideInInspector]
    public FabricModel defaultVerticalFabric;
    [HideInInspector]
    public FabricModel bladeRoofVerticalFabric;
    [HideInInspector]
    public FabricModel defaultTopFabric;
    [HideInInspector]
    public FabricModel defaultSubFabric;

    private LedStripe noLedStripe;
    [HideInInspector]
    public UBE singleFrontUBE;
    private UBE doubleFrontUBE;

    public static TerrazzaController Instance;
    private void Awake()
    {
        // A later controller destroys its whole game object, not just this component, so the first
        // one stays registered as Instance.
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
        // Clearing the static reference means a later Awake does not compare itself against a
        // controller from the ended session.
        Instance = null;
    }

    public void TerrazzasStart(int category)
    {
        CreateDefaults();

        // Example: category 2 runs CreateDefaults and then CreatePures, while category 5 runs
        // CreateArtares.
        switch (category)
        {
            case 0: CreateTerrazzas(true); break;
            case 1: CreateSempras(); break;
            case 2: CreatePures(); break;
            // Categories 3 and 4 share an empty case, so they only get the defaults, the same as
            // any unlisted value.
            case 3:
            case 4: break;
            case 5: CreateArtares(); break;
            default: break;
        }
    }
}
