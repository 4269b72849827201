/*
 * Animates fabric sag between two bars by rebuilding a SplineMesh extrusion every frame for half a
 * second after each Set call. Set stores the width and maximum bar distance, sizes the generated
 * mesh and restarts the timer. Update measures the distance between this and the last fabric
 * position. It picks the close or far sprite points, places spline nodes from them, then smooths
 * and extrudes. SetLastFabricPosition must be called before Set, because Update reads that
 * transform.
 */
using SplineMesh;
using System.Collections;
using UnityEngine;

public class Wobble : MonoBehaviour
{
    public Spline WobbleSpline;
    public SplineSmoother Smoother;
    public SplineExtrusion Extrusion;

    [Space(20)]
    public Transform ThisFabricPosition = null;
    public Transform MyLastFabricPosition = null;

    [Space(20)]
    public PTSprites[] CloseSprites;
    public PTSprites[] NearSprites;
    public PTSprites[] FarSprites;
    private Transform lastFabricPosition = null;

    private const float barOffset = 0.018f;

    private Transform generated;
    private const float GeneratedY = -0.0589f;

    private float width;
    private float maxBarDistance;
    private float barDistance;

    private bool isRunning = false;

    public void SetLastFabricPosition(Transform newPosition)
    {
        lastFabricPosition = newPosition;
    }

    public void Set(float newWidth, float newMaxBarDistance)
    {
        maxBarDistance = newMaxBarDistance;
        width = newWidth;

        // The length set below subtracts 0.036, which is twice barOffset.
        generated = Extrusion.generated.transform;

        // Barras de 4,80 -> Largura: 4,764
        generated.localScale = new Vector3(0.01f, 0.01f, width - 0.036f);
        generated.localPosition = new Vector3(generated.localPosition.x, GeneratedY, generated.localPosition.z);

        isRunning = true;
        // Stopping by name first restarts the half-second window on repeated calls, so an older
        // coroutine cannot end movement early.
        StopCoroutine("RunAndStop");
        StartCoroutine("RunAndStop");
    }

    IEnumerator RunAndStop()
    {
        yield return new WaitForSeconds(0.5f);
        isRunning = false;
    }

    // Generates mesh only during movement
    void Update()
    {
        if (!isRunning)
        {
            return;
        }

        barDistance = Vector3.Distance(ThisFabricPosition.position, lastFabricPosition.position);

        // Both lists are cleared so the nodes come only from this frame's points.
        WobbleSpline.nodes.Clear();
        WobbleSpline.curves.Clear();

        PTSprites[] sprites;
        // Below 20% of the maximum, for example under 0.1 for a maximum of 0.5, the close set is
        // used.
        if (barDistance < maxBarDistance * 0.2f)
        {
            sprites = CloseSprites;
        }
        else
        {
            sprites = FarSprites;
        }

        Vector3[] sample = new Vector3[sprites.Length];

        for (int i = 0; i < sprites.Length; i++)
        {
            switch (sprites[i].pos)
            {
                case 0:
                    sample[i] = sprites[i].point.localPosition - Vector3.right * 0.1f;
                    break;
                case 1:
                    float y = 0;
                    // The middle node drops by 30 times the remaining slack, or sits at 5.5 when
                    // the slack is 0.02 or less. For example, max 0.5 and distance 0.3 give y = -6
                    // and x = -15.
                    if (maxBarDistance - barDistance > 0.02f)
                    {
                        y = (maxBarDistance - barDistance) * -30;
                    }
                    else
                    {
                        y = 5.5f;
                    }

                    sample[i] = new Vector3(barDistance * -50, y, 0);
                    break;
                case 2:
                    // The end node moves along x by -100 times the distance plus 0.02 from its
                    // sprite position.
                    sample[i] = sprites[i].point.localPosition + Vector3.right * (barDistance * -100 + 0.02f);
                    break;
            }

            WobbleSpline.AddNode(new SplineNode(sample[i], Vector3.zero, sprites[i].up));
        }

        // Tangents are smoothed with curvature 0.4 before the mesh is regenerated from the new
        // nodes.
        Smoother.curvature = 0.4f;
        Smoother.SmoothAll();
        Extrusion.GenerateMesh();
    }
}
