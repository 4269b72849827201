// The host's product models: what each prefab of TerrazzaController.Prefabs holds, built in code
// with blank placeholders for the art. Every stretched part is modelled 1 m long from its pivot, so
// a PartScaler gives it the model's length; components are wired as the prefab wires them.
using System.Linq;
using UnityEngine;
using Directions = ProjectController.Directions;

public static class ModelBuilder
{
    /// <summary>Bays (widths) of each Terrazza and Sempra product, by product index.</summary>
    private static readonly int[] bays = { 1, 2, 2, 3, 1, 1, 1, 1, 1, 1, 2, 3 };

    private const int pillarsPerSet = 8;
    private const int ventSlots = 24;
    private const int heatersPerRow = 5;
    private const int ledSpots = 28;
    private const int blades = 37;
    private const int ubeFields = 8;
    private const int elementsPerFifty = 4;

    /// <summary>Layers of what ClickObject hits: pillars, roof-vent toggles, under-glazing elements.</summary>
    public const int PillarLayer = 8;
    public const int RoofVentLayer = 9;
    public const int ElementLayer = 10;

    /// <summary>The project's materials that the model's parts show.</summary>
    private static ProjectController materials;

    /// <summary>A Terrazza, Sempra or Pure model: its bays, pillar rows, verticals and add-ons.</summary>
    public static void Terrace(GameObject model, int index, bool pure, ProjectController project)
    {
        materials = project;
        Terrazzas terrazzas = model.AddComponent<Terrazzas>();
        int bayCount = pure ? 1 : bays[index];
        // Product 1 has two fronts at their own depths, each with its pillar set.
        bool twoFronts = !pure && index == 1;
        terrazzas.singleFront = !twoFronts;
        terrazzas.Systems = new TerrazzaSystem[bayCount];
        terrazzas.Scalers = new PartScaler[0];
        for (int i = 0; i < bayCount; i++)
        {
            terrazzas.Systems[i] = Bay(terrazzas, i, twoFronts ? i : 0, false);
        }

        terrazzas.PillarSystems = new PillarSystem[twoFronts ? 2 : 1];
        terrazzas.Verticals = new Verticaller[twoFronts ? 4 : 3];
        GameObject left = SceneBuilder.Child(terrazzas.Systems[0].gameObject, "VerticalLeft");
        GameObject right = SceneBuilder.Child(terrazzas.Systems[bayCount - 1].gameObject, "VerticalRight");
        Add(ref terrazzas.Scalers.First(s => s.direction == Directions.Width && s.index == bayCount - 1).Lasts, right.transform);
        terrazzas.Verticals[0] = Vertical(left, 0, true);
        terrazzas.Verticals[1] = Vertical(right, 0, true);
        for (int s = 0; s < terrazzas.PillarSystems.Length; s++)
        {
            GameObject parent = twoFronts ? terrazzas.Systems[s].gameObject : model;
            terrazzas.PillarSystems[s] = Pillars(parent, "Pillars" + (twoFronts ? s.ToString() : ""), pillarsPerSet, 0);
            terrazzas.Verticals[2 + s] = Vertical(SceneBuilder.Child(terrazzas.PillarSystems[s].gameObject, "VerticalFront"), 0, false);
        }

        VertiPlusser plus = SceneBuilder.Child(model, "VertiPlus").AddComponent<VertiPlusser>();
        plus.Combinations = Enumerable.Range(1, 7).Select(c => Combination(plus.gameObject, "Combination" + c)).ToArray();
        plus.Standards = new[] { SceneBuilder.Child(plus.gameObject, "Standard") };
        terrazzas.VertiPlus = plus;

        if (pure)
        {
            terrazzas.Leds = new Distributor[0];
            terrazzas.RoofLedStripe = SceneBuilder.Part(model, "RoofLedStripe", SceneBuilder.Material("Led")).gameObject;
            Coupling coupling = SceneBuilder.Child(terrazzas.PillarSystems[0].gameObject, "Coupling").AddComponent<Coupling>();
            coupling.Main = SceneBuilder.Child(coupling.gameObject, "Main");
            coupling.FrontCouplings = new[] { SceneBuilder.Child(coupling.Main, "FrontCoupling0").transform, SceneBuilder.Child(coupling.Main, "FrontCoupling1").transform };
            coupling.BackCoupling = SceneBuilder.Child(coupling.Main, "BackCoupling").transform;
            coupling.BackCoupling.localPosition = Vector3.left;
            terrazzas.CouplingScript = coupling;
        }
        else
        {
            terrazzas.Leds = new[] { Distributor(model, "Leds", ledSpots) };
            terrazzas.LedDesign = Switcher(model, "LedDesign");
        }
        terrazzas.SideHeatings = new Distributor[0];
        // The under-glazing: the sides along the depth, the fronts under their pillar rows.
        terrazzas.ube = SceneBuilder.Child(model, "Ube").AddComponent<UbeSetter>();
        GameObject[] ubeParents = { terrazzas.Systems[0].gameObject, terrazzas.Systems[bayCount - 1].gameObject, terrazzas.PillarSystems[0].gameObject, terrazzas.ube.gameObject, twoFronts ? terrazzas.PillarSystems[1].gameObject : null };
        terrazzas.ube.UbeSystems = new UbeSystem[twoFronts ? 5 : 3];
        for (int s = 0; s < terrazzas.ube.UbeSystems.Length; s++)
        {
            UbeSystem system = SceneBuilder.Child(ubeParents[s], "Ube" + s).AddComponent<UbeSystem>();
            system.Fifties = Enumerable.Range(0, s < 2 ? 1 : s == 3 ? 0 : ubeFields).Select(p => Fifty(system.gameObject, "Fifty" + p)).ToArray();
            if (s < 2)
            {
                system.transform.localEulerAngles = new Vector3(0, 90, 0);
            }
            terrazzas.ube.UbeSystems[s] = system;
        }
        Add(ref terrazzas.Scalers.First(sc => sc.direction == Directions.Width && sc.index == bayCount - 1).Lasts, terrazzas.ube.UbeSystems[1].transform);
    }

