/*
 * Builds and updates a 3D awning model from an Awning configuration. Setup with initialSetup true
 * caches the transform and the base offsets of movable parts, wires the arms, and copies
 * references into the LED and volant controllers. CalculateAll then repositions, rescales and
 * rotates the parts in a fixed order. It reads the front-low renderer's bounds to write
 * heightFront and depth back into the awning, and those values drive the dimension labels.
 * Configuration values are millimetres, so 0.001 factors convert them to metres and 0.0005 factors
 * give half widths. A Setup call with initialSetup false depends on state cached by an earlier
 * initial call.
 */
using UnityEngine;

public class Awnings : MonoBehaviour {
    public AwningsArm[] LeftArms;
    public AwningsArm[] RightArms;
    public Transform CoupleArms;
    public GameObject[] RoofParts;
    public GameObject[] DeselectPartsForRoof;
    public AnimationCurve RotationCurve;

    [Space(20)]
    public Transform[] FabricPositions;

    [Space(20)]
    public AwningVariables AwningVariablesScript;
    public LedController LedControllerScript;

    [Header("Dimensioning")]
    public Dimensioning[] Dimensions;
    public Transform[] WithDimensions;
    public Transform[] DepthDimensions;
    public Transform[] HeigthDimensions;
    public Transform[] HeigthFrontDimensions;
    public LineRenderer AwningsFabricLine;

    private Transform thisTransform;
    /// <summary>
    /// Base local Z of each MoveWithParts entry, captured once. The width is added to this cached
    /// value on every recalculation, so repeated calls never accumulate.
    /// </summary>
    private float[] moveWithPartsZOffsets;
    private float[] leftZOffsets;
    /// <summary>
    /// Base local X of each MoveDepthParts entry, captured once so that depth is added to the
    /// original position each time.
    /// </summary>
    private float[] moveDepthPartsXOffsets;
    private Bounds bounds;
    /// <summary>
    /// Effective depth in metres, written by SetDepth and read later by AdjustFabricRollScale and
    /// the rotation-angle calculation in CalculateAll.
    /// </summary>
    private float newDepth;
    /// <summary>
    /// Renderer whose bounds give the front height. Setup resets it to FrontLowRenderers[0], and
    /// SwitchVariants may replace it.
    /// </summary>
    private Renderer actualFrontLowRenderer;

    /// <summary>
    /// Parts of every variant are deactivated first and only the chosen variant's parts are
    /// reactivated. A part listed in several variants therefore ends up active whenever it belongs
    /// to the chosen one. type must be a valid index into Variants.
    /// </summary>
    public void SwitchVariants(int type) {
        for (int v = 0; v < AwningVariablesScript.Variants.Length; v++) {
            for (int p = 0; p < AwningVariablesScript.Variants[v].Parts.Length; p++) {
                AwningVariablesScript.Variants[v].Parts[p].SetActive(false);
            }
        }

        for (int i = 0; i < AwningVariablesScript.Variants[type].Parts.Length; i++) {
            AwningVariablesScript.Variants[type].Parts[i].SetActive(true);
        }
        // When FrontLowRenderers has no entry for this type, the previously selected renderer
        // stays in use.
        if (AwningVariablesScript.FrontLowRenderers.Length > type) {
            actualFrontLowRenderer = AwningVariablesScript.FrontLowRenderers[type];
        }
    }

