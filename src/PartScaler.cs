/*
 * Stretches a part along one axis chosen by direction: Firsts are held at their captured
 * positions, Lasts move to the new length plus their captured offset, and Scalers are scaled to
 * fill the gap. Offsets must run once in the rest pose before Set, because Set reads the four
 * arrays it fills. SetVisibles decides, for a row of two or three systems, which end pieces show.
 * Set takes the length in thousandths and converts it to units.
 */
using UnityEngine;

public class PartScaler : MonoBehaviour
{
    public ProjectController.Directions direction;
    public int index;

    public Transform[] Firsts;
    public Transform[] Lasts;
    public Transform[] Scalers;

    private float[] firstOffsets;
    private float[] lastOffsets;
    private float[] scalerStartOffsets;
    private float[] scalerEndOffsets;

    /// <summary>
    /// Only counts 2 and 3 are handled; any other count leaves visibility unchanged. The first
    /// system shows Firsts, the last shows Lasts, and the middle one of three shows neither. The
    /// index parameter hides the field of the same name.
    /// </summary>
    public void SetVisibles(int systemsCount, int index)
    {
        if (systemsCount == 2)
        {
            if (index == 0)
            {
                SetActive(Firsts, true);
                SetActive(Lasts, false);
            }
            else
            {
                SetActive(Firsts, false);
                SetActive(Lasts, true);
            }
        }
        else if (systemsCount == 3)
        {
            if (index == 0)
            {
                SetActive(Firsts, true);
                SetActive(Lasts, false);
            }
            else if (index == 1)
            {
                SetActive(Firsts, false);
                SetActive(Lasts, false);
            }
            else
            {
                SetActive(Firsts, false);
                SetActive(Lasts, true);
            }
        }
    }

    private void SetActive(Transform[] transforms, bool isActive)
    {
        for (int i = 0; i < transforms.Length; i++)
        {
            transforms[i].gameObject.SetActive(isActive);
        }
    }

    public void Offsets()
    {
        // Captures positions and scales as they are now; calling it again after Set takes the
        // stretched pose as the new rest.
        firstOffsets = CalculateOffsets(Firsts, direction);
        lastOffsets = CalculateOffsets(Lasts, direction);
        scalerStartOffsets = CalculateOffsets(Scalers, direction);
        scalerEndOffsets = CalculateEndOffsets(Scalers, scalerStartOffsets, direction);
    }

    /// <summary>
    /// Reads each transform's local coordinate on the axis for dir: x for the extend and depth
    /// kinds, y for heights, z for widths; other directions leave 0.
    /// </summary>
    private float[] CalculateOffsets(Transform[] transforms, ProjectController.Directions dir)
    {
        float[] offsets = new float[transforms.Length];
        for (int i = 0; i < offsets.Length; i++)
        {
            switch (dir)
            {
                case ProjectController.Directions.Extend:
                case ProjectController.Directions.ExtendInOut:
                case ProjectController.Directions.Depth:
                case ProjectController.Directions.RoofExtend:
                    offsets[i] = transforms[i].localPosition.x;
                    break;
                case ProjectController.Directions.Height:
                case ProjectController.Directions.HeightFront:
                    offsets[i] = transforms[i].localPosition.y;
                    break;
                case ProjectController.Directions.Width:
                case ProjectController.Directions.DepthAsWidth:
                    offsets[i] = transforms[i].localPosition.z;
                    break;
                default:
                    break;
            }
        }
        return offsets;
    }

