/*
 * Checks the 3D layout that Terrazzas builds for a chosen product after values are set through the
 * inspector or through direct TerrazzaController calls. It covers the positions and scales of
 * bays, walls, pillars, roof blades, couplings, LEDs and roof vents. Controller setters take an
 * object array of an index and a value, with sizes given as text in millimetres, while transforms
 * are read in metres: 4000 mm shows up as 4. The tests look at which children are active to see
 * what was laid out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The 3D model of a chosen terrace, laid out by Terrazzas from the terrace's values.</summary>
public class ModelTests
{
    /// <summary>
    /// The terrace that Choose returns is dropped here; the model is read from the controller's
    /// actualTerrazzas, which is set by the time Choose returns.
    /// </summary>
    private static Terrazzas Choose(Session session, string line, int product)
    {
        session.Choose(line, product);
        return TerrazzaController.Instance.actualTerrazzas;
    }

    /// <summary>
    /// Hidden setters are skipped, so the result lists the z of the standing pillars only, rounded
    /// to millimetres, in PillarSetters order.
    /// </summary>
    private static float[] ActivePillarsZ(PillarSystem system)
    {
        return system.PillarSetters.Where(p => p.gameObject.activeSelf).Select(p => Round(p.transform.localPosition.z)).ToArray();
    }

    /// <summary>
    /// Vectors are compared within 0.1 mm, because float transforms rarely match exactly; the
    /// message shows both values.
    /// </summary>
    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.0001f, "Expected " + expected + ", actual " + actual);
    }

    /// <summary>
    /// Rounding to three places keeps whole millimetres, so float noise such as 1.9999 compares
    /// equal to 2.
    /// </summary>
    private static float Round(float value)
    {
        return (float)System.Math.Round(value, 3);
    }

    [Fact]
    public void TerrazzaModelFollowsItsValues()
    {
        using (Session session = new Session())
        {
            Terrazzas model = Choose(session, "Terrazza", 1);

            // 4000 wide, 3000 deep: spacing 3950 gives 3 round pillars, kept 50 mm inside the ends.
            Assert.Equal("Terrazza0(Clone)", model.name);
            Near(new Vector3(3, 0, 0), model.PillarSystems[0].transform.localPosition);
            // pillarOffsets below holds the even split 0, 2, 4 m, while the setters sit 0.05 m in
            // from each end; only the end pillars differ from their offsets.
            Assert.Equal(new[] { 0.05f, 2f, 3.95f }, ActivePillarsZ(model.PillarSystems[0]));
            Assert.Equal(new[] { 0f, 2f, 4f }, model.pillarOffsets[0].Select(Round));
            Transform front = model.Systems[0].walls.Walls[1];
            Near(new Vector3(3, 0, -0.1f), front.localPosition);
            // The front wall is 4.2 m long over a 4 m width, overhanging 0.1 m at each side, which
            // matches its z of −0.1.
            Assert.Equal(4.2f, front.localScale.z, 3);
            // The gutter is found by its scene path under the clone and sits 2 m up.
            Assert.Equal(2f, Player.Find("TerrazzaController/Terrazza0(Clone)/Bay0/Gutter").transform.localPosition.y, 3);

            // The depth is set first, and the pillar count for the new width below follows the
            // 3500 spacing that this depth gives.
            TerrazzaController.Instance.Depths(new object[] { 0, "4000" });
            TerrazzaController.Instance.Widths(new object[] { 0, "6000" });

            // 4000 deep: spacing 3500, so 6000 needs 3 pillars at 3000 mm.
            Near(new Vector3(4, 0, 0), model.PillarSystems[0].transform.localPosition);
            // 6000 over a 3500 spacing needs a middle pillar at 3 m; the ends again sit 50 mm in,
            // at 0.05 and 5.95.
            Assert.Equal(new[] { 0.05f, 3f, 5.95f }, ActivePillarsZ(model.PillarSystems[0]));
            Assert.Equal(6.2f, front.localScale.z, 3);
            // The side wall follows the new depth: 4 m plus 0.2 m.
            Assert.Equal(4.2f, model.Systems[0].walls.Walls[0].localScale.x, 3);
        }
    }

    [Fact]
    public void TwoBayTerrazzaLaysItsBaysSideBySide()
    {
        using (Session session = new Session())
        {
            Terrazzas model = Choose(session, "Terrazza", 3);

            // Bays of 3000 and 4000 mm under one pillar set over 7000 mm, 4000 deep: spacing 3500.
            Assert.Equal(3f, model.Systems[1].transform.localPosition.z, 3);
            Assert.Equal(7000f, model.widthSize);
            // One pillar set covers the whole 7000 mm: the ends sit 50 mm in, with a middle pillar
            // at 3.5 m.
            Assert.Equal(new[] { 0.05f, 3.5f, 6.95f }, ActivePillarsZ(model.PillarSystems[0]));
            // The outer side walls only: the first bay keeps its left wall, the last its right.
            Assert.True(model.Systems[0].walls.Walls[0].gameObject.activeSelf);
            Assert.False(model.Systems[0].walls.Walls[2].gameObject.activeSelf);
            Assert.False(model.Systems[1].walls.Walls[0].gameObject.activeSelf);
            // The last bay's right wall sits at its own 4 m width.
            Assert.Equal(4f, model.Systems[1].walls.Walls[2].localPosition.z, 3);
        }
    }

    /// <summary>
    /// Each of the two fronts hides its pillar at the point where they meet, recorded per system in
    /// hiddenPillars: system 0 hides its second pillar, system 1 its first.
    /// </summary>
    [Fact]
    public void SempraWithTwoFrontsHidesThePillarsWhereTheyMeet()
    {
        using (Session session = new Session())
        {
            Terrazzas model = Choose(session, "Sempra", 2);

            Assert.False(model.singleFront);
            Near(new Vector3(4, 0, 0), model.PillarSystems[0].transform.localPosition);
            Near(new Vector3(3, 0, 0), model.PillarSystems[1].transform.localPosition);
            Assert.Equal(new[] { 0f }, ActivePillarsZ(model.PillarSystems[0]));
            Assert.Equal(new[] { false, true }, model.hiddenPillars[0]);
            Assert.Equal(new[] { true, false }, model.hiddenPillars[1]);

            // LeftRightPillar takes {set, on}. Turning it on brings set 0's hidden pillar back at
            // 3 m, so two pillars are visible.
            TerrazzaController.Instance.LeftRightPillar(new object[] { 0, true });

            Assert.Equal(new[] { 0f, 3f }, ActivePillarsZ(model.PillarSystems[0]));
            Assert.Equal(2, TerrazzaController.Instance.VisiblePillars(0));
        }
    }

    [Fact]
    public void PureCouplesItsRoofOnInnerPillars()
    {
        using (Session session = new Session())
        {
            Terrazzas model = Choose(session, "Pure", 1);

            // At the default width no coupling is shown.
            Assert.False(model.CouplingScript.Main.activeSelf);

            TerrazzaController.Instance.Widths(new object[] { 0, "8000" });

            // Spacing 4160: 3 pillars, coupled on the middle one.
            Assert.Equal(new[] { 0f, 4f, 8f }, ActivePillarsZ(model.PillarSystems[0]));
            Assert.True(model.CouplingScript.Main.activeSelf);
            // coupledPillarIndices lists the pillar under the coupling, which is index 1 of the
            // three.
            Assert.Equal(new[] { 1 }, ProjectController.Instance.coupledPillarIndices);
            Assert.Equal(4f, model.CouplingScript.FrontCouplings[0].localPosition.z, 3);
            // One inner pillar needs one coupling, so the second coupling stays off.
            Assert.False(model.CouplingScript.FrontCouplings[1].gameObject.activeSelf);

            // Back to 2 pillars: no coupling, and no pillar kept as coupled.
            TerrazzaController.Instance.Widths(new object[] { 0, "4000" });
            // activeInHierarchy is also false when a parent is off, so this holds whether the
            // coupling itself or its parent is hidden.
            Assert.False(model.CouplingScript.FrontCouplings[0].gameObject.activeInHierarchy);
            Assert.Empty(ProjectController.Instance.coupledPillarIndices);
            // The width goes back to 8000, so the LED step below works on three pillars.
            TerrazzaController.Instance.Widths(new object[] { 0, "8000" });

            // LedStripePillars(1) lights the first LED combination on pillar 1 and leaves the
            // second off.
            TerrazzaController.Instance.LedStripePillars(1);

            Assert.True(model.PillarSystems[0].PillarSetters[1].LedCombis[0].objects[0].activeSelf);
            Assert.False(model.PillarSystems[0].PillarSetters[1].LedCombis[1].objects[0].activeSelf);

            session.Run("click Canvas/Menus/Product/Headers/AddOns", "slide Canvas/Menus/Product/AddOns/Item27/Slide 0.5");
            // The slider value 0.5 is used as a hue at full saturation and value, and the shared
            // material takes that colour.
            Assert.Equal(Color.HSVToRGB(0.5f, 1, 1), model.PillarSystems[0].PillarSetters[1].LedCombis[0].objects[0].GetComponent<Renderer>().sharedMaterial.color);
        }
    }

    [Fact]
    public void ArtaresLaysItsBladesAndItsFourSides()
    {
        using (Session session = new Session())
        {
            Terrazzas model = Choose(session, "Artares", 1);
            BladeRoof roof = model.BladeRoofScript;

            // 4000 wide: 3700 mm for blades of 190, 18 of them with 140 mm at each end.
            Assert.Equal(0.385f, roof.Blades[0].localPosition.z, 3);
            Assert.Equal(3.615f, roof.EndBlade.localPosition.z, 3);
            // Blades 0 to 16 plus EndBlade make the 18 blades, so Blades[17] stays off.
            Assert.False(roof.Blades[17].gameObject.activeSelf);
            Assert.True(roof.Blades[16].gameObject.activeSelf);
            Assert.Equal(2.62f, roof.Blades[0].localScale.x, 3);
            Near(new Vector3(3, 0, 4), model.PillarSystems[0].transform.localPosition);
            Assert.Equal(270f, model.PillarSystems[0].transform.localEulerAngles.y, 3);
            Near(new Vector3(0, 0, 4), model.PillarSystems[3].transform.localPosition);
            Assert.Equal(new[] { 0f, 3f }, model.pillarOffsets[0].Select(Round));
            Assert.Equal(4, model.Systems[0].walls.Walls.Count(w => w.gameObject.activeSelf));

            TerrazzaController.Instance.Widths(new object[] { 0, "7000" });
            // PillarCount takes {side, text}. Side 1 gets three pillars spread evenly over 7 m, at
            // 0, 3.5 and 7, with no 50 mm inset.
            TerrazzaController.Instance.PillarCount(new object[] { 1, "3" });

            // 6700 mm: 35 blades would leave 25 mm, so 34 with 120 mm at each end.
            Assert.Equal(0.365f, roof.Blades[0].localPosition.z, 3);
            Assert.Equal(6.635f, roof.EndBlade.localPosition.z, 3);
            Assert.True(roof.Blades[32].gameObject.activeSelf);
            // Blades 0 to 32 plus EndBlade make 34, so Blades[33] stays off.
            Assert.False(roof.Blades[33].gameObject.activeSelf);
            Assert.Equal(new[] { 0f, 3.5f, 7f }, ActivePillarsZ(model.PillarSystems[1]));
        }
    }

    [Fact]
    public void PillarCountStaysWithinItsRange()
    {
        using (Session session = new Session())
        {
            Terrazzas model = Choose(session, "Terrazza", 1);
            PillarSet set = ProjectController.Instance.actualProject.terrazza.terrazzaPillars.pillarSets[0];

            TerrazzaController.Instance.PillarCount(new object[] { 0, "5" });
            Assert.Equal(5, model.PillarSystems[0].activeCount);
            // count.vector holds the needed count, the maximum and the chosen count: 3, 8 and 5.
            Assert.Equal(new Vector3Int(3, 8, 5), set.count.vector);

            // A new width resets the chosen count: 3000 mm needs 2 and allows at most 6.
            TerrazzaController.Instance.Widths(new object[] { 0, "3000" });
            // A z of −1 means no count is chosen, so the model falls back to the 2 that are
            // needed.
            Assert.Equal(-1, set.count.vector.z);
            Assert.Equal(2, model.PillarSystems[0].activeCount);
            Assert.Equal(6, set.count.vector.y);

            // Steel in the gutter spans 6000 at 3000 mm deep: 7000 needs 3, not 3 + 1.
            TerrazzaController.Instance.ToggleSteelInGutter(true);
            // The width is set after the toggle, so the count is worked out with the longer span;
            // setter 3, the fourth, stays hidden.
            TerrazzaController.Instance.Widths(new object[] { 0, "7000" });
            Assert.Equal(3, model.PillarSystems[0].activeCount);
            Assert.Equal(new[] { 0.05f, 3.5f, 6.95f }, ActivePillarsZ(model.PillarSystems[0]));
            Assert.False(model.PillarSystems[0].PillarSetters[3].gameObject.activeSelf);
        }
    }

    [Fact]
    public void WallsTakeTheirHeightsWithoutGrowing()
    {
        using (Session session = new Session())
        {
            Terrazzas model = Choose(session, "Terrazza", 1);
            Transform front = model.Systems[0].walls.Walls[1];
            // A wall without height has its renderer disabled; the object itself stays active.
            Assert.False(front.GetComponent<Renderer>().enabled);

            // WallHeights takes {wall, text}; wall 1 is the front. RefreshTerrazza(true) runs
            // before the model is read.
            TerrazzaController.Instance.WallHeights(new object[] { 1, "800" });
            ProjectController.Instance.RefreshTerrazza(true);

            Assert.True(front.GetComponent<Renderer>().enabled);
            // The front keeps its 0.2 thickness and 4.2 length; only y takes the 0.8 m height.
            Near(new Vector3(0.2f, 0.8f, 4.2f), front.localScale);
            // The pillars stand on the front wall: 2000 - 800, plus 5 mm for round pillars.
            PillarSetter pillar = model.PillarSystems[0].PillarSetters[1];
            Assert.Equal(0.8f, pillar.transform.localPosition.y, 3);
            // The pillar stands at 0.8 m, and its scaler is 2000 − 800 + 5 = 1205 mm, or 1.205.
            Assert.Equal(1.205f, pillar.HeightScaler.Scalers[0].localScale.y, 3);
        }
    }

    [Fact]
    public void RoofVentTogglesPlaceVentsInTheRoofFields()
    {
        using (Session session = new Session())
        {
            Terrazzas model = Choose(session, "Terrazza", 1);
            RoofSetter roof = model.Systems[0].roof;

            TerrazzaController.Instance.ShowRoofVentIcons();
            // 4 roof frames leave 3 fields.
            Assert.Equal(3, roof.Toggles.Count(t => t.activeSelf));
            // The middle field's toggle is at 2 m, halfway along the 4 m width.
            Assert.Equal(2f, roof.Toggles[1].transform.localPosition.z, 3);

            // The camera looks at the roof's middle at the building, where the middle toggle stands.
            session.Run("pointer 960 540", "press", "release");

            // The click marks vent 1 of bay 0 as selected and shows the matching vent object.
            Assert.True(ProjectController.Instance.actualProject.terrazza.addOns.roofVents[0].vents[1].selected);
            Assert.True(roof.Vents[1].activeSelf);

            TerrazzaController.Instance.HideRoofVentIcons();
            // Hiding the icons turns every toggle off; the placed vent is not checked here.
            Assert.DoesNotContain(roof.Toggles, t => t.activeSelf);
        }
    }
}