    public void Setup(Awning awning, bool initialSetup) {
        if (initialSetup) {
            thisTransform = transform;
            setupArms();
            CopyVariables();
            SetColor(awning.color);

            // Offsets are read before any CalculateAll call moves these parts, so they hold the
            // authored positions.
            moveWithPartsZOffsets = new float[AwningVariablesScript.MoveWithParts.Count];
            for (int i = 0; i < moveWithPartsZOffsets.Length; i++) {
                moveWithPartsZOffsets[i] = AwningVariablesScript.MoveWithParts[i].localPosition.z;
            }
            leftZOffsets = new float[AwningVariablesScript.LeftOffsets.Length];
            for (int i = 0; i < AwningVariablesScript.LeftOffsets.Length; i++) {
                leftZOffsets[i] = AwningVariablesScript.LeftOffsets[i].localPosition.z;
            }
            moveDepthPartsXOffsets = new float[AwningVariablesScript.MoveDepthParts.Count];
            for (int i = 0; i < moveDepthPartsXOffsets.Length; i++) {
                moveDepthPartsXOffsets[i] = AwningVariablesScript.MoveDepthParts[i].localPosition.x;
            }


            if (awning.led.available)
                LedControllerScript.Init(awning);
            // Decor materials are reset before the project's saved fabric is loaded.
            ColorFabricController.Instance.ResetDecorMaterials();
            ColorFabricController.Instance.LoadOnProjectStart(awning);
        }
        if (awning.volant.available) {
            VolantController.Instance.Init(awning.volant);
        }
        if (awning.led.available) {
            LedControllerScript.SetBars(awning.led.selected);
            LedControllerScript.Switch(awning.led.isOn);
        }
        for (int i = 0; i < LeftArms.Length; i++) {
            // ext.z is in millimetres, so 3500 passes 3.5, and each arm derives its segment length
            // from this value.
            LeftArms[i].Setup(awning.ext.z * 0.001f);
        }
        for (int i = 0; i < RightArms.Length; i++) {
            RightArms[i].Setup(awning.ext.z * 0.001f);
        }

        // The default renderer is restored before the variant switches below, which may override
        // it.
        actualFrontLowRenderer = AwningVariablesScript.FrontLowRenderers[0];
        if (awning.index == 3) {
            SwitchVariants(awning.type);
        }
        // This runs after the index-3 switch, so a volant-plus awning overrides that choice:
        // volant type 5 selects variant 1 and shows the plus part, and any other type selects
        // variant 0.
        if (awning.volant.plus) {
            if (awning.volant.type == 5) {
                SwitchVariants(1);
                VolantController.Instance.ShowPlus(0, true, awning.volant.ext > 0);
            }
            else {
                SwitchVariants(0);
            }
        }
        if(awning.decor != null) {
            ColorFabricController.Instance.SetDecorAwning(awning.decor);
        }

        CalculateAll(awning);
    }

    public void SetColor(FenveroColor fenveroColor) {
        ProjectController.Instance.MetalMaterial.color = ColorFabricController.Instance.GetColor(fenveroColor);
    }