    /// <summary>
    /// An awning: arms from the wall to the front bar, which swings out on the rotary part with
    /// the fabric's corners, the volant parts and the LEDs; the fabric roll, the consoles, the
    /// heaters and the variants at the wall. dimensions shows its measures, armBar is the arms' bar;
    /// an awning whose volant is plus carries a plus volant.
    /// </summary>
    public static void Awning(GameObject model, ProjectController project, Dimensioning dimensions, Transform armBar, bool plus)
    {
        materials = project;
        Awnings awnings = model.AddComponent<Awnings>();
        AwningVariables parts = model.AddComponent<AwningVariables>();
        awnings.AwningVariablesScript = parts;
        awnings.LedControllerScript = model.AddComponent<LedController>();
        awnings.RotationCurve = new AnimationCurve(new Keyframe(0, 0, 4, 4), new Keyframe(0.25f, 1, 0, 0));
        awnings.Dimensions = new[] { dimensions };
        awnings.WithDimensions = new Transform[0];
        awnings.DepthDimensions = new Transform[0];
        awnings.HeigthDimensions = new Transform[0];
        awnings.HeigthFrontDimensions = new Transform[0];
        awnings.AwningsFabricLine = SceneBuilder.Child(model, "FabricLine").AddComponent<LineRenderer>();

        GameObject rotary = SceneBuilder.Child(model, "Rotary");
        GameObject front = SceneBuilder.Child(rotary, "Front");
        parts.MoveDepthParts.Add(front.transform);
        parts.RotaryParts = new[] { rotary.transform, null, null, null, null };
        Transform frontBar = SceneBuilder.Part(front, "FrontBar", materials.MetalMaterial);
        frontBar.localPosition = Vector3.down * 0.1f;
        parts.ScaleWithParts.Add(frontBar);
        Transform plusBar = SceneBuilder.Part(front, "FrontBarPlus", materials.MetalMaterial);
        plusBar.localPosition = Vector3.down * 0.1f;
        parts.ScaleWithParts.Add(plusBar);
        parts.FrontLowRenderers = new[] { frontBar.GetComponent<Renderer>(), plusBar.GetComponent<Renderer>() };
        // Variant 0, the plain front bar, is the one the model shows until the scripts switch.
        GameObject wallProfile = SceneBuilder.Child(model, "WallProfile");
        plusBar.gameObject.SetActive(false);
        wallProfile.SetActive(false);
        parts.Variants = new[] { new Variant { Parts = new[] { frontBar.gameObject } }, new Variant { Parts = new[] { plusBar.gameObject } }, new Variant { Parts = new[] { wallProfile } } };

        // Corners in the order of the fabric mesh: wall left, wall right, front right, front left.
        Transform wallRight = SceneBuilder.Child(model, "WallRight").transform;
        Transform frontRight = SceneBuilder.Child(front, "FrontRight").transform;
        parts.MoveWithParts.AddRange(new[] { wallRight, frontRight });
        parts.FabricPositions = new[] { SceneBuilder.Child(model, "WallLeft").transform, wallRight, frontRight, SceneBuilder.Child(front, "FrontLeft").transform };
        parts.WallHandleLeft = parts.FabricPositions[0];
        parts.WallHandleRight = wallRight;
        parts.FrontHandleLeft = parts.FabricPositions[3];
        parts.FrontHandleRight = frontRight;

        // The volants hang from the front over its width, which their parents take as their scale;
        // the LED spots sit along the front, unscaled.
        Transform volants = SceneBuilder.Child(front, "Volants").transform;
        parts.ScaleWithParts.Add(volants);
        parts.VolantStandard = SceneBuilder.Child(volants.gameObject, "Volant").transform;
        parts.StandardRenderer = SceneBuilder.Part(parts.VolantStandard.gameObject, "VolantFabric", materials.VolantMaskMaterials[0]).GetComponent<Renderer>();
        parts.VolantPlusSetters = plus ? new[] { PlusVolant(front) } : new VolantPlusSetter[0];
        parts.ScaleWithParts.AddRange(parts.VolantPlusSetters.Select(p => p.transform));

        parts.LedParent = Distributor(front, "Leds", 1).transform;
        parts.LedBars = new[] { SceneBuilder.Child(front, "LedBar") };

        // The roll shows the awning's fabric, which the fabric choice and the project's start set.
        parts.FabricRoll = SceneBuilder.Part(model, "FabricRoll", materials.VolantMaskMaterials[0]);
        parts.fabricRollOffset = 0.05f;
        parts.LeftOffsets = new[] { SceneBuilder.Part(model, "Cassette", materials.DecorRoofMaterial) };
        parts.CenterParts.AddRange(Enumerable.Range(0, 3).Select(i => SceneBuilder.Part(model, "Console" + i, materials.MetalMaterial)));
        parts.HeatingsBack = Distributor(model, "Heatings", 3);
        parts.Heatings = parts.HeatingsBack.AddOnObjects.Select(h =>
        {
            HeatingSwitcher heating = h.gameObject.AddComponent<HeatingSwitcher>();
            heating.Types = new[] { SceneBuilder.Child(h.gameObject, "NoHeating"), SceneBuilder.Child(h.gameObject, "Tempura") };
            return heating;
        }).ToArray();
        parts.RoofParts = new GameObject[0];
        parts.DeselectedForRoofParts = new GameObject[0];

        // The coupled arms are laid out at the edges with the first pair, then moved as one.
        GameObject coupled = SceneBuilder.Child(model, "CoupleArms");
        awnings.LeftArms = new[] { Arm(model, "LeftArm", false, armBar), Arm(coupled, "LeftArmCoupled", false, armBar) };
        awnings.RightArms = new[] { Arm(model, "RightArm", true, armBar), Arm(coupled, "RightArmCoupled", true, armBar) };
        awnings.CoupleArms = coupled.transform;
    }

