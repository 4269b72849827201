/*
 * Holds the serializable data of one configured terrace: controllers write into it in place, and
 * the 3D model lays itself out from it. A Terrazza owns every nested part, and many arrays run in
 * parallel by bay, side or field with widths, depths and the model's pillar offsets. Clone turns
 * the whole graph into JSON and reads it back, so each call gives a fresh object tree.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A terrace roof as the customer configures it. Values are whole millimetres; every range is a
/// ConditionsVector (x min, y max, z value).
/// </summary>
[Serializable]
public class Terrazza : ICloneable
{
    /// <summary>
    /// Compared with (int)Category.Blade to choose the Artares layout, whose pillar sets, verticals
    /// and side heaters go one a side.
    /// </summary>
    public int cat;
    public string key;
    public int index;
    public int group;
    public FenveroColor color;
    public ProductModel model;
    /// <summary>
    /// One entry a bay; the model places bays one after another along z, so bay i starts at the sum
    /// of the widths before it.
    /// </summary>
    public ConditionsVector[] widths;
    public ConditionsVector[] bldgWalls;
    /// <summary>
    /// The side verticals and side under-glazings read index 0 for the left side and the last index
    /// for the right.
    /// </summary>
    public ConditionsVector[] depths;
    public ConditionsVector height;
    public ConditionsVector heightFront;
    /// <summary>
    /// Written by the model's setup, not by the user: atan2(height minus heightFront, depths[0]) in
    /// degrees, so 3000, 2500 and 4000 give about 7.1.
    /// </summary>
    public float pitch;
    public RoofGirder roofGirder;
    public TerrazzaPillars terrazzaPillars;
    /// <summary>
    /// z is bay i's frame count; its roof fields, one vent slot each, number one fewer.
    /// </summary>
    public ConditionsVector[] roofFrames;
    public AddOns addOns;
    /// <summary>
    /// Pillars stand on walls[1]; verticals 0 to 3 drop to walls 0, 2, 1 and 1; Artares reads
    /// walls[s] for side s.
    /// </summary>
    public ConditionsVector[] walls;
    public UBE ube;
    public Shadowing shadowing;
    public BoolValue[] specials;
    /// <summary>
    /// Yaw in degrees, passed straight to Quaternion.Euler.
    /// </summary>
    public int rotation;

    /// <summary>
    /// An independent deep copy, as a saved project holds it: parts shared between products, or
    /// between two places of one terrace, are copied apart.
    /// </summary>
    public object Clone()
    {
        // Each call serializes the whole terrace, so its cost grows with the bays, pillars and
        // under-glazing elements.
        return JsonConvert.DeserializeObject<Terrazza>(JsonConvert.SerializeObject(this));
    }
}

[Serializable]
public class ConditionsVector
{
    public string key;
    public Vector3Int vector;
}

[Serializable]
public class BoolValue
{
    public bool available;
    public bool selected;
}

[Serializable]
public class ProductModel
{
    public int index;
    public string[] types;
    public ConditionsVector[] roofOverhangs;
}

[Serializable]
public class RoofGirder
{
    public int index;
    public string[] types;
}

[Serializable]
public class TerrazzaPillars
{
    public int typeIndex;
    public string[] types;
    public BoolValue steelInGutter;
    public BoolValue atWall;
    public PillarSet[] pillarSets;
}

[Serializable]
public class PillarSet
{
    public ConditionsVector count;
    /// <summary>
    /// When unchecked, the end pillar where this set meets a neighbouring set is hidden.
    /// </summary>
    public BoolValue useLeftRight;
    public string leftRightKey;
    public Pillar[] pillars;
}

[Serializable]
public class Pillar
{
    public BoolValue alignPillar;
    public BoolValue useOffset;
    public ConditionsVector sideOffset;
    public BoolValue useDischarge;
    public bool hidden;
}

[Serializable]
public class AddOns
{
    public Bearing bearings;
    public Led[] ledSystems;
    public Led ledDesign;
    public Heating heating;
    /// <summary>
    /// One a bay, each holding one vent slot a roof field.
    /// </summary>
    public RoofVents[] roofVents;
    public LedStripe ledStripe;
    public AwningVolant volant;
    public Decor decor;
    public BoolValue housing;
    /// <summary>
    /// Index 0 is the top bar, index 1 the low bar.
    /// </summary>
    public BoolValue[] fabricBars;
}

[Serializable]
public class Bearing
{
    public bool available;
    public bool selected;
    public bool[] centers;
    public ConditionsVector[] centerOffsets;
}

[Serializable]
public class Led
{
    public string key;
    public bool available;
    public bool selected;
    public bool isOn;
    /// <summary>
    /// Spot spacing in mm: the spot count is the whole width divided by it in integers, so 7000
    /// over 1500 gives 4.
    /// </summary>
    public int distance;
    public int offset;
}

[Serializable]
public class Heating
{
    /// <summary>
    /// Heaters are shown only while this is above 0.
    /// </summary>
    public int type;
    public int[] allowedTypes;
    public ConditionsVector[] backCounts;
    public ConditionsVector[] frontCounts;
    public ConditionsVector backHeight;
    /// <summary>
    /// Read as sideCounts[0][side] for Artares; heaters sit length over count plus one apart, so 3
    /// over 4000 mm sit 1000 apart.
    /// </summary>
    public ConditionsVector[][] sideCounts;
}

[Serializable]
public class RoofVents
{
    public BoolValue[] vents;
}

public enum LedStripeVendor
{
    NONE
}

[Serializable]
public class LedStripe
{
    public bool roofAvailable;
    public bool roofSelected;
    public int type;
    public string[] possibleTypes;
    /// <summary>
    /// Hue from 0 to 1, turned into a full-saturation colour for the roof stripe, pillar LEDs and
    /// blade-roof LEDs.
    /// </summary>
    public float colorValue;
    public BoolValue longSide;
    public BoolValue shortSide;
}

[Serializable]
public class Decor
{
    public int mat;
    public string[] possibleDecors;
    public BoolValue decorRoof;
    public BoolValue decorSide;
    public BoolValue decorPillar;
}

[Serializable]
public class Shadowing
{
    public TerrazzaRoof roof;
    public TopSub[] tops;
    public FabricModel topFabric;
    public TopSub[] subs;
    public FabricModel subFabric;
    public Vertical[] verticals;
    public FabricModel verticalFabric;
    public PVCombi pvCombi;
}

/// <summary>The vertical combination of a PlazaViva roof: combi below 0 is none.</summary>
[Serializable]
public class PVCombi
{
    public int combi;
    public int form;
}

[Serializable]
public class TerrazzaRoof
{
    public bool available;
    public BoolValue extraColor;
    public FenveroColor color;
    public ConditionsVector[] angle;
    public string fabric;
    public int tiling;
    public ConditionsVector extend;
    public ConditionsVector overall;
    public ConditionsVector[] inOuts;
    public ConditionsVector segments;
    public ConditionsVector[] transportProfiles;
}

[Serializable]
public class TopSub
{
    public string key;
    public bool available;
    public bool selected;
    public ConditionsVector extend;
    public ConditionsVector inOut;
    public Led led;
}

[Serializable]
public class Vertical
{
    public string key;
    public bool available;
    public bool selected;
    /// <summary>
    /// Drop in mm as a plain int with no ConditionsVector range; the shading controller clamps it
    /// from zero up to a limit worked out from the heights and walls.
    /// </summary>
    public int inOut;
    public int type;
    public string[] possibleTypes;
    public int form;
    public string[] possibleForms;
    public BoolValue plus;
}

/// <summary>Category numbers of terrazza.cat that the code names.</summary>
public enum Category
{
    Blade = 5
}

/// <summary>Mounting of a vertical, compared with Vertical.type.</summary>
public enum VConfig
{
    Wall
}

[Serializable]
public class FabricModel
{
    public string fabric;
    public string[] fabricGroupKeys;
    public int tiling;
}

[Serializable]
public class UBE
{
    /// <summary>
    /// For each front, 0 makes one W50 field behind the pillars from first to last pillar; any
    /// other value gives one field between each pair of pillars.
    /// </summary>
    public int[] frontPos;
    public UnderSystem[] underSystems;
}

[Serializable]
public class UnderSystem
{
    public int classicType;
    public int[] possibleClassics;
    public int lowerType;
    public int[] possibleLowers;
    public UbeClassic[] classics;
    public WSevenTeen[] sevenTeens;
    public WFifty[] fiftys;
    /// <summary>
    /// One entry a front field; only 2 makes that field hold a W50, as lowerType 2 does for a side
    /// system.
    /// </summary>
    public int[] frontTypes;
    public int[] possibleBehinds;
    public int[] possibleBetweens;
}

[Serializable]
public class UbeClassic
{
    public ConditionsVector count;
}

[Serializable]
public class WSevenTeen
{
    public ConditionsVector count;
    public BoolValue useStulp;
}

[Serializable]
public class WFifty
{
    public ConditionsVector count;
    public int[] possibleTypes;
    public WFiftyElement[] elements;
}

[Serializable]
public class WFiftyElement
{
    public int type;
    /// <summary>
    /// When set, the model overwrites width.z with the field's width shared evenly: a 3 m field
    /// with 3 elements gives 1000 each; width.y becomes the whole field width either way.
    /// </summary>
    public bool autoWidth;
    public ConditionsVector width;
    public ConditionsVector height;
}