    public void CalculateAll(Awning awning) {
        // Order matters here. Rotations are zeroed first, and SetDepth sets newDepth before the
        // fabric roll and the angle below read it.
        resetTransforms();
        SetDepth(awning);
        AdjustFabricRollScale(awning);
        AdjustLEDAndMoveWithParts(awning);
        SetLeftOffsetsScale(awning);
        SpreadCenterParts(awning);
        SetHeatingProperties(awning);

        float angle = 0;
        // For these indices the angle is eased through RotationCurve. For example, newDepth 2 and
        // angle.z 10 evaluate the curve at 0.2 and scale the result by 10. Other indices use
        // angle.z directly.
        if (awning.index == 0 || awning.index == 1 || awning.index == 3 || awning.index == 5 || awning.index == 7) {
            angle = RotationCurve.Evaluate(newDepth / awning.angle.z) * awning.angle.z;
        }
        else {
            angle = awning.angle.z;
        }

        for (int i = 0; i < AwningVariablesScript.RotaryParts.Length; i++) {
            // The rotation is negative about Z. It tilts every rotary part, and setupArms placed
            // the four arm transforms among them.
            AwningVariablesScript.RotaryParts[i].localEulerAngles = Vector3.forward * -angle;
        }

        // Arms runs after the rotation because AwningsArm.Calculate reads the handles' world
        // positions.
        Arms(awning);
        if (awning.volant != null)
            VolantController.Instance.SetVertical(angle);

        ColorFabricController.Instance.RecalculateFabricMeshes(FabricPositions);
        VolantController.Instance.SetTiling();

        float xPosition = 0;
        if (awning.index == 3 && awning.type == 2) {
            xPosition = -0.127f;
        }
        // For example, height 2500 and width 5000 give y = 2.5 and z = -2.5, which centres the
        // awning on its width.
        thisTransform.localPosition = new Vector3(xPosition, awning.height.z * 0.001f, awning.width.z * -0.0005f);
        if (awning.index != 0 && awning.index != 4) {
            // The back heating is placed in world space at a height of 2.1, using the same X and
            // half-width Z as the awning.
            AwningVariablesScript.HeatingsBack.AddOnObjects[0].transform.position = new Vector3(xPosition, 2.1f, awning.width.z * -0.0005f);
        }

        // Bounds are read only after every part is placed, so bounds.min.y is the world height of
        // the front low edge.
        bounds = actualFrontLowRenderer.bounds;
        awning.heightFront = bounds.min.y;
        // Horizontal projection of the extension. For example, ext 3000 and angle 30 give 3 × sin
        // 60° ≈ 2.598 m.
        awning.depth = awning.ext.z * 0.001f * Mathf.Sin((90 - awning.angle.z) * Mathf.Deg2Rad);
    // When the front edge comes within 1 cm of the ground, entries 4 and 6 are added to
    // basicsClamped.
    if(awning.heightFront < 0.01f) {
            ProjectController.Instance.basicsClamped.Add(4);
            ProjectController.Instance.basicsClamped.Add(6);
    }
        QualityManager.Instance.RefreshReflection();
        SetDimensions(awning);

	    ExportAwningsFabricLine();
    }

	private void ExportAwningsFabricLine() {
		// The line is written only when customerVersion is 1, and it runs from the first fabric
		// position to the last.
		if (ProjectController.Instance.customerVersion == 1) {
			AwningsFabricLine.SetPositions(new Vector3[] { FabricPositions[0].position, FabricPositions[FabricPositions.Length - 1].position });
		}
	}


    private void SetDimensions(Awning awning) {
        for (int i = 0; i < Dimensions.Length; i++) {
            // Widths and heights are passed in millimetres. depth and heightFront are converted
            // back by ×1000 and truncated to int, so 2.5987 becomes 2598.
            Dimensions[i].Set(awning.width.z, (int)(awning.depth * 1000), awning.height.z, (int)(awning.heightFront * 1000), ProjectController.Instance.showDimensions);
                                                                                   
                                                                               
            if (ProjectController.Instance.showDimensions) {
                // Height is negated, so the markers sit below this object's origin by the mounting
                // height.
                float height = awning.height.z * -0.001f;
                float width = awning.width.z * 0.001f;


                for (int bd = 0; bd < WithDimensions.Length; bd++) {
                    WithDimensions[bd].localPosition = new Vector3(WithDimensions[bd].localPosition.x, height, width);
                }
                for (int dd = 0; dd < DepthDimensions.Length; dd++) {
                    // bounds.max.x is a world-space value but is assigned here as a local X.
                    DepthDimensions[dd].localPosition = new Vector3(bounds.max.x, height, DepthDimensions[dd].localPosition.z);
                }
                for (int hd = 0; hd < HeigthDimensions.Length; hd++) {
                    HeigthDimensions[hd].localPosition = new Vector3(0, 0, HeigthDimensions[hd].localPosition.z);

                }
                for (int hfd = 0; hfd < HeigthFrontDimensions.Length; hfd++) {
                    HeigthFrontDimensions[hfd].localPosition = new Vector3(bounds.max.x, height + awning.heightFront, HeigthFrontDimensions[hfd].localPosition.z);
                }
            }
        }
    }

