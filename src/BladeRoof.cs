/*
 * Fits a blade roof to a Terrazza. Set places a whole number of 190 mm blades across the width
 * through the Distributor and switches on up to four evenly spaced spots when roof LEDs are
 * selected. It then sizes the side gaps, tilts the frame for drainage, sets the blade angle and
 * places the connector and damper from the fitted count. The terrazza rotation and the project's
 * home and pillar settings decide which wall side gets a top cover and connector; that choice
 * waits for the end of the frame when no home exists yet.
 */
using UnityEngine;

public class BladeRoof : MonoBehaviour
{
    public Transform[] Blades;
    public Transform EndBlade;

    public PartScaler[] BladeScalers;
    public Distributor BladeDistributor;
    public Transform BladeRotator;

    public Transform BladeConnectorHandle;
    public Transform BladeConnector;

    public Transform StartScaler, StartScalerInside;
    public Transform EndScaler, EndScalerInside;

    [Header("Damper")]
    public Transform[] DamperStartParents;
    public Transform DamperStartHandle;
    public Transform DamperStart;

    public Transform[] DamperEndParents;
    public Transform DamperEndHandle;
    public Transform DamperEnd;

    [Header("LED")]
    public GameObject[] ShortSideLeds;
    public Light[] ShortSideLights;
    public GameObject[] LongSideLeds;
    public Light[] LongSideLights;

    [Header("Wall Connect")]
    public GameObject[] WallConnectors;
    public GameObject[] TopCovers;

    private bool isInitialized = false;
    private const int bladeWidth = 190; // Breite eines Blattes
    private const int frameWidth = 150; // Breite des Rahmens
    private const float drainHeightOffset = 24.1565f;
    private const int bladeDepthOffset = 190;
    private const float connectorOffset = 0.015f;