    /// <summary>A folding arm: its two connectors at the elbow, each with the handle its bar starts from.</summary>
    private static AwningsArm Arm(GameObject model, string name, bool isRight, Transform armBar)
    {
        AwningsArm arm = SceneBuilder.Child(model, name).AddComponent<AwningsArm>();
        arm.isRight = isRight;
        arm.ArmBarPrefab = armBar;
        arm.CenterConnectorBack = SceneBuilder.Child(arm.gameObject, "ElbowBack").transform;
        arm.CenterConnectorBackHandle = SceneBuilder.Child(arm.CenterConnectorBack.gameObject, "Handle").transform;
        arm.CenterConnectorFront = SceneBuilder.Child(arm.gameObject, "ElbowFront").transform;
        arm.CenterConnectorFrontHandle = SceneBuilder.Child(arm.CenterConnectorFront.gameObject, "Handle").transform;
        return arm;
    }

    /// <summary>The plus volant: its fabric let down from the front, with its bar at the lower edge.</summary>
    private static VolantPlusSetter PlusVolant(GameObject parent)
    {
        VolantPlusSetter plus = SceneBuilder.Child(parent, "PlusVolant").AddComponent<VolantPlusSetter>();
        plus.Plus = SceneBuilder.Child(plus.gameObject, "Plus");
        plus.VolantPlus = SceneBuilder.Child(plus.gameObject, "PlusFabric").transform;
        GameObject barParent = SceneBuilder.Child(plus.gameObject, "PlusBarHolder");
        plus.PlusBar = SceneBuilder.Part(barParent, "PlusBar", materials.MetalMaterial);
        Renderer front = SceneBuilder.Part(plus.VolantPlus.gameObject, "Front", materials.PlusFrontMaterials[0]).GetComponent<Renderer>();
        Renderer back = SceneBuilder.Part(plus.VolantPlus.gameObject, "Back", materials.PlusBackMaterials[0]).GetComponent<Renderer>();
        plus.PlusRenderers = new[] { front, back };
        plus.MeshFilters = new[] { front.gameObject.AddComponent<MeshFilter>(), back.gameObject.AddComponent<MeshFilter>() };
        plus.MeshFilters[0].mesh = MeshCreator.CreateFrontMesh();
        plus.MeshFilters[1].mesh = MeshCreator.CreateBackMesh();
        return plus;
    }