    private float[] CalculateEndOffsets(Transform[] transforms, float[] startOffsets, ProjectController.Directions dir)
    {
        float[] offsets = new float[transforms.Length];
        for (int i = 0; i < offsets.Length; i++)
        {
            switch (dir)
            {
                case ProjectController.Directions.Extend:
                case ProjectController.Directions.ExtendInOut:
                case ProjectController.Directions.Depth:
                case ProjectController.Directions.RoofExtend:
                    // For these directions the end offset is how far the scale is below 1: scale
                    // 0.8 gives 0.2 and scale 1.2 gives -0.2, as in the other directions.
                    offsets[i] = 1.0f - transforms[i].localScale.x;
                    if (transforms[i].localScale.x < 1.0f)
                    {
                        offsets[i] = Mathf.Abs(offsets[i]);
                    }
                    break;
                case ProjectController.Directions.Height:
                case ProjectController.Directions.HeightFront:
                    // For y and z the end offset is what remains of a unit length after the start
                    // offset and the scale: start 0.1 and scale 0.7 give 0.2.
                    offsets[i] = 1.0f - startOffsets[i] - transforms[i].localScale.y;
                    break;
                case ProjectController.Directions.Width:
                case ProjectController.Directions.DepthAsWidth:
                    offsets[i] = 1.0f - startOffsets[i] - transforms[i].localScale.z;
                    break;
                default:
                    break;
            }
        }
        return offsets;
    }

    public void Set(float value)
    {
        // Input is in thousandths: 2500 becomes 2.5.
        value *= 0.001f;

        switch (direction)
        {
            case ProjectController.Directions.Extend:
            case ProjectController.Directions.ExtendInOut:
            case ProjectController.Directions.Depth:
            case ProjectController.Directions.RoofExtend:
                // Along x, Firsts go back to their captured x, Lasts sit at value plus their
                // offset, and Scalers get value minus the end offset, without the start offset. A
                // rest scale of 0.8 (end 0.2) and value 3000 give scale 2.8.
                for (int i = 0; i < Firsts.Length; i++)
                {
                    Firsts[i].localPosition = new Vector3(firstOffsets[i], Firsts[i].localPosition.y, Firsts[i].localPosition.z);
                }
                for (int i = 0; i < Lasts.Length; i++)
                {
                    Lasts[i].localPosition = new Vector3(value + lastOffsets[i], Lasts[i].localPosition.y, Lasts[i].localPosition.z);
                }
                for (int i = 0; i < Scalers.Length; i++)
                {
                    Scalers[i].localScale = new Vector3(value - scalerEndOffsets[i], Scalers[i].localScale.y, Scalers[i].localScale.z);
                }
                break;
            case ProjectController.Directions.Height:
            case ProjectController.Directions.HeightFront:
                for (int i = 0; i < Firsts.Length; i++)
                {
                    Firsts[i].localPosition = new Vector3(Firsts[i].localPosition.x, firstOffsets[i], Firsts[i].localPosition.z);
                }
                for (int i = 0; i < Lasts.Length; i++)
                {
                    // Lasts follow the end of the length: offset 0.05 and value 2.0 put them at
                    // 2.05.
                    Lasts[i].localPosition = new Vector3(Lasts[i].localPosition.x, lastOffsets[i] + value, Lasts[i].localPosition.z);
                }
                for (int i = 0; i < Scalers.Length; i++)
                {
                    // Scale is value minus both offsets: start 0.1, end 0.2 and value 2.0 give
                    // 1.7, so start plus scale plus end equals the length.
                    Scalers[i].localScale = new Vector3(Scalers[i].localScale.x, value - scalerStartOffsets[i] - scalerEndOffsets[i], Scalers[i].localScale.z);
                }
                break;
            case ProjectController.Directions.Width:
            case ProjectController.Directions.DepthAsWidth:
                for (int i = 0; i < Firsts.Length; i++)
                {
                    Firsts[i].localPosition = new Vector3(Firsts[i].localPosition.x, Firsts[i].localPosition.y, firstOffsets[i]);
                }
                for (int i = 0; i < Lasts.Length; i++)
                {
                    // The same scheme as the height case, on z.
                    Lasts[i].localPosition = new Vector3(Lasts[i].localPosition.x, Lasts[i].localPosition.y, value + lastOffsets[i]);
                }
                for (int i = 0; i < Scalers.Length; i++)
                {
                    Scalers[i].localScale = new Vector3(Scalers[i].localScale.x, Scalers[i].localScale.y, value - scalerStartOffsets[i] - scalerEndOffsets[i]);
                }
                break;
            // Directions not listed leave every transform untouched.
            default:
                break;
        }
    }

}