    private void Arms(Awning awning) {
        // Two arms are used only when the twoArms threshold is positive and the width exceeds it.
        // For example, a threshold of 6000 and a width of 7000 give true.
        bool twoArms = awning.width.z > awning.twoArms && awning.twoArms > 0;
        CoupleArms.gameObject.SetActive(twoArms);

        // Arm Z positions are reset to 0 before Calculate, and they are shifted to opposite half
        // widths afterwards only in the two-arm case.
        for (int i = 0; i < RightArms.Length; i++) {
            Transform t = RightArms[i].transform;
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, 0);
        }
        CoupleArms.localPosition = new Vector3(CoupleArms.localPosition.x, CoupleArms.localPosition.y, 0);

        for (int i = 0; i < LeftArms.Length; i++) {
            LeftArms[i].Calculate(awning.index);
        }

        for (int i = 0; i < RightArms.Length; i++) {
            RightArms[i].Calculate(awning.index);
            if (twoArms) {
                Transform t = RightArms[i].transform;
                t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -awning.width.z * 0.0005f);
            }
        }
        if (twoArms) {
            CoupleArms.localPosition = new Vector3(CoupleArms.localPosition.x, CoupleArms.localPosition.y, awning.width.z * 0.0005f);
        }
    }

    private void resetTransforms() {
        // The world position is zeroed here, and CalculateAll later sets the final local position.
        thisTransform.position = Vector3.zero;
        for (int i = 0; i < AwningVariablesScript.RotaryParts.Length; i++) {
            AwningVariablesScript.RotaryParts[i].localEulerAngles = Vector3.zero;
        }
    }

    private void SetDepth(Awning awning) {
        // Depth is limited by inOut. For example, ext 4000 and inOut 3000 give 3 m.
        newDepth = Mathf.Min(awning.ext.z, awning.inOut) * 0.001f;
        for (int i = 0; i < AwningVariablesScript.CenterParts.Count; i++) {
            AwningVariablesScript.CenterParts[i].localScale = new Vector3(newDepth, 1, AwningVariablesScript.CenterParts[i].localScale.z);
        }

        for (int i = 0; i < AwningVariablesScript.MoveDepthParts.Count; i++) {
            AwningVariablesScript.MoveDepthParts[i].localPosition = new Vector3(newDepth + moveDepthPartsXOffsets[i], AwningVariablesScript.MoveDepthParts[i].localPosition.y, AwningVariablesScript.MoveDepthParts[i].localPosition.z);
        }

        for (int i = 0; i < AwningVariablesScript.ScaleWithParts.Count; i++) {
            AwningVariablesScript.ScaleWithParts[i].localScale = new Vector3(AwningVariablesScript.ScaleWithParts[i].localScale.x, 1, awning.width.z * 0.001f);
        }
    }

    private void AdjustFabricRollScale(Awning awning) {
        if (AwningVariablesScript.FabricRoll != null) {
            // The roll shrinks as more fabric is extended. For example, newDepth 2 and ext.y 4000
            // give 1 − 0.5 × 0.7 = 0.65, and full extension gives 0.3.
            float scale = 1 - newDepth / (awning.ext.y * 0.001f) * 0.7f;
            // Z scale is the width minus fabricRollOffset on each side.
            AwningVariablesScript.FabricRoll.localScale = new Vector3(scale, scale, awning.width.z * 0.001f - AwningVariablesScript.fabricRollOffset * 2);
        }
    }

    private void AdjustLEDAndMoveWithParts(Awning awning) {
        if (awning.led.available) {
            LedControllerScript.Set(awning.width.z * 0.001f, awning.led.distance * 0.001f);
        }

        for (int i = 0; i < AwningVariablesScript.MoveWithParts.Count; i++) {
            AwningVariablesScript.MoveWithParts[i].localPosition = new Vector3(AwningVariablesScript.MoveWithParts[i].localPosition.x, AwningVariablesScript.MoveWithParts[i].localPosition.y, awning.width.z * 0.001f + moveWithPartsZOffsets[i]);
        }
    }

    private void SetLeftOffsetsScale(Awning awning) {
        for (int i = 0; i < AwningVariablesScript.LeftOffsets.Length; i++) {
            // For example, a width of 5 m and a cached offset of 0.1 give a Z scale of 4.8.
            AwningVariablesScript.LeftOffsets[i].localScale = new Vector3(AwningVariablesScript.LeftOffsets[i].localScale.x, 1, awning.width.z * 0.001f - leftZOffsets[i] * 2);
        }
    }

    private void SpreadCenterParts(Awning awning) {
        if (AwningVariablesScript.CenterParts != null && AwningVariablesScript.CenterParts.Count > 0) {
            // For example, width 5000 with consoleMinDist 1500 gives 3 consoles spaced 1250 mm
            // apart, at 1.25, 2.5 and 3.75 m. Surplus parts are hidden.
            int necessaryConsoleCount = Mathf.FloorToInt(awning.width.z / awning.consoleMinDist);
            float distance = (float)awning.width.z / (necessaryConsoleCount + 1);
            distance = distance * 0.001f;
            for (int i = 0; i < AwningVariablesScript.CenterParts.Count; i++) {
                if (i < necessaryConsoleCount) {
                    AwningVariablesScript.CenterParts[i].transform.localPosition = new Vector3(AwningVariablesScript.CenterParts[i].transform.localPosition.x, AwningVariablesScript.CenterParts[i].transform.localPosition.y, distance * (i + 1));
                    AwningVariablesScript.CenterParts[i].gameObject.SetActive(true);
                }
                else {
                    AwningVariablesScript.CenterParts[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void SetHeatingProperties(Awning awning) {
        int heatingCenterCount = awning.heating.backCounts[0].vector.z;
        // The heaters are spaced evenly: 2 heaters on a width of 6000 give a spacing of 6000 / 3 =
        // 2000.
        AwningVariablesScript.HeatingsBack.Set(heatingCenterCount, awning.width.z / (heatingCenterCount + 1), 0);
        // The back heatings are shown only when heating.type is above 0.
        AwningVariablesScript.HeatingsBack.Show(awning.heating.type > 0);
        for (int i = 0; i < AwningVariablesScript.Heatings.Length; i++) {
            AwningVariablesScript.Heatings[i].Set(awning.heating.type);
        }
    }

    private void setupArms() {
        // The last four RotaryParts slots are overwritten with arm transforms so the rotation loop
        // tilts the arms too. This needs at least two arms per side and four slots.
        AwningVariablesScript.RotaryParts[AwningVariablesScript.RotaryParts.Length - 4] = LeftArms[0].transform;
        AwningVariablesScript.RotaryParts[AwningVariablesScript.RotaryParts.Length - 3] = LeftArms[1].transform;
        AwningVariablesScript.RotaryParts[AwningVariablesScript.RotaryParts.Length - 2] = RightArms[0].transform;
        AwningVariablesScript.RotaryParts[AwningVariablesScript.RotaryParts.Length - 1] = RightArms[1].transform;
        for (int i = 0; i < LeftArms.Length; i++) {
            LeftArms[i].WallHandle = AwningVariablesScript.WallHandleLeft;
            LeftArms[i].FrontHandle = AwningVariablesScript.FrontHandleLeft;
        }
        for (int i = 0; i < RightArms.Length; i++) {
            RightArms[i].WallHandle = AwningVariablesScript.WallHandleRight;
            RightArms[i].FrontHandle = AwningVariablesScript.FrontHandleRight;
        }
    }

    private void CopyVariables() {
        // References come from AwningVariablesScript and replace whatever the inspector held.
        FabricPositions = AwningVariablesScript.FabricPositions;
        LedControllerScript.LedBars = AwningVariablesScript.LedBars;
        LedControllerScript.LedParent = AwningVariablesScript.LedParent;
        RoofParts = AwningVariablesScript.RoofParts;
        DeselectPartsForRoof = AwningVariablesScript.DeselectedForRoofParts;
        VolantController.Instance.VolantStandard = AwningVariablesScript.VolantStandard;
        VolantController.Instance.PlusSetters = AwningVariablesScript.VolantPlusSetters;
        VolantController.Instance.StandardRenderer = AwningVariablesScript.StandardRenderer;
    }
}