    /// <summary>A W50 glazing: its elements, each with a highlight and a click target.</summary>
    private static PillarSystem Fifty(GameObject parent, string name)
    {
        PillarSystem fifty = SceneBuilder.Child(parent, name).AddComponent<PillarSystem>();
        fifty.PillarSetters = new PillarSetter[elementsPerFifty];
        for (int e = 0; e < elementsPerFifty; e++)
        {
            GameObject element = SceneBuilder.Child(fifty.gameObject, "Element" + e);
            PillarSetter setter = element.AddComponent<PillarSetter>();
            setter.HighlightUI = SceneBuilder.Child(element, "Highlight");
            GameObject target = SceneBuilder.Child(element, "ClickTarget");
            target.layer = ElementLayer;
            target.AddComponent<BoxCollider>();
            setter.ClickTarget = target;
            setter.PillarSelectScript = target.AddComponent<PillarSelect>();
            fifty.PillarSetters[e] = setter;
        }
        return fifty;
    }

    /// <summary>The Artares model: one bay with four walls, a pillar row on each side and the blade roof.</summary>
    public static void Artares(GameObject model, ProjectController project)
    {
        materials = project;
        Terrazzas terrazzas = model.AddComponent<Terrazzas>();
        terrazzas.singleFront = true;
        terrazzas.Scalers = new PartScaler[0];
        terrazzas.Systems = new[] { Bay(terrazzas, 0, 0, true) };
        terrazzas.PillarSystems = new PillarSystem[4];
        terrazzas.Verticals = new Verticaller[4];
        terrazzas.SideHeatings = new Distributor[4];
        for (int s = 0; s < 4; s++)
        {
            terrazzas.PillarSystems[s] = Pillars(model, "Side" + s, 4, 0);
            GameObject side = terrazzas.PillarSystems[s].gameObject;
            terrazzas.Verticals[s] = Vertical(SceneBuilder.Child(side, "Vertical"), 1, false);
            terrazzas.SideHeatings[s] = Distributor(side, "Heatings", heatersPerRow);
        }
        terrazzas.Leds = new Distributor[0];
        terrazzas.BladeRoofScript = BladeRoof(model);
        Add(ref terrazzas.Scalers.First(s => s.direction == Directions.Height).Lasts, terrazzas.BladeRoofScript.transform);
        terrazzas.ube = SceneBuilder.Child(model, "Ube").AddComponent<UbeSetter>();
        terrazzas.ube.UbeSystems = new UbeSystem[0];
    }

