using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton managing the volant selection menu, its masks and its plus parts for both awnings and
/// terrazzas.
/// </summary>
public class VolantController : MonoBehaviour
{
    public static VolantController Instance;

    public Texture[] AlphaMasks = null;
    public VolantPlusSetter[] PlusSetters = null;
    public Transform VolantStandard = null;
    public Renderer StandardRenderer = null;

    [Space(20)]
    public GameObject VolantMenu;
    public RectTransform VolantParent;
    public RectTransform VolantPrefab;
    public Sprite[] VolantSprites;
    
    // Default configs - all extended
    // Index 0: not specified volant
    // Index 1: strisce zoccolo (opacity only - straps)
    // Index 2: monica (range straps under awning front (seems like some reminiscence of tipsy tie or lambrequin)
    // Index 3: indian foot (standard but with triangle attached on the end)
    // Index 4: strisce cantina / fazzoletto (random different lengths)
    // Index 5: standard volant with extend (up to 3 different lengths)

    public readonly string[] volantKeys = new string[6]
    {
        "VolantNone", "Volant1",
        "Volant2", "Volant3",
        "Volant4", "VolantPlus"
    };
    GameObject[] volantButtons;

    public Dimensioning[] AwningDimensions = null;

    void Awake()
    {
        // A second instance destroys itself so Instance keeps pointing to the first one.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    void OnApplicationQuit()
    {
        Instance = null;
    }

    public string GetKey(int index)
    {
        return volantKeys[index];
    }
    public Texture GetTexture(int index)
    {
        return VolantSprites[index].texture;
    }

    /// <summary>
    /// Generates the list of volant icons
    /// </summary>
    public void Set()
    {
        for (int i = 0; i < VolantParent.childCount; i++)
        {
            // Remove destroys the object at end of frame, so childCount does not shrink during
            // this loop.
            VolantParent.GetChild(i).GetComponent<VolantButton>().Remove();
        }

        volantButtons = new GameObject[VolantSprites.Length];
        for (int i = 0; i < volantButtons.Length; i++)
        {
            Transform volant = Instantiate(VolantPrefab, VolantParent);
            volant.localPosition = Vector3.zero;
            volant.localScale = Vector3.one;
            // Button i uses sprite i and key i, so VolantSprites must not be longer than
            // volantKeys (6).
            volant.GetComponent<VolantButton>().Set(VolantSprites[i], volantKeys[i], i, this);
            volantButtons[i] = volant.gameObject;
        }

        GridLayoutGroup LayoutGroup = VolantParent.GetComponent<GridLayoutGroup>();
        float volantParentHeight = LayoutGroup.padding.top;
        // Two buttons per row: height is top padding plus rows times row height, e.g. 5 sprites
        // give 3 rows.
        volantParentHeight += (Mathf.Ceil(volantButtons.Length * 0.5f)) * (VolantPrefab.sizeDelta.y + LayoutGroup.spacing.y);
        VolantParent.sizeDelta = new Vector2(VolantParent.sizeDelta.x, volantParentHeight);
    }

    /// <summary>
    /// Displays only volants which are enabled
    /// </summary>
    public void ShowMenu()
    {
        VolantMenu.SetActive(true);
        for (int i = 0; i < volantButtons.Length; i++)
        {
            volantButtons[i].SetActive(false);
        }

        int[] configs = new int[0];
        if (ProjectController.Instance.isTerrazza)
        {
            configs = ProjectController.Instance.actualProject.terrazza.addOns.volant.allowedTypes;
        }
        else
        {
            configs = ProjectController.Instance.actualProject.awning.volant.allowedTypes;
        }
        for (int i = 0; i < configs.Length; i++)
        {
            // Allowed types index volantButtons directly, so each must be below the sprite count
            // and Set must have run first.
            volantButtons[configs[i]].SetActive(true);
        }
    }

    /// <summary>
    /// Sets the selected volant type in the database
    /// </summary>
    public void Select(int index)
    {
        VolantMenu.SetActive(false);
        if (ProjectController.Instance.isTerrazza)
        {
            ProjectController.Instance.actualProject.terrazza.addOns.volant.type = index;
            ProjectController.Instance.RefreshTerrazza(true);
        }
        else
        {
            ProjectController.Instance.actualProject.awning.volant.type = index;
            ProjectController.Instance.RefreshAwning(true);
        }
    }

    /// <summary>
    /// Initializes volant of an awning which was already present before reentering the 3D
    /// </summary>
    public void Init(AwningVolant awningVolant)
    {
        int[] volantConfigs = awningVolant.allowedTypes;

        // Shows or hides standard part
        if (VolantStandard != null)
        {
            // With one allowed type or none the standard part is hidden without applying a mask.
            if (volantConfigs.Length > 1)
            {
                SetMask();
            }
            else
            {
                ShowStandard(false);
            }
        }

        // Shows or hides plus parts
        if (PlusSetters != null)
        {
            // For each of the 3 parts
            for (int i = 0; i < PlusSetters.Length; i++)
            {
                SetPlus(i);
            }
        }
    }

    /// <summary>
    /// Shows or hides the standard volant part
    /// </summary>
    public void ShowStandard(bool isOn)
    {
        VolantStandard.gameObject.SetActive(isOn);
    }

    /// <summary>
    /// Shows or hides the plus volant part, and rotates (or not) the standard UVs
    /// </summary>
    public void ShowPlus(int index, bool isOn, bool shouldRotate)
    {
        PlusSetters[index].Show(isOn, shouldRotate);

        float inOutParameter = 0;
        if (ProjectController.Instance.isTerrazza)
        {
            inOutParameter = ProjectController.Instance.actualProject.terrazza.addOns.volant.inOut;
        }
        else
        {
            inOutParameter = ProjectController.Instance.actualProject.awning.volant.inOut;
        }
        // The stored inOut is in millimeters and the scale expects meters, e.g. 300 becomes 0.3.
        PlusSetters[index].InOut(inOutParameter * 0.001f); // Volant extention
    }

    /// <summary>
    /// Aligns the standard and plus parts to the vertical current angle
    /// </summary>
    public void SetVertical(float angle)
    {
        if (VolantStandard != null)
        {
            VolantStandard.localEulerAngles = Vector3.forward * angle;
        }
        for (int i = 0; i < PlusSetters.Length; i++)
        {
            PlusSetters[i].SetVertical(angle);
        }
    }

    /// <summary>
    /// Sets the InOut value for the Plus part
    /// </summary>
    public void SwitchExtend(int index)
    {
        if (ProjectController.Instance.isTerrazza)
        {
            ProjectController.Instance.actualProject.terrazza.addOns.volant.inOut = ProjectController.Instance.actualProject.terrazza.addOns.volant.possibleExt[index];
            ProjectController.Instance.actualProject.terrazza.addOns.volant.ext = index;
            ProjectController.Instance.RefreshTerrazza(true);
        }
        else
        {
            ProjectController.Instance.actualProject.awning.volant.inOut = ProjectController.Instance.actualProject.awning.volant.possibleExt[index];
            ProjectController.Instance.actualProject.awning.volant.ext = index;
            ProjectController.Instance.RefreshAwning(true);
        }
    }

    /// <summary>
    /// The volant of the open terrazza or awning
    /// </summary>
    AwningVolant Volant()
    {
        return ProjectController.Instance.isTerrazza ? ProjectController.Instance.actualProject.terrazza.addOns.volant : ProjectController.Instance.actualProject.awning.volant;
    }

    /// <summary>
    /// Sets the opacity mask of the standard part
    /// </summary>
    public void SetMask()
    {
        // Type 0 hides the standard part.
        int wallConfig = Volant().type;
        if (wallConfig == 0)
        {
            // If the awning hang, don't show the standard volant
            ShowStandard(false);
        }
        else
        {
            ShowStandard(true);

            // Sets the correct alpha for the wall configuration
            // Index 0 is the classic, non-see-through material
            if (AlphaMasks[wallConfig] != null)
            {
                // Materials slot 0 is shared, so the mask applies to every renderer using that
                // material.
                ProjectController.Instance.VolantMaskMaterials[0].SetTexture("_OpacityTex", AlphaMasks[wallConfig]);
            }
            else
            {
                ProjectController.Instance.VolantMaskMaterials[0].SetTexture("_OpacityTex", null);
            }

            SetTiling();
        }
    }

    public void SetPlus(int index)
    {
        if (Volant().type == 0)
        {
            // If the awning hang, don't show the plus volant
            ShowPlus(index, false, false);
        }
        else
        {
            // If the extend > 0, then show plus volant
            ShowPlus(index, true, Volant().ext > 0);
            PlusSetters[index].SetTiling();
        }
    }

    public void IndexInOut(object[] message)
    {
        // Last index = 3 mt
        float inOut = (float)message[1];

        if (ProjectController.Instance.isTerrazza)
        {
            // The requested extension is clamped to the maximum of the currently chosen extension
            // option.
            inOut = Mathf.Min(inOut, ProjectController.Instance.actualProject.terrazza.addOns.volant.possibleExt[ProjectController.Instance.actualProject.terrazza.addOns.volant.ext]);
            ProjectController.Instance.actualProject.terrazza.addOns.volant.inOut = (int)inOut;

            ProjectController.Instance.RefreshTerrazza(true);
        }
        else
        {
            // Freeze the dimensioning arrows
            for (int i = 0; i < AwningDimensions.Length; i++)
            {
                // Dimension arrows are paused before the refresh so they do not follow the
                // intermediate resize.
                AwningDimensions[i].Pause();
            }

            inOut = Mathf.Min(inOut, ProjectController.Instance.actualProject.awning.volant.possibleExt[ProjectController.Instance.actualProject.awning.volant.ext]);
            ProjectController.Instance.actualProject.awning.volant.inOut = (int)inOut;

            ProjectController.Instance.RefreshAwning(true);
        }
    }

    public void SetTiling()
    {
        if (VolantStandard != null)
        {
            // Standard part downwards tiling
            Vector2 frontFabricTile = ColorFabricController.Instance.FrontFabric.materials[0].GetTextureScale("_MainTex");
            // Vertical tiling divides the front fabric tile by the awning extension in meters,
            // then scales by the standard part height, so the pattern density matches the front.
            ProjectController.Instance.VolantMaskMaterials[0].SetTextureScale("_MainTex", new Vector2(frontFabricTile.x, frontFabricTile.y / (ProjectController.Instance.actualProject.awning.ext.z * 0.001f) * VolantStandard.localScale.y));

            // Opacity mask for strisce zoccolo tiling
            ProjectController.Instance.VolantMaskMaterials[0].SetTextureScale("_OpacityTex", new Vector2(Mathf.Ceil(VolantStandard.parent.localScale.z * 2), 1));
        }

        // Vertical Tilings
        for (int i = 0; i < PlusSetters.Length; i++)
        {
            PlusSetters[i].SetTiling();
        }
    }
}
