/*
 * Drives one pillar object. Init links it to a pillar set slot and runs the scalers' offset setup
 * once. Set then moves it along the row, sizes it through the two PartScalers and switches on the
 * mesh, wall mesh and discharge variants for the chosen type and corner. LedStripe, Highlight and
 * ClickMe toggle child objects on demand, and OnEnable resets the last two to off.
 */
using UnityEngine;

public class PillarSetter : MonoBehaviour
{
    /// <summary>
    /// Set adds one of these three offsets to the height it passes to HeightScaler, chosen by type
    /// and category.
    /// </summary>
    readonly int offsetQuadTop = 20;
    readonly int offsetOriginale = 40;
    readonly int offsetFake = 5;

    /// <summary>
    /// Indexed [lmr][atWallIndex]: the row is the corner variant (0 first, 1 middle, 2 last, as
    /// PillarSystem assigns it) and the column is the wall placement. Only TransformSideWallPillar
    /// reads it, and row 1 is all zero, so a middle pillar stays at the parent origin.
    /// </summary>
    readonly Vector3[][] atWallPositions = new Vector3[][]
    {
        new Vector3[]{ new(0, 0, 0.15f), new(0.15f, 0, 0), new(0.15f, 0, 0), new(0.15f, 0, 0), new(0.15f, 0, 0) },
        new Vector3[]{ new(0, 0, 0), new(0, 0, 0), new(0, 0, 0), new(0, 0, 0), new(0, 0, 0) },
        new Vector3[]{ new(0, 0, -0.15f), new(0.15f, 0, 0), new(0.15f, 0, 0), new(0.15f, 0, 0), new(0.15f, 0, 0) },
    };

    /// <summary>
    /// Yaw in degrees for the same [lmr][atWallIndex] cells as atWallPositions; flipped placement
    /// adds 180 to these.
    /// </summary>
    readonly float[][] atWallAngles = new float[][]
    {
        new float[]{ 90, 270, 270, 270, 270 },
        new float[] { 0, 0, 0, 0, 0 },
        new float[]{ 270, 90, 90, 90, 90 },
    };

    public PartScaler HeightScaler;
    public PartScaler LastPositioner;

    public PillarType[] pillarTypes;
    public PillarSelect PillarSelectScript;

    public GameObject HighlightUI;
    public GameObject ClickTarget;

    [Header("LED - 400, 1600")]
    public Combination[] LedCombis;

    /// <summary>
    /// Set moves this transform and keeps only its local x from the scene.
    /// </summary>
    public Transform thisTransform;

    private bool isInit;

    private void OnEnable()
    {
        Highlight(false);
        ClickMe(false);
    }

    /// <summary>
    /// Type 0 switches every LED combination off; type n also turns on LedCombis[n - 1], so type 2
    /// shows the second combination alone.
    /// </summary>
    public void LedStripe(int type)
    {
        for (int i = 0; i < LedCombis.Length; i++)
        {
            for (int o = 0; o < LedCombis[i].objects.Length; o++)
            {
                LedCombis[i].objects[o].SetActive(false);
            }
        }

        if (type > 0)
        {
            for (int o = 0; o < LedCombis[type - 1].objects.Length; o++)
            {
                LedCombis[type - 1].objects[o].SetActive(true);
            }
        }
    }

    public void Highlight(bool isOn)
    {
        HighlightUI.SetActive(isOn);
    }

    public void ClickMe(bool isOn)
    {
        ClickTarget.SetActive(isOn);
    }

    /// <summary>
    /// The object array carries set and index to PillarSelect. The isInit guard runs the scalers'
    /// Offsets only on the first call, while the LED reset runs on every call.
    /// </summary>
    public void Init(int newSet, int newIndex)
    {
        PillarSelectScript.Set(new object[] { newSet, newIndex });

        if (!isInit)
        {
            isInit = true;
            HeightScaler.Offsets();
            LastPositioner.Offsets();
        }

        LedStripe(0);
    }

    /// <summary>
    /// posZ and yFirst are already in scene units, while scaleY is the raw height difference. lmr
    /// picks the mesh and wall-mesh index and the row of the wall tables.
    /// </summary>
    public void Set(float posZ, float yFirst, int scaleY, int category, int type, int lmr, int atWallIndex, bool flipped, bool useDischarge)
    {
        thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, yFirst, posZ);

