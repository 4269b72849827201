using System.Linq;
using UnityEngine;

/// <summary>
/// The 3D model of a terrace product, on the root of its prefab: it lays out its parts from the
/// terrace's values. Parts a product does not have are left unset.
/// </summary>
public class Terrazzas : MonoBehaviour
{
    /// <summary>One a bay, in the order of the widths.</summary>
    public TerrazzaSystem[] Systems;
    /// <summary>One a pillar set; Artares has one a side.</summary>
    public PillarSystem[] PillarSystems;
    /// <summary>The frame's scalers, each following its direction's value of the bay or depth its index names.</summary>
    public PartScaler[] Scalers;
    /// <summary>One a vertical of the shading: left, right, front, second front; Artares one a side.</summary>
    public Verticaller[] Verticals;
    public VertiPlusser VertiPlus;
    /// <summary>One a LED system of the add-ons.</summary>
    public Distributor[] Leds;
    public AddOnSwitcher LedDesign;
    public GameObject RoofLedStripe;
    /// <summary>Artares: the heaters of each side.</summary>
    public Distributor[] SideHeatings;
    public Coupling CouplingScript;
    public BladeRoof BladeRoofScript;
    public GameObject FabricBarTop;
    public GameObject FabricBarLow;
    public UbeSetter ube;
    public bool singleFront;

    [HideInInspector]
    public bool[][] hiddenPillars;
    [HideInInspector]
    public float[][] pillarOffsets;
    /// <summary>The whole width in mm.</summary>
    [HideInInspector]
    public float widthSize;

