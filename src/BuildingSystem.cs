/*
 * Sizes a house model next to the terrazza. Set places it at leftPosition along z, moves the
 * building back by depth along x, and stretches wall and ground pieces by the width and by the
 * depth beyond a standard 3. When hasWindows is set, it fills the wall with 1.5-wide window or
 * sliding-door frames between outer wall pieces. ShowBuilding toggles only the Building child,
 * apart from the active flag Set gives the whole object.
 */
using UnityEngine;

public class BuildingSystem : MonoBehaviour
{
    public Transform Building;
    public Transform GroundPlus;
    public Transform GroundMinus;
    public Transform[] Scalers;
    public Transform[] OffsetScalers;

    public Transform[] OuterWalls;
    public Transform[] Slidedoors;
    public Transform[] WindowDoors;

    public bool hasWindows;

    private const float standardDepth = 3; // Wand am Terrazza
    private const float frameWidth = 1.5f;
    private const float frontDepth = 0.2f; // Wand vor der Terrazza
    private const float standardPlusDepth = 1;

    public void Set(bool active, float width = 3, float depth = 3, float ext = 3, float leftPosition = 0, bool myHome = false,int type = 1)
    {
        // An inactive call only hides the object; positions and scales keep their last values.
        gameObject.SetActive(active);
        myHome = true;
        if (active)
        {
            transform.localPosition = Vector3.forward * leftPosition;
            Building.localPosition = Vector3.right * -depth;
            // Walls stretch along x by the depth beyond 3 and along z by the width; offset pieces
            // also cover the 0.2 front wall and sit 0.2 back. Depth 4 gives scale 1, or 1.2 for
            // offset pieces, and a depth below 3 gives a negative, mirrored scale.
            for (int i = 0; i < OffsetScalers.Length; i++)
            {
                OffsetScalers[i].localPosition = new Vector3(-frontDepth, OffsetScalers[i].localPosition.y, OffsetScalers[i].localPosition.z);
                OffsetScalers[i].localScale = new Vector3(-standardDepth + depth + frontDepth, OffsetScalers[i].localScale.y, width);
            }

            for (int i = 0; i < Scalers.Length; i++)
            {
                Scalers[i].localScale = new Vector3(-standardDepth + depth, Scalers[i].localScale.y, width);
            }

            // The ground in front reaches ext plus 1, or ext plus 3 for a blade terrazza: ext 3
            // gives 4 or 6.
            float plusDepth = standardPlusDepth;
            if(ProjectController.Instance.actualProject.terrazza != null && ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade)
            {
                plusDepth = 3;
            }

            GroundPlus.localScale = new Vector3(ext + plusDepth, GroundPlus.localScale.y, width);
            GroundMinus.localScale = new Vector3(-standardDepth, GroundMinus.localScale.y, width);

            if (hasWindows)
            {
                if (myHome)
                {
                    // Example: width 5 fits floor(5/1.5) = 3 frames, with (5 - 4.5)/2 = 0.25 of
                    // outer wall on each side.
                    int splitCount = Mathf.FloorToInt(width / frameWidth);
                    float outerWidth = (width - splitCount * frameWidth) * 0.5f;
                    // Type 0 shows window doors and any other type shows sliding doors; the other
                    // kind is hidden.
                    if (type == 0)
                    {
                        SetParts(outerWidth, splitCount, WindowDoors, Slidedoors);
                    }
                    else
                    {
                        SetParts(outerWidth, splitCount, Slidedoors, WindowDoors);
                    }
                    // Moves the second outer wall to the far edge at width.
                    OuterWalls[1].localPosition = Vector3.forward * width;
                }
                else
                {
                    OuterWalls[0].localScale = new Vector3(OuterWalls[0].localScale.x, OuterWalls[0].localScale.y, width * 0.5f);
                    OuterWalls[1].localScale = new Vector3(OuterWalls[1].localScale.x, OuterWalls[1].localScale.y, width * 0.5f);
                    OuterWalls[1].localPosition = new Vector3(OuterWalls[1].localPosition.x, OuterWalls[1].localPosition.y, width);
                    
                    for (int i = 0; i < WindowDoors.Length; i++)
                    {
                        WindowDoors[i].gameObject.SetActive(false);
                    }

                    for (int i = 0; i < Slidedoors.Length; i++)
                    {
                        Slidedoors[i].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void ShowBuilding(bool isOn)
    {
        Building.gameObject.SetActive(isOn);
    }

    void SetParts(float outerWidth, int count, Transform[] activeTransforms, Transform[] inactiveTransforms)
    {
        // Every outer wall is shown, each as wide as the leftover margin.
        for (int i = 0; i < OuterWalls.Length; i++)
        {
            OuterWalls[i].gameObject.SetActive(true);
            OuterWalls[i].localScale = new Vector3(OuterWalls[i].localScale.x, OuterWalls[i].localScale.y, outerWidth);
        }

        // Frames sit end to end at outerWidth + 1.5 i: 0.25, 1.75 and 3.25 for width 5, the last
        // ending at 4.75. Entries past count are hidden, and a count above the array length shows
        // only the frames that exist.
        for (int i = 0; i < activeTransforms.Length; i++)
        {
            if (i < count)
            {
                activeTransforms[i].gameObject.SetActive(true);
                activeTransforms[i].localPosition = Vector3.forward * (outerWidth + frameWidth * i);
            }
            else
            {
                activeTransforms[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < inactiveTransforms.Length; i++)
        {
            inactiveTransforms[i].gameObject.SetActive(false);
        }
    }
}