    /// <summary>
    /// One bay: its roof with the vent slots, walls, gutter and heaters, and the scalers that
    /// follow its width, its depth and the two heights.
    /// </summary>
    private static TerrazzaSystem Bay(Terrazzas terrazzas, int index, int depthIndex, bool fourSides)
    {
        GameObject bayObject = SceneBuilder.Child(terrazzas.gameObject, "Bay" + index);
        TerrazzaSystem bay = bayObject.AddComponent<TerrazzaSystem>();
        PartScaler width = Scaler(bayObject, "Width", Directions.Width, index);
        PartScaler depth = Scaler(bayObject, "Depth", Directions.Depth, depthIndex);
        PartScaler height = Scaler(bayObject, "Height", Directions.Height, 0);
        PartScaler heightFront = Scaler(bayObject, "HeightFront", Directions.HeightFront, 0);
        terrazzas.Scalers = terrazzas.Scalers.Concat(new[] { width, depth, height, heightFront }).ToArray();

        Transform panel = SceneBuilder.Child(bayObject, "RoofPanel").transform;
        Add(ref width.Scalers, panel);
        Add(ref depth.Scalers, panel);
        Transform back = SceneBuilder.Part(bayObject, "RoofBack", materials.DecorRoofMaterial);
        Add(ref width.Scalers, back);
        Add(ref height.Lasts, back);
        Transform gutter = SceneBuilder.Part(bayObject, "Gutter", materials.DecorSideMaterial);
        Add(ref width.Scalers, gutter);
        Add(ref depth.Lasts, gutter);
        Add(ref heightFront.Lasts, gutter);

        if (!fourSides)
        {
            bay.roof = Roof(bayObject);
            Add(ref height.Lasts, bay.roof.transform);
            bay.HeatingsBack = Distributor(bayObject, "HeatingsBack", heatersPerRow);
            bay.HeatingsFront = Distributor(bayObject, "HeatingsFront", heatersPerRow);
            Add(ref depth.Lasts, bay.HeatingsFront.transform);

            // The top runs out from the building under the roof; the sub hangs at the front.
            bay.Top = SceneBuilder.Child(bayObject, "Top");
            Add(ref height.Lasts, bay.Top.transform);
            PartScaler topExtend = Scaler(bay.Top, "Extend", Directions.Extend, index);
            topExtend.Lasts = new[] { SceneBuilder.Part(bay.Top, "TopBar", materials.MetalMaterial) };
            PartScaler topInOut = Scaler(bay.Top, "InOut", Directions.ExtendInOut, index);
            topInOut.Scalers = new[] { SceneBuilder.Part(bay.Top, "TopFabric", materials.TopMaterials[0]) };
            terrazzas.Scalers = terrazzas.Scalers.Concat(new[] { topExtend, topInOut }).ToArray();
            bay.Sub = SceneBuilder.Child(bayObject, "Sub");
            Add(ref depth.Lasts, bay.Sub.transform);
            Add(ref heightFront.Lasts, bay.Sub.transform);
            bay.SubFabric = SceneBuilder.Part(bay.Sub, "SubFabric", materials.SubMaterials[0]);
            bay.SubLed = Switcher(bay.Sub, "SubLed");
        }

        // Walls in the order the model's walls have: a side, the front, the other side, the back.
        // Artares' sides follow its pillar sides, side 0 being the far one.
        WallController walls = SceneBuilder.Child(bayObject, "Walls").AddComponent<WallController>();
        walls.Walls = new Transform[fourSides ? 4 : 3];
        for (int i = 0; i < walls.Walls.Length; i++)
        {
            Transform wall = SceneBuilder.Child(walls.gameObject, "Wall" + i).transform;
            wall.gameObject.AddComponent<MeshRenderer>();
            walls.Walls[i] = wall;
            if (i % 2 == 0)
            {
                Add(ref depth.Scalers, wall);
                if ((i == 0) == fourSides)
                {
                    Add(ref width.Lasts, wall);
                }
                else
                {
                    Add(ref width.Firsts, wall);
                }
            }
            else
            {
                Add(ref width.Scalers, wall);
                if (i == 1)
                {
                    Add(ref depth.Lasts, wall);
                }
            }
        }
        bay.walls = walls;
        return bay;
    }