    public void Setup(Terrazza terrazza, bool initialSetup)
    {
        if (initialSetup)
        {
            hiddenPillars = new bool[PillarSystems.Length][];
            pillarOffsets = new float[PillarSystems.Length][];
            for (int i = 0; i < Scalers.Length; i++)
            {
                Scalers[i].Offsets();
            }
            for (int s = 0; s < PillarSystems.Length; s++)
            {
                PillarSystems[s].Init(terrazza.cat, s);
            }
            for (int i = 0; i < Systems.Length; i++)
            {
                Systems[i].walls.Init(Systems.Length, i, terrazza.walls.Length);
            }
        }

        // Bays follow each other along z.
        widthSize = 0;
        for (int i = 0; i < Systems.Length; i++)
        {
            Systems[i].transform.localPosition = Vector3.forward * widthSize * 0.001f;
            widthSize += terrazza.widths[i].vector.z;
        }

        // The product turns in steps of 90 degrees and stays against the building, which runs
        // along x = 0, centred on z = 0 as the building row is: rotation 90 turns side 2 to it.
        transform.localRotation = Quaternion.Euler(0, terrazza.rotation, 0);
        Vector3 farCorner = transform.localRotation * new Vector3(terrazza.depths[0].vector.z, 0, widthSize) * 0.001f;
        transform.localPosition = new Vector3(Mathf.Max(0, -farCorner.x), 0, Mathf.Max(0, -farCorner.z) - Mathf.Abs(farCorner.z) * 0.5f);

        // Scalers first: the walls add their thickness to the scaled size.
        for (int i = 0; i < Scalers.Length; i++)
        {
            Scalers[i].Set(ScalerValue(terrazza, Scalers[i]));
            if (Scalers[i].direction == ProjectController.Directions.Width)
            {
                Scalers[i].SetVisibles(terrazza.widths.Length, Scalers[i].index);
            }
        }

        SetPillars(terrazza);

        AddOns addOns = terrazza.addOns;
        for (int i = 0; i < Systems.Length; i++)
        {
            Systems[i].walls.Set(terrazza.walls);
            if (addOns.roofVents != null && i < addOns.roofVents.Length)
            {
                Systems[i].roof.Set(addOns.roofVents[i], terrazza.roofFrames[i].vector.z, terrazza.widths[i].vector.z, ProjectController.Instance.showRoofVentIcons, i);
            }
            Heating heating = addOns.heating;
            if (heating.backCounts != null && i < heating.backCounts.Length)
            {
                SetHeatings(Systems[i].HeatingsBack, heating.backCounts[i].vector.z, terrazza.widths[i].vector.z, heating.type);
                Transform back = Systems[i].HeatingsBack.transform;
                back.localPosition = new Vector3(back.localPosition.x, heating.backHeight.vector.z * 0.001f, back.localPosition.z);
            }
            if (heating.frontCounts != null && i < heating.frontCounts.Length)
            {
                SetHeatings(Systems[i].HeatingsFront, heating.frontCounts[i].vector.z, terrazza.widths[i].vector.z, heating.type);
            }
            SetTopAndSub(terrazza.shadowing, i);
            if (Systems[i].cabrio != null)
            {
                Systems[i].cabrio.Set(terrazza.shadowing.roof, terrazza.widths[i].vector.z, terrazza.shadowing.roof.extend.vector.z, i);
            }
        }
        for (int s = 0; s < SideHeatings.Length; s++)
        {
            SetHeatings(SideHeatings[s], addOns.heating.sideCounts[0][s].vector.z, SideLength(terrazza, s), addOns.heating.type);
        }

        // The roof falls from the building to the front; the LED spots under it tilt with it.
        terrazza.pitch = Mathf.Atan2(terrazza.height.vector.z - terrazza.heightFront.vector.z, terrazza.depths[0].vector.z) * Mathf.Rad2Deg;
        for (int i = 0; i < Leds.Length; i++)
        {
            Led led = addOns.ledSystems[i];
            Leds[i].Set((int)widthSize / led.distance, led.distance, led.offset);
            for (int s = 0; s < Leds[i].AddOnObjects.Length; s++)
            {
                Leds[i].AddOnObjects[s].Set(terrazza.pitch);
            }
            Leds[i].Show(led.selected);
            Leds[i].Switch(led.isOn);
        }
        if (LedDesign != null)
        {
            LedDesign.gameObject.SetActive(addOns.ledDesign != null && addOns.ledDesign.selected);
            LedDesign.Switch(addOns.ledDesign != null && addOns.ledDesign.isOn);
        }
        if (RoofLedStripe != null)
        {
            RoofLedStripe.SetActive(addOns.ledStripe != null && addOns.ledStripe.roofSelected);
            // The roof stripe and the pillar LEDs shine in the colour of the LED colour slider.
            foreach (Renderer led in PillarSystems.SelectMany(p => p.PillarSetters).SelectMany(p => p.LedCombis).SelectMany(c => c.objects).Append(RoofLedStripe).SelectMany(o => o.GetComponentsInChildren<Renderer>(true)))
            {
                led.material.color = Color.HSVToRGB(addOns.ledStripe.colorValue, 1, 1);
            }
        }
        if (FabricBarTop != null)
        {
            FabricBarTop.SetActive(addOns.fabricBars[0].selected);
            FabricBarLow.SetActive(addOns.fabricBars[1].selected);
        }

        if (CouplingScript != null)
        {
            // A coupling joins the roof where it rests on an inner pillar.
            if (PillarSystems[0].activeCount > 2)
            {
                CouplingScript.Set(terrazza.widths[0].vector.z, terrazza.terrazzaPillars.steelInGutter.selected, pillarOffsets[0], terrazza.roofFrames[0].vector.z);
            }
            else
            {
                CouplingScript.Off();
            }
        }

        if (BladeRoofScript != null)
        {
            BladeRoofScript.Set(terrazza);
            LedStripe stripe = addOns.ledStripe;
            BladeRoofScript.SwitchRoofLEDs(stripe.shortSide.selected, stripe.longSide.selected, Color.HSVToRGB(stripe.colorValue, 1, 1));
        }

        SetVerticals(terrazza);
        SetUbe(terrazza);
    }

    /// <summary>Bay i's top and sub, where the shading has them.</summary>
    private void SetTopAndSub(Shadowing shadowing, int i)
    {
        TerrazzaSystem system = Systems[i];
        if (system.Top != null)
        {
            system.Top.SetActive(shadowing.tops != null && i < shadowing.tops.Length && shadowing.tops[i].selected);
        }
        if (system.Sub != null)
        {
            TopSub sub = shadowing.subs != null && i < shadowing.subs.Length ? shadowing.subs[i] : null;
            system.Sub.SetActive(sub != null && sub.selected);
            if (sub != null)
            {
                system.SubFabric.localScale = new Vector3(system.SubFabric.localScale.x, sub.inOut.vector.z * 0.001f, system.SubFabric.localScale.z);
                system.SubLed.gameObject.SetActive(sub.led.selected);
                system.SubLed.Switch(sub.led.isOn);
            }
        }
    }

