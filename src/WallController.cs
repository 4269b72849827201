/*
 * Shows and sizes up to four walls around a system, in the order backside, left, front, right.
 * Init must run first, since it caches the renderers. It also picks which walls appear from the
 * system count and this system's index. Set then scales each wall's height from the z of its
 * conditions vector, in millimetres. It thickens the wall by an amount that depends on the
 * category.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{
    // Backside - Left - Front - Right
    public Transform[] Walls;

    private Renderer[] wallRenderers;

    // Walls thickness
    private readonly float thicknessStandard = 0.2f;
    private readonly float thicknessBladeRoof = 0.3f;

    public void Init(int systemCount, int index, int sides)
    {
        wallRenderers = new Renderer[Walls.Length];

        for (int i = 0; i < Walls.Length; i++)
        {
            wallRenderers[i] = Walls[i].GetComponent<Renderer>();
        }

        // Activate reads one entry per wall, so sides must be at least the number of walls.
        // Entries no case sets stay false, so a system count outside 1 to 3 hides every wall.
        bool[] InitWalls = new bool[sides];

        switch (systemCount)
        {
            case 1:
                InitWalls[0] = true;
                InitWalls[1] = true;
                InitWalls[2] = true;
                if (sides == 4)
                {
                    InitWalls[3] = true;
                }
                break;
            case 2:
                // With two systems, the first keeps the backside, the second keeps the front, and
                // both keep the left wall.
                InitWalls[0] = index == 0 ? true : false;
                InitWalls[1] = true;
                InitWalls[2] = index == 1 ? true : false;
                break;
            case 3:
                // With three systems, only the outer ones get backside or front, and the middle
                // system shows just the left wall.
                InitWalls[0] = index == 0 ? true : false;
                InitWalls[1] = true;
                InitWalls[2] = index == 2 ? true : false;
                break;
        }

        Activate(InitWalls);
    }
    private void Activate(bool[] IsActive)
    {
        for (int i = 0; i < Walls.Length; i++)
        {
            Walls[i].gameObject.SetActive(IsActive[i]);
        }
    }

    public void Set(ConditionsVector[] walls)
    {
        for (int i = 0; i < Walls.Length; i++)
        {
            Scale(i, walls[i].vector.z);
        }
    }

    private void Scale(int index, int value)
    {
        // A zero height hides the renderer but leaves the wall object active.
        wallRenderers[index].enabled = value != 0;

        Vector3 scale = Vector3.one;
        // Millimetres become metres, so 2500 gives a height of 2.5.
        scale.y = value * 0.001f;

        float thickness = thicknessStandard;
        if (ProjectController.Instance.actualProject.terrazza.cat == (int)Category.Blade)
        {
            thickness = thicknessBladeRoof;
        }

        switch (index)
        {
            // Backside - Front
            case 0:
            case 2:
                // Length grows by one thickness from the current scale; for example, 4 with the
                // standard 0.2 becomes 4.2.
                scale.x = Walls[index].localScale.x + thickness;
                scale.z = thickness;
                break;
            // Left
            case 1:
                scale.x = thickness;
                scale.z = Walls[index].localScale.z + thickness;
                Walls[index].localPosition = new Vector3(Walls[index].localPosition.x, Walls[index].localPosition.y, thickness * -0.5f);
                break;
            // Right
            case 3:
                scale.x = thickness;
                // The right wall grows by three thicknesses and is moved back by 1.5 thicknesses
                // and sideways by one, for example 0.3 and 0.6 with the standard thickness.
                scale.z = Walls[index].localScale.z + thickness * 3;
                Walls[index].localPosition = new Vector3(-thickness, Walls[index].localPosition.y, thickness * -1.5f);
                break;
        }

        Walls[index].localScale = scale;
    }
}