    /// <summary>A bay's roof with a vent and a vent toggle in each slot.</summary>
    private static RoofSetter Roof(GameObject bayObject)
    {
        RoofSetter roof = SceneBuilder.Child(bayObject, "Roof").AddComponent<RoofSetter>();
        roof.Toggles = new GameObject[ventSlots];
        roof.Vents = new GameObject[ventSlots];
        for (int i = 0; i < ventSlots; i++)
        {
            roof.Toggles[i] = SceneBuilder.Child(roof.gameObject, "Toggle" + i);
            roof.Toggles[i].AddComponent<RoofVentToggle>();
            roof.Toggles[i].AddComponent<BoxCollider>();
            roof.Toggles[i].layer = RoofVentLayer;
            roof.Toggles[i].SetActive(false);
            roof.Vents[i] = SceneBuilder.Child(roof.gameObject, "Vent" + i);
            roof.Vents[i].SetActive(false);
        }
        return roof;
    }

    /// <summary>A pillar row: each pillar with its post stretched to the height, its types, LEDs and click target.</summary>
    private static PillarSystem Pillars(GameObject parent, string name, int count, int xOffset)
    {
        PillarSystem system = SceneBuilder.Child(parent, name).AddComponent<PillarSystem>();
        system.xOffset = xOffset;
        system.PillarSetters = new PillarSetter[count];
        string[] typeNames = { "Square", "Round", "Artares" };
        for (int i = 0; i < count; i++)
        {
            GameObject pillar = SceneBuilder.Child(system.gameObject, "Pillar" + i);
            PillarSetter setter = pillar.AddComponent<PillarSetter>();
            setter.thisTransform = pillar.transform;
            setter.HeightScaler = pillar.AddComponent<PartScaler>();
            setter.HeightScaler.direction = Directions.Height;
            setter.HeightScaler.Firsts = new Transform[0];
            setter.HeightScaler.Lasts = new Transform[0];
            GameObject post = SceneBuilder.Part(pillar, "Post", materials.MetalMaterial).gameObject;
            setter.HeightScaler.Scalers = new[] { post.transform };
            setter.LastPositioner = pillar.AddComponent<PartScaler>();
            setter.LastPositioner.direction = Directions.Height;
            setter.LastPositioner.Firsts = new Transform[0];
            setter.LastPositioner.Lasts = new[] { SceneBuilder.Part(pillar, "Head", materials.DecorPillarMaterial) };
            setter.LastPositioner.Scalers = new Transform[0];
            // A type's discharge parts sit on its meshes, so they hide with them; the round type has no closed part.
            setter.pillarTypes = typeNames.Select(t =>
            {
                GameObject[] meshes = { SceneBuilder.Child(pillar, t + "First"), SceneBuilder.Child(pillar, t + "Middle"), SceneBuilder.Child(pillar, t + "Last") };
                return new PillarType
                {
                    meshes = meshes,
                    wallMeshes = new[] { SceneBuilder.Child(pillar, t + "WallFirst"), SceneBuilder.Child(pillar, t + "WallMiddle"), SceneBuilder.Child(pillar, t + "WallLast") },
                    discharges = new[] { new Combination { objects = meshes.Select(m => SceneBuilder.Child(m, "Discharge")).ToArray() } },
                    noDischarges = t == "Round" ? new Combination[0] : new[] { new Combination { objects = meshes.Select(m => SceneBuilder.Child(m, "NoDischarge")).ToArray() } }
                };
            }).ToArray();
            setter.LedCombis = new[] { "Led400", "Led1600" }.Select(n => new Combination { objects = new[] { SceneBuilder.Part(pillar, n, SceneBuilder.Material("Led")).gameObject } }).ToArray();
            setter.HighlightUI = SceneBuilder.Child(pillar, "Highlight");
            // The click target runs up the post.
            GameObject target = SceneBuilder.Child(post, "ClickTarget");
            target.layer = PillarLayer;
            target.transform.localScale = new Vector3(0.2f, 1, 0.2f);
            target.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
            setter.ClickTarget = target;
            setter.PillarSelectScript = target.AddComponent<PillarSelect>();
            system.PillarSetters[i] = setter;
        }
        return system;
    }

