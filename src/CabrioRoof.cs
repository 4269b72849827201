/*
 * Moves the bars of a folding fabric roof along x. Each Set picks the number of fabric packs from
 * the extension and computes a fully packed stack of bar positions at the back. It moves the front
 * bar to the travel value inOuts[system].z and drags the middle bars out behind it or pushes them
 * back toward the stack, depending on whether that value grew or shrank since the last call. Bar
 * positions carry over between calls through the bars' own transforms, and Set writes end of
 * travel, transport profiles and a reset travel back into the roof data.
 */
using UnityEngine;

public class CabrioRoof : MonoBehaviour
{
    public Transform[] Bars;
    public Wobble[] Wobbles;
    public Transform FrontBar;
    public Wobble FrontWobble;
    public Transform WallbarFabricPos;

    [Space(20)]
    public Distributor AdditionalBars;

    [Space(20)]
    public Transform BackRoofFront;
    public Transform BackRoofScaler;

    private CabrioRoof.LastDirection lastDir = CabrioRoof.LastDirection.Out;

    private const int minAdditionalArmWidth = 4500;

    private const float barGap = 0.035f;
    private const float smallBarX = 0.045f;
    private const float largeBarX = 0.08f;
    private const int barEndOffset = 70;

    private const float backRoofPositionOffset = 0.119f;
    private const float backRoofScaleOffset = -0.102f;

    /// <summary>
    /// backX is the packed layout; startX is where the bars start from this call, either packed or
    /// where they were left.
    /// </summary>
    private float[] backX, startX;
    private int lastInOut, lastExtend, lastWidth;

    bool init = true;
    /// <summary>
    /// Enabling makes the next Set restart from the packed layout.
    /// </summary>
    private void OnEnable()
    {
        init = true;
    }

    public void Set(TerrazzaRoof roof, int width, int extend, int system)
    {
        roof.inOuts[system].vector.y = extend - barEndOffset;

        // Widths up to 4500 get exactly 2 transport profiles and wider ones at least 3. The value
        // is written back, and the count above 2 becomes the number of additional bars, spaced
        // width / 2.
        int transport = roof.transportProfiles[system].vector.z;
        if (width > minAdditionalArmWidth)
        {
            transport = Mathf.Max(3, transport);
        }
        else
        {
            transport = 2;
        }
        roof.transportProfiles[system].vector.z = transport;
        transport -= 2;

        AdditionalBars.Set(transport, width / 2, 0);

        int fabricCount = GetFabricPacks(extend);

        // BackPositions also shows or hides bars and relinks the wobbles, so it runs on every
        // call.
        backX = BackPositions(fabricCount, roof.inOuts[system].vector.x * 0.001f);

        if (init || extend != lastExtend || width != lastWidth)
        {
            init = true;
            startX = backX;
            lastExtend = extend;
            lastWidth = width;
            roof.inOuts[system].vector.z = extend - 500;
        }
        else
        {
            startX = StartPositions(fabricCount, roof.inOuts[system].vector.x * 0.001f);
        }

        float frontGap = roof.inOuts[system].vector.x;
        // Example: extend 3000 gives 4 packs and an end of travel of 2930, so with front offset 0
        // the bar spacing is 0.7325 m.
        float gapDistance = (roof.inOuts[system].vector.y - frontGap) / fabricCount;

        frontGap *= 0.001f;
        gapDistance *= 0.001f;

        BackRoofFront.localPosition = new Vector3(backX[backX.Length - 1] + backRoofPositionOffset, BackRoofFront.localPosition.y, BackRoofFront.localPosition.z);
        BackRoofScaler.localScale = new Vector3(backX[backX.Length - 1] + backRoofScaleOffset, BackRoofScaler.localScale.y, BackRoofScaler.localScale.z);
        // The front bar never goes behind the packed stack's front.
        FrontBar.localPosition = new Vector3(Mathf.Max(backX[backX.Length - 1], roof.inOuts[system].vector.z * 0.001f), FrontBar.localPosition.y, FrontBar.localPosition.z);
        SetBarPositions(startX, width * 0.001f, gapDistance);

        if (lastInOut - roof.inOuts[system].vector.z < 0)
        {
            lastDir = CabrioRoof.LastDirection.Out;
        }
        else if (lastInOut - roof.inOuts[system].vector.z > 0)
        {
            lastDir = CabrioRoof.LastDirection.In;
        }

        if (init)
        {
            init = false;
            lastDir = LastDirection.Out;
        }

        if (lastDir == CabrioRoof.LastDirection.Out)
        {
            for (int i = 1; i < fabricCount; i++)
            {
                // Out: bars trail the front bar at full spacing but never fall behind their start;
                // front 2.5 and spacing 0.7325 give 1.7675, 1.035 and 0.3025 for bars 1 to 3.
                float xPos = Mathf.Max(startX[i], FrontBar.localPosition.x - gapDistance * i);

                Bars[i].localPosition = new Vector3(xPos, Bars[i].localPosition.y, Bars[i].localPosition.z);
            }
        }
        else
        {
            for (int i = 1; i < fabricCount; i++)
            {
                // In: the front bar pushes the bars back to packed spacing behind it, never beyond
                // their start, so they reach the stack as the front bar does.
                float xPos = Mathf.Min(startX[i], FrontBar.localPosition.x - 0.040f - 0.0225f - smallBarX * (i - 1) - barGap * i);
                Bars[i].localPosition = new Vector3(xPos, Bars[i].localPosition.y, Bars[i].localPosition.z);
            }
        }

        lastInOut = roof.inOuts[system].vector.z;
    }