    public void Set(Terrazza terrazza)
    {
        // On the first Set only, each scaler's Offsets runs, before any scaler receives Set(depth)
        // further down.
        if (!isInitialized)
        {
            for (int i = 0; i < BladeScalers.Length; i++) { BladeScalers[i].Offsets(); }
            isInitialized = true;
        }

        int placeableWidth = terrazza.widths[0].vector.z - 300;
        int bladeCount = placeableWidth / bladeWidth;
        int halfGap = (placeableWidth - bladeCount * bladeWidth) / 2;


        // A side gap narrower than one blade gets one blade dropped. Example: 4000 wide gives 3700
        // placeable, 19 blades, half gap 45; that is below 190, so 18 blades and half gap 140.
        if (halfGap < bladeWidth)
        {
            bladeCount--;
            halfGap = (placeableWidth - bladeCount * bladeWidth) / 2;
        }

        // Spaces bladeCount blades 190 apart, starting after the frame, one side gap and 95, which
        // is half a blade width.
        BladeDistributor.Set(bladeCount, bladeWidth, frameWidth + halfGap + 95);
        
        if (terrazza.addOns.ledStripe.roofSelected)
        {
            // Grows the step between spots from 3 until at most four fit. Example: 18 blades give
            // step 4 (18/3 is 6), four spots, spotGap (18-13)/2-1 = 1, so spots 1, 5, 9 and 13;
            // fewer than three blades give none.
            int patternLength = 3;
            while (bladeCount / patternLength > 4)
            {
                patternLength++;
            }
            int spotCount = bladeCount / patternLength;
            int[] spots = new int[spotCount];
            int spotGap = (bladeCount - (patternLength * (spotCount - 1) + 1)) / 2;
            spotGap--;

            for (int i = 0; i < spotCount; i++)
            {
                spots[i] = spotGap + patternLength * i;
            }
            BladeDistributor.Switch(spots, true);
        }
        else
        {
            BladeDistributor.Switch(false);
        }

        // The end blade takes the place of the last fitted blade, which is hidden along with the
        // next one, so Blades needs at least bladeCount + 1 entries.
        EndBlade.position = Blades[bladeCount - 1].position;
        Blades[bladeCount - 1].gameObject.SetActive(false);
        Blades[bladeCount].gameObject.SetActive(false);
        float depth = terrazza.depths[0].vector.z - 380;

        for (int i = 0; i < BladeScalers.Length; i++)
        {
            BladeScalers[i].Set(depth);
        }

        // Side pieces shift in by the half gap, and the inner ones scale to it less 100 mm; half
        // gap 140 gives 0.14 m and scale 0.04.
        StartScaler.localPosition = Vector3.forward * halfGap * 0.001f;
        EndScaler.localPosition = Vector3.forward * -halfGap * 0.001f;
        StartScalerInside.localScale = new Vector3(1, 1, (halfGap - 100) * 0.001f);
        EndScalerInside.localScale = new Vector3(1, 1, (halfGap - 100) * 0.001f);
        // Tilts the frame so it drops drainHeightOffset over the depth; depth 3620 gives
        // atan(24.1565/3620), about 0.38 degrees.
        float negativeAngle = Mathf.Atan(drainHeightOffset / depth) * Mathf.Rad2Deg;
        BladeRotator.localEulerAngles = Vector3.forward * -negativeAngle;

        for (int i = 0; i < Blades.Length; i++)
        {
            Blades[i].localEulerAngles = Vector3.right * terrazza.shadowing.roof.angle[0].vector.z;
        }

        // The connector starts at its handle, steps back 0.015 m on world z and spans the fitted
        // blades: 18 blades give 17 × 0.19 + 0.03 = 3.26 m. The damper start reads this position,
        // so it must be set first.
        BladeConnector.position = BladeConnectorHandle.position;
        BladeConnector.position -= (Vector3.forward * connectorOffset);
        BladeConnector.localScale = new Vector3(1, 1, (bladeCount - 1) * bladeWidth * 0.001f + 0.03f);
        BladeConnector.localEulerAngles = Vector3.zero;

        DamperStartHandle.position = new Vector3(DamperStartHandle.position.x, DamperStartHandle.position.y, BladeConnector.position.z + 0.04f);

        DamperEndHandle.localPosition = new Vector3(DamperEndHandle.localPosition.x, DamperEndHandle.localPosition.y, (frameWidth + halfGap + 530) * 0.001f);

        for (int i = 0; i < DamperStartParents.Length; i++) { DamperStartParents[i].position = DamperStartHandle.position; }
        for (int i = 0; i < DamperEndParents.Length; i++) { DamperEndParents[i].position = DamperEndHandle.position; }

        // Each damper end faces the other only after both parent groups have moved to their
        // handles.
        DamperStart.LookAt(DamperEnd, Vector3.up);
        DamperEnd.LookAt(DamperStart, Vector3.up);

        // All four sides are cleared before at most one cover and connector come back, so both
        // arrays need four entries.
        for (int i = 0; i < 4; i++)
        {
            WallConnectors[i].SetActive(false);
            TopCovers[i].SetActive(false);
        }

        // Rotation 0, 90, 180 and 270 select side 3, 2, 1 and 0.
        int side = 3 - (terrazza.rotation / 90);
        // With no home yet, the choice waits until the end of the frame, and WallConnect then
        // reads myHome without checking it again.
        if (ProjectController.Instance.actualProject.myHome == null)
        {
            StartCoroutine(nameof(WaitForMyHome), side);
        }
        else
        {
            WallConnect(side);
        }
    }

    /// <summary>
    /// Short and long sides switch independently, and every light takes the colour whether it is on
    /// or off.
    /// </summary>
    public void SwitchRoofLEDs(bool shortSide, bool longSide, Color ledColor)
    {
        for (int i = 0; i < ShortSideLeds.Length; i++)
        {
            ShortSideLeds[i].SetActive(shortSide);
        }

        for (int i = 0; i < ShortSideLights.Length; i++)
        {
            ShortSideLights[i].enabled = shortSide;
            ShortSideLights[i].color = ledColor;
        }

        for (int i = 0; i < LongSideLeds.Length; i++)
        {
            LongSideLeds[i].SetActive(longSide);
        }

        for (int i = 0; i < LongSideLights.Length; i++)
        {
            LongSideLights[i].enabled = longSide;
            LongSideLights[i].color = ledColor;
        }
    }

    System.Collections.IEnumerator WaitForMyHome(int side)
    {
        yield return new WaitForEndOfFrame();
        WallConnect(side);
    }

    void WallConnect(int side)
    {
        // A cover appears only when the home is not hidden, and the wall connector also needs the
        // pillars not to stand at the wall.
        if (!ProjectController.Instance.actualProject.myHome.hide.selected)
        {
            TopCovers[side].SetActive(true);

            if (!ProjectController.Instance.actualProject.terrazza.terrazzaPillars.atWall.selected)
            {
                WallConnectors[side].SetActive(true);
            }
        }
    }
}