    /// <summary>
    /// The W50 glazings of the under-glazing: each field that holds one shows its elements side by
    /// side over the field, and the elements' widths may reach the field's width.
    /// </summary>
    private void SetUbe(Terrazza terrazza)
    {
        if (terrazza.ube == null)
        {
            return;
        }
        for (int s = 0; s < ube.UbeSystems.Length && s < terrazza.ube.underSystems.Length; s++)
        {
            for (int p = 0; p < ube.UbeSystems[s].Fifties.Length; p++)
            {
                PillarSystem fifty = ube.UbeSystems[s].Fifties[p];
                Vector2 field = UbeField(terrazza, s, p);
                fifty.gameObject.SetActive(field.y > 0);
                if (field.y > 0)
                {
                    WFifty data = terrazza.ube.underSystems[s].fiftys[p];
                    fifty.activeCount = data.count.vector.z;
                    for (int e = 0; e < fifty.PillarSetters.Length; e++)
                    {
                        PillarSetter element = fifty.PillarSetters[e];
                        element.gameObject.SetActive(e < fifty.activeCount);
                        element.transform.localPosition = Vector3.forward * (field.x + field.y * (e + 0.5f) / fifty.activeCount);
                        element.PillarSelectScript.Set(new object[] { s, p, e });
                        data.elements[e].width.vector.y = (int)(field.y * 1000);
                        if (data.elements[e].autoWidth)
                        {
                            data.elements[e].width.vector.z = (int)(field.y * 1000) / fifty.activeCount;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Where field p of under system s lies, (start, width) in metres, if it holds a W50: the sides
    /// (0, 1) along the depth with their lower type, the fronts (2, 4) behind the pillars as one
    /// field or between them field by field.
    /// </summary>
    private Vector2 UbeField(Terrazza terrazza, int s, int p)
    {
        UnderSystem system = terrazza.ube.underSystems[s];
        if (s < 2)
        {
            int depth = terrazza.depths[s == 0 ? 0 : terrazza.depths.Length - 1].vector.z;
            return p == 0 && system.lowerType == 2 ? new Vector2(0, depth * 0.001f) : Vector2.zero;
        }
        int front = s == 4 ? 1 : 0;
        if ((s != 2 && s != 4) || system.frontTypes[p] != 2 || front >= pillarOffsets.Length)
        {
            return Vector2.zero;
        }
        float[] offsets = pillarOffsets[front];
        if (terrazza.ube.frontPos[front] == 0)
        {
            return p == 0 ? new Vector2(offsets[0], offsets[offsets.Length - 1] - offsets[0]) : Vector2.zero;
        }
        return p < offsets.Length - 1 ? new Vector2(offsets[p], offsets[p + 1] - offsets[p]) : Vector2.zero;
    }

    private void SetPillars(Terrazza terrazza)
    {
        PillarSet[] sets = terrazza.terrazzaPillars.pillarSets;
        int gutterOffset = TerrazzaController.Instance.frontGutterOffsets[terrazza.cat];
        // Aligned end pillars sit under the front gutter's ends; the last one's offset is negative.
        int[] roofBarOffsets = { gutterOffset, -gutterOffset };
        for (int s = 0; s < PillarSystems.Length; s++)
        {
            bool isBlade = terrazza.cat == (int)Category.Blade;
            int width = isBlade ? terrazza.widths[0].vector.z : (int)widthSize;
            int depth = terrazza.depths[0].vector.z;
            // One set a bay when they are as many; otherwise one set spans every bay.
            if (!isBlade && sets.Length > 1 && sets.Length == terrazza.widths.Length)
            {
                width = terrazza.widths[s].vector.z;
                depth = terrazza.depths[s].vector.z;
            }
            // The pillars stand on the front wall; Artares' on the wall of their side.
            int wallHeight = terrazza.walls[isBlade ? s : 1].vector.z;
            // Where two sets meet, each end pillar there shows only when it is enabled.
            bool hideFirst = !isBlade && s > 0 && !sets[s].useLeftRight.selected;
            bool hideLast = !isBlade && s < sets.Length - 1 && !sets[s].useLeftRight.selected;

            PillarSystems[s].Set(terrazza, sets[s], terrazza.terrazzaPillars.steelInGutter.selected, width, depth, terrazza.heightFront.vector.z, wallHeight, terrazza.terrazzaPillars.typeIndex, roofBarOffsets, hideLast, hideFirst, out pillarOffsets[s], s);

            if (!isBlade)
            {
                int count = PillarSystems[s].activeCount;
                hiddenPillars[s] = new bool[count];
                hiddenPillars[s][0] = hideFirst;
                hiddenPillars[s][count - 1] = hideLast;
            }
            if (terrazza.addOns.ledStripe != null)
            {
                PillarSystems[s].LedStripe(terrazza.addOns.ledStripe.type);
            }
        }
    }

    private void SetVerticals(Terrazza terrazza)
    {
        Vertical[] verticals = terrazza.shadowing.verticals;
        for (int v = 0; v < Verticals.Length; v++)
        {
            if (verticals[v].selected)
            {
                float[] offsets;
                float systemWidth;
                if (terrazza.cat == (int)Category.Blade)
                {
                    offsets = pillarOffsets[v];
                    systemWidth = SideLength(terrazza, v) * 0.001f;
                }
                else if (v < 2)
                {
                    // The side verticals run from the building to the front.
                    systemWidth = terrazza.depths[v == 0 ? 0 : terrazza.depths.Length - 1].vector.z * 0.001f;
                    offsets = new float[] { 0, systemWidth };
                }
                else
                {
                    offsets = pillarOffsets[v - 2];
                    systemWidth = (PillarSystems.Length > 1 ? terrazza.widths[v - 2].vector.z : widthSize) * 0.001f;
                }
                Verticals[v].ScaleWidth(offsets, verticals[v], systemWidth, v);
            }
            Verticals[v].Show(verticals[v].selected);
            Verticals[v].Appearance(verticals[v].type, verticals[v].form, verticals[v].plus.selected);
            Verticals[v].InOut(verticals[v].inOut * 0.001f);
        }
        if (VertiPlus != null)
        {
            if (verticals[0].plus.selected)
            {
                VertiPlus.Set(verticals);
            }
            else
            {
                VertiPlus.Off();
            }
        }
    }

    /// <summary>The length of an Artares side: sides 0 and 2 run along the depth.</summary>
    public int SideLength(Terrazza terrazza, int side)
    {
        return side % 2 == 0 ? terrazza.depths[0].vector.z : terrazza.widths[0].vector.z;
    }

    /// <summary>count heaters spread evenly over length mm, shown while a heating type is chosen.</summary>
    private void SetHeatings(Distributor heatings, int count, int length, int type)
    {
        int distance = length / (count + 1);
        heatings.Set(count, distance, distance);
        heatings.Show(type > 0);
    }

    private int ScalerValue(Terrazza terrazza, PartScaler scaler)
    {
        switch (scaler.direction)
        {
            case ProjectController.Directions.Width:
                return terrazza.widths[scaler.index].vector.z;
            case ProjectController.Directions.Depth:
            case ProjectController.Directions.DepthAsWidth:
                return terrazza.depths[scaler.index].vector.z;
            case ProjectController.Directions.Height:
                return terrazza.height.vector.z;
            case ProjectController.Directions.HeightFront:
                return terrazza.heightFront.vector.z;
            case ProjectController.Directions.RoofExtend:
                return terrazza.shadowing.roof.extend.vector.z;
            case ProjectController.Directions.Extend:
                return terrazza.shadowing.tops[scaler.index].extend.vector.z;
            default:
                return terrazza.shadowing.tops[scaler.index].inOut.vector.z;
        }
    }

    public void SetFabricBarTop(bool isOn)
    {
        ProjectController.Instance.AddUndo();
        ProjectController.Instance.actualProject.terrazza.addOns.fabricBars[0].selected = isOn;
        ProjectController.Instance.RefreshTerrazza(true);
    }

    public void SetFabricBarLow(bool isOn)
    {
        ProjectController.Instance.AddUndo();
        ProjectController.Instance.actualProject.terrazza.addOns.fabricBars[1].selected = isOn;
        ProjectController.Instance.RefreshTerrazza(true);
    }
}
