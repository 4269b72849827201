/*
 * Groups inspector-assigned references to an awning model's parts: depth and rotary parts, wall
 * and front handles, fabric positions, LED bars, roof variants, valance renderers, the fabric roll
 * and heaters. It has no methods, so all reading and changing of these parts happens outside this
 * class.
 */
using System.Collections.Generic;
using UnityEngine;

public class AwningVariables : MonoBehaviour
{
    public Transform[] ScaleDepthParts;
    public Transform[] RotaryParts;
    public Transform RotaryPivot;

    public Transform[] LeftOffsets;

    [Space(20)]
    public Transform WallHandleLeft;
    public Transform FrontHandleLeft;
    public Transform WallHandleRight;
    public Transform FrontHandleRight;

    [Space(20)]
    public Transform[] FabricPositions;

    [Space(20)]
    public GameObject[] LedBars;
    public Transform LedParent;
    public Transform LedBar;
    public float ledBarOffset;

    [Space(20)]
    public GameObject[] RoofParts;

    public Variant[] Variants;

    public Renderer[] FrontLowRenderers;

    [Space(20)]
    public Transform VolantStandard;
    public Renderer StandardRenderer;

    public VolantPlusSetter[] VolantPlusSetters;

    [Space(20)]
    public Transform FabricRoll;
    public float fabricRollOffset;

    /// <summary>
    /// Created empty so these lists are never null, even when nothing is assigned in the inspector.
    /// </summary>
    public List<Transform> ScaleWithParts = new List<Transform>();
    public List<Transform> MoveWithParts = new List<Transform>();
    public List<Transform> CenterParts = new List<Transform>();
    public List<Transform> MoveDepthParts = new List<Transform>();

    [Space(20)]
    public Distributor HeatingsBack;
    public HeatingSwitcher[] Heatings;

    public GameObject[] DeselectedForRoofParts;
}

/// <summary>
/// Serializable so each variant's group of parts can be edited as a nested entry of the Variants
/// array.
/// </summary>
[System.Serializable]
public class Variant
{
    public GameObject[] Parts;
}