    /// <summary>
    /// A vertical: its bar stretched over its width, the meshes of each type and form, the fabric
    /// that extends down, and its seconds. A side vertical is turned to run along the depth.
    /// </summary>
    private static Verticaller Vertical(GameObject go, int secondCount, bool alongDepth)
    {
        if (alongDepth)
        {
            go.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        Verticaller vertical = go.AddComponent<Verticaller>();
        vertical.Main = SceneBuilder.Child(go, "Main");
        PartScaler width = Scaler(vertical.Main, "Width", Directions.Width, 0);
        width.Scalers = new[] { SceneBuilder.Child(vertical.Main, "Bar").transform };
        vertical.WidthScalers = new[] { width };
        string[] types = { "Zip", "Rail", "Rope" };
        string[] forms = { "Square", "Round" };
        vertical.VerticalObjects = types.Select(t => new VerticalObject
        {
            mainObjects = new[] { SceneBuilder.Child(vertical.Main, t) },
            formObjects = forms.Select(f => Combination(vertical.Main, t + f)).ToArray()
        }).ToArray();
        Extender extender = SceneBuilder.Child(vertical.Main, "Fabric").AddComponent<Extender>();
        extender.Fabric = extender.transform;
        Add(ref width.Scalers, extender.Fabric);
        extender.FabricRenderer = extender.gameObject.AddComponent<MeshRenderer>();
        extender.FabricRenderer.sharedMaterial = materials.VerticalMaterials[0];
        extender.Bar = SceneBuilder.Child(vertical.Main, "BottomBar").transform;
        vertical.Extenders = new[] { extender };
        vertical.BoxSmall = SceneBuilder.Child(vertical.Main, "BoxSmall");
        vertical.BoxLarge = SceneBuilder.Child(vertical.Main, "BoxLarge");
        vertical.VertiPlusObjects = new[] { SceneBuilder.Child(vertical.Main, "VertiPlus") };
        vertical.Seconds = new Verticaller[secondCount];
        for (int i = 0; i < secondCount; i++)
        {
            vertical.Seconds[i] = Vertical(SceneBuilder.Child(go, "Second" + i), 0, false);
        }
        return vertical;
    }

    /// <summary>The louvre roof: blades spread by its distributor, each with an LED spot, stretched over the depth.</summary>
    private static BladeRoof BladeRoof(GameObject model)
    {
        GameObject roofObject = SceneBuilder.Child(model, "BladeRoof");
        BladeRoof roof = roofObject.AddComponent<BladeRoof>();
        GameObject rotator = SceneBuilder.Child(roofObject, "BladeRotator");
        roof.BladeRotator = rotator.transform;
        PartScaler scaler = Scaler(roofObject, "BladeScaler", Directions.Depth, 0);
        roof.BladeScalers = new[] { scaler };
        Distributor distributor = rotator.AddComponent<Distributor>();
        distributor.AddOnObjects = new AddOnSwitcher[blades];
        roof.Blades = new Transform[blades];
        for (int i = 0; i < blades; i++)
        {
            AddOnSwitcher blade = Switcher(rotator, "Blade" + i);
            blade.gameObject.AddComponent<MeshRenderer>().sharedMaterial = materials.MetalExtraMaterial;
            distributor.AddOnObjects[i] = blade;
            roof.Blades[i] = blade.transform;
            Add(ref scaler.Scalers, blade.transform);
        }
        roof.BladeDistributor = distributor;
        roof.EndBlade = SceneBuilder.Child(rotator, "EndBlade").transform;
        Add(ref scaler.Scalers, roof.EndBlade);
        Filler.Sizes["BladeRoof.WallConnectors"] = 4;
        Filler.Sizes["BladeRoof.TopCovers"] = 4;
        Filler.Sizes["BladeRoof.ShortSideLeds"] = 1;
        Filler.Sizes["BladeRoof.ShortSideLights"] = 1;
        Filler.Sizes["BladeRoof.LongSideLeds"] = 1;
        Filler.Sizes["BladeRoof.LongSideLights"] = 1;
        Filler.Fill(roofObject);
        return roof;
    }

    /// <summary>A row of add-ons (heaters, spots) that a Distributor spreads.</summary>
    private static Distributor Distributor(GameObject parent, string name, int count)
    {
        Distributor distributor = SceneBuilder.Child(parent, name).AddComponent<Distributor>();
        distributor.AddOnObjects = Enumerable.Range(0, count).Select(i => Switcher(distributor.gameObject, name + i)).ToArray();
        return distributor;
    }

    /// <summary>An add-on with its lamp, which shows the on or the off material, and its light.</summary>
    private static AddOnSwitcher Switcher(GameObject parent, string name)
    {
        GameObject go = SceneBuilder.Child(parent, name);
        AddOnSwitcher switcher = go.AddComponent<AddOnSwitcher>();
        switcher.AddOnRenderer = SceneBuilder.Child(go, "Lamp").AddComponent<MeshRenderer>();
        switcher.OnMaterial = SceneBuilder.Material("On");
        switcher.OffMaterial = SceneBuilder.Material("Off");
        switcher.Spot = SceneBuilder.Child(go, "Spot").AddComponent<Light>();
        return switcher;
    }

    private static PartScaler Scaler(GameObject parent, string name, Directions direction, int index)
    {
        PartScaler scaler = SceneBuilder.Child(parent, name).AddComponent<PartScaler>();
        scaler.direction = direction;
        scaler.index = index;
        scaler.Firsts = new Transform[0];
        scaler.Lasts = new Transform[0];
        scaler.Scalers = new Transform[0];
        return scaler;
    }

    private static Combination Combination(GameObject parent, string name)
    {
        return new Combination { objects = new[] { SceneBuilder.Child(parent, name) } };
    }

    private static void Add(ref Transform[] array, Transform item)
    {
        array = array.Append(item).ToArray();
    }
}
