using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The awning products: their catalogue and list, the choice of one, and its model. The fabric
/// defaults are scene settings.
/// </summary>
public class AwningsController : MonoBehaviour
{
    public string defaultFabricPath;
    public string defaultFabricName;
    public string defaultVolantPath;
    public string defaultPergoTexFabricName;

    [Space(20)]
    public GameObject ProductsUI;
    public RectTransform GroupParent;
    public RectTransform GroupPrefab;
    public Sprite GroupIcon;
    public Sprite[] AwningIcons;
    /// <summary>The awning models, by awning index.</summary>
    public Transform[] Prefabs;

    [HideInInspector]
    public Awning[] AwningProducts;
    [HideInInspector]
    public Awnings actualAwnings;
    private Transform awningModel;

    public static AwningsController Instance;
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

    private void OnApplicationQuit()
    {
        Instance = null;
    }

    /// <summary>Builds the awnings and lists them in ProductsUI, as one group.</summary>
    public void AwningsStart()
    {
        CreateAwnings();
        for (int i = GroupParent.childCount - 1; i >= 0; i--)
        {
            Destroy(GroupParent.GetChild(i).gameObject);
        }
        RectTransform group = Instantiate(GroupPrefab, GroupParent);
        group.localPosition = Vector3.zero;
        group.localScale = Vector3.one;
        // Products sit two per row, 180 units each, under a header of 200.
        float height = Mathf.Ceil(AwningProducts.Length * 0.5f) * 180.0f;
        UIGroup uiGroup = group.GetComponent<UIGroup>();
        uiGroup.ProductSprites = AwningIcons;
        uiGroup.Set(AwningProducts, "awnings", GroupIcon, height, this, 0);
        group.sizeDelta = new Vector2(group.sizeDelta.x, height + 200);
        GroupParent.sizeDelta = new Vector2(GroupParent.sizeDelta.x, height + 200 + GroupParent.GetComponent<VerticalLayoutGroup>().spacing);
    }

    /// <summary>UIProduct sends this by name.</summary>
    public void SelectProduct(int index)
    {
        ProductsUI.SetActive(false);
        ProjectController.Instance.isTerrazza = false;
        ProjectController.Instance.actualProject.terrazza = null;
        ProjectController.Instance.actualProject.awning = AwningProducts[index];
        ProjectController.Instance.StartConfiguration();
    }

    public void AwningSetup(Awning awning, bool initialSetup)
    {
        if (initialSetup)
        {
            ClearAwnings();
            awningModel = Instantiate(Prefabs[awning.index], transform);
            actualAwnings = awningModel.GetComponent<Awnings>();
        }
        actualAwnings.Setup(awning, initialSetup);
    }

    public void ClearAwnings()
    {
        if (awningModel != null)
        {
            // Its measures go with it.
            for (int i = 0; i < actualAwnings.Dimensions.Length; i++)
            {
                actualAwnings.Dimensions[i].Clear();
            }
            Destroy(awningModel.gameObject);
        }
    }

    /// <summary>
    /// One awning for each index that the model treats in its own way: 0 and 1 open along the
    /// rotation curve, 0 keeps its heater in place, 2 and 4 open at their set angle, 3 has
    /// variants by type, 4 never takes a second pair of arms.
    /// </summary>
    private void CreateAwnings()
    {
        string[] names = { "Cassette awning", "Semi-cassette awning", "Open awning", "Awning with variants", "Single-arm awning" };
        AwningProducts = new Awning[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            bool plus = i == 0;
            AwningProducts[i] = new Awning
            {
                name = names[i],
                index = i,
                type = 0,
                color = new FenveroColor { name = "RAL 7319", r = 143, g = 150, b = 153 },
                width = new Vector3Int(1800, 7000, 4000),
                height = new Vector3Int(2000, 3500, 2500),
                ext = new Vector3Int(1500, 3500, 3000),
                angle = new Vector3Int(0, 45, 15),
                inOut = 3000,
                twoArms = i == 4 ? 0 : 6000,
                consoleMinDist = 2000,
                led = new Led { key = "useLED", available = true, selected = false, isOn = false, distance = 500, offset = 0 },
                volant = new AwningVolant
                {
                    available = true,
                    plus = plus,
                    type = 0,
                    allowedTypes = plus ? new int[] { 0, 1, 2, 3, 4, 5 } : new int[] { 0, 1, 2, 3, 4 },
                    inOut = 200,
                    possibleExt = new int[] { 200, 300, 1500 },
                    ext = 0,
                    fabric = defaultFabricName,
                    tiling = 50
                },
                heating = new Heating
                {
                    type = 0,
                    allowedTypes = new int[] { 0, 1 },
                    backCounts = new ConditionsVector[] { new ConditionsVector { key = "tempuraCountBack", vector = new Vector3Int(0, 3, 1) } }
                },
                decor = new Decor { mat = 0, decorRoof = new BoolValue { available = true, selected = true }, decorSide = new BoolValue(), decorPillar = new BoolValue() },
                fabric = defaultFabricName,
                tiling = 50
            };
        }
    }
}