        // Example with scaleY 2000: type 0 and category 0 gives HeightScaler 2040 and
        // LastPositioner 2000. Type 2 with category 1 gives 1980, and type 1 with category 1
        // leaves 2000 unchanged.
        int offset = 0;
        if (type == 0 || type == 2)
        {

            if (category == 0)
            {
                offset = offsetOriginale;
            }
            else
            {
                offset = -offsetQuadTop;
            }
        }
        else
        {
            if (category == 0)
            {
                offset = offsetFake;
            }
        }

        HeightScaler.Set(scaleY + offset);
        LastPositioner.Set(scaleY);

        // Only the entry whose index equals type is configured; every other type has its meshes
        // and wall meshes hidden.
        for (int i = 0; i < pillarTypes.Length; i++)
        {
            if (i == type)
            {
                Activate(pillarTypes[i].meshes, true);

                switch (type)
                {
                    case 0:
                        Activate(pillarTypes[i].meshes, lmr);
                        Activate(pillarTypes[i].wallMeshes, false);
                        if (useDischarge)
                        {
                            Activate(pillarTypes[i].discharges, true);
                            Activate(pillarTypes[i].noDischarges, false);
                        }
                        else
                        {
                            Activate(pillarTypes[i].noDischarges, true);
                            Activate(pillarTypes[i].discharges, false);
                        }
                        break;
                    case 1:
                        Activate(pillarTypes[i].meshes, true);
                        Activate(pillarTypes[i].wallMeshes, false);
                        Activate(pillarTypes[i].discharges, useDischarge);
                        break;
                    case 2:
                        // A non-negative atWallIndex replaces the regular meshes with the single
                        // wall mesh at index lmr and places it from the wall tables; otherwise the
                        // regular mesh lmr is shown.
                        if (atWallIndex >= 0)
                        {
                            Activate(pillarTypes[i].meshes, false);
                            Activate(pillarTypes[i].wallMeshes, lmr);
                            TransformSideWallPillar(pillarTypes[i].wallMeshes[lmr].transform, lmr, atWallIndex, flipped);
                        }
                        else
                        {
                            Activate(pillarTypes[i].meshes, lmr);
                            Activate(pillarTypes[i].wallMeshes, false);
                        }
                        if (useDischarge)
                        {
                            Activate(pillarTypes[i].discharges, true);
                            Activate(pillarTypes[i].noDischarges, false);
                        }
                        else
                        {
                            Activate(pillarTypes[i].noDischarges, true);
                            Activate(pillarTypes[i].discharges, false);
                        }
                        break;
                }
            }
            else
            {
                Activate(pillarTypes[i].meshes, false);
                Activate(pillarTypes[i].wallMeshes, false);
            }
        }
    }

    void Activate(Combination[] gameObjectsArray, bool isOn)
    {
        for (int i = 0; i < gameObjectsArray.Length; i++)
        {
            Activate(gameObjectsArray[i].objects, isOn);
        }
    }

    void Activate(GameObject[] gameObjects, bool isOn)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i].SetActive(isOn);
        }
    }

    /// <summary>
    /// Shows only the object at index, e.g. index 2 of three shows the last one; an index outside
    /// the array hides them all.
    /// </summary>
    void Activate(GameObject[] gameObjects, int index)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            gameObjects[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// Flipped mirrors the table position across the x axis and turns the pillar half round. For
    /// example, lmr 0 with atWallIndex 0 gives (0, 0, 0.15) at 90 degrees, and flipped gives (0, 0,
    /// -0.15) at 270.
    /// </summary>
    void TransformSideWallPillar(Transform sidePillar, int lmr, int atWallIndex, bool flipped)
    {
        if (flipped)
        {
            sidePillar.localPosition = new Vector3(atWallPositions[lmr][atWallIndex].x, 0f, atWallPositions[lmr][atWallIndex].z * -1f);
            sidePillar.localEulerAngles = Vector3.up * (atWallAngles[lmr][atWallIndex] + 180f);
        }
        else
        {
            sidePillar.localPosition = atWallPositions[lmr][atWallIndex];
            sidePillar.localEulerAngles = Vector3.up * atWallAngles[lmr][atWallIndex];
        }
    }
}