    private float[] BackPositions(int barCount, float startOffset = 0)
    {
        // Packs the bars backward from the front end. Example: 4 bars from offset 0 give a front
        // of 0.14 + 0.135 + 0.08 = 0.355, with bars 1 to 3 at 0.2575, 0.1775 and 0.0975.
        float[] positions = new float[barCount + 1];

        positions[0] = startOffset;
        positions[positions.Length - 1] = startOffset + barGap * barCount + smallBarX * (barCount - 1) + largeBarX;

        for (int i = 1; i < Bars.Length; i++)
        {
            if (i < barCount)
            {
                positions[i] = positions[positions.Length - 1] - 0.040f - 0.0225f - barGap * i - smallBarX * (i - 1);
                Bars[i].gameObject.SetActive(true);
            }
            else
            {
                Bars[i].gameObject.SetActive(false);
            }
        }

        // Links each fabric piece to the next bar back: front to wobble 0, wobble i to i + 1, and
        // the last used wobble to the wall bar, so Wobbles needs barCount - 1 entries.
        FrontWobble.SetLastFabricPosition(Wobbles[0].MyLastFabricPosition);
        for (int i = 0; i < barCount - 2; i++)
        {
            Wobbles[i].SetLastFabricPosition(Wobbles[i + 1].MyLastFabricPosition);
        }
        Wobbles[barCount - 2].SetLastFabricPosition(WallbarFabricPos);

        return positions;
    }

    private float[] StartPositions(int barCount, float startOffset)
    {
        float[] positions = new float[barCount + 1];

        positions[0] = startOffset;

        for (int i = 1; i < positions.Length; i++)
        {
            // Reads where the previous call left each bar, so Bars needs barCount + 1 entries.
            positions[i] = Bars[i].localPosition.x;
        }

        return positions;
    }

    private void SetBarPositions(float[] xPos, float fabricWidth, float maxBarDistance)
    {
        Bars[0].gameObject.SetActive(true);

        Bars[0].localPosition = new Vector3(xPos[0], Bars[0].localPosition.y, Bars[0].localPosition.z);

        for (int i = 1; i < xPos.Length; i++)
        {
            Bars[i].localPosition = new Vector3(xPos[i], Bars[i].localPosition.y, Bars[i].localPosition.z);
        }

        for (int i = 0; i < xPos.Length - 2; i++)
        {
            Wobbles[i].Set(fabricWidth, maxBarDistance - smallBarX);
        }

        FrontWobble.Set(fabricWidth, maxBarDistance - 0.040f - 0.0225f);
    }

    private int GetFabricPacks(int extend)
    {
        // The pack count rises by one every 645 from 3 at 2400 up to 10 beyond 6270; extend 3000
        // gives 4.
        int fabricCount = 0;

        if (extend <= 2400)
        {
            fabricCount = 3;
        }
        else if (extend <= 3045)
        {
            fabricCount = 4;
        }
        else if (extend <= 3690)
        {
            fabricCount = 5;
        }
        else if (extend <= 4335)
        {
            fabricCount = 6;
        }
        else if (extend <= 4980)
        {
            fabricCount = 7;
        }
        else if (extend <= 5625)
        {
            fabricCount = 8;
        }
        else if (extend <= 6270)
        {
            fabricCount = 9;
        }
        else
        {
            fabricCount = 10;
        }


        return fabricCount;
    }

    enum LastDirection
    {
        In,
        Out
    }
}
