/*
 * Shapes one folding arm as two bars hinged at an elbow between a wall handle and a front handle.
 * Setup rebuilds the bar instances for a maximum depth. Calculate then places the elbow connectors
 * and stretches the bars between the handles, and it must follow Setup because it uses both bars
 * and the segment length.
 */
using UnityEngine;

public class AwningsArm : MonoBehaviour
{
    public bool isRight = false;
    public Transform WallHandle;
    public Transform WallConnector;
    public Transform WallConnectorHandle;

    private Transform armBack;
    public Transform CenterConnectorBack;
    public Transform CenterConnectorBackHandle;


    private Vector3 center;
    public Transform CenterConnectorFront;
    public Transform CenterConnectorFrontHandle;

    private Transform armFront;
    public Transform FrontConnector;
    public Transform FrontConnectorHandle;
    public Transform FrontHandle;

    [Space(20)]
    public Transform ArmBarPrefab;

    private float segmentLength;

    /// <summary>
    /// Existing bars are destroyed first, so repeated Setup calls never stack bar instances.
    /// </summary>
    public void Setup(float maxDepth) {
        if (armBack != null) {
            DestroyImmediate(armBack.gameObject);
            armBack = null;
        }
        if (armFront != null) {
            DestroyImmediate(armFront.gameObject);
            armFront = null;
        }
        // Each segment is 51% of the maximum depth, so the two together slightly exceed it. For
        // example, 3.5 gives 1.785.
        segmentLength = maxDepth * 0.51f;

        armBack = Instantiate(ArmBarPrefab, transform);
        armBack.GetComponentInChildren<Renderer>().sharedMaterial = ProjectController.Instance.MetalMaterial;

        armFront = Instantiate(ArmBarPrefab, transform);
        armFront.GetComponentInChildren<Renderer>().sharedMaterial = ProjectController.Instance.MetalMaterial;

        // Every child renderer, including the new bars, gets the shared metal material.
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer childRenderer in renderers) {
            childRenderer.sharedMaterial = ProjectController.Instance.MetalMaterial;
        }
    }

    public void Calculate(int index) {
        // Half of the distance between the handles in the XY plane, with Z ignored.
        float distance = Vector2.Distance(new Vector2(FrontHandle.position.x, FrontHandle.position.y), new Vector2(WallHandle.position.x, WallHandle.position.y)) * 0.5f;
        // Clamping keeps the square root's argument at zero or above when the handles are farther
        // apart than one segment.
        distance = Mathf.Min(segmentLength, distance);
        // For example, with segment 1.785 and half-distance 1.0, sqrt(3.186 − 1) ≈ 1.479, which
        // gives an angle of asin(0.828) ≈ 55.9°.
        float forwardOffset = Mathf.Sqrt(segmentLength * segmentLength - distance * distance); //Back or forward
        float angle = 57.29578f * Mathf.Asin(forwardOffset / segmentLength);
        float angle2 = 90 - angle;

        // The right arm is mirrored, so its elbow moves to −Z and its angles flip.
        if (isRight) {
            forwardOffset *= -1;
            angle2 *= -1;
            angle *= -1;
        }

        center = Vector3.Lerp(WallHandle.position, FrontHandle.position, 0.5f) + Vector3.forward * forwardOffset;
        // The elbow is lowered by 10% of the half-distance.
        center -= Vector3.up * distance * 0.1f;

        CenterConnectorBack.position = center;
        CenterConnectorBack.localEulerAngles = Vector3.up * (-angle);

        CenterConnectorFront.position = center;
        CenterConnectorFront.localEulerAngles = Vector3.up * (angle);


        armBack.position = CenterConnectorBackHandle.position;
        armBack.localScale = new Vector3(1, 1, Vector3.Distance(CenterConnectorBackHandle.position, WallHandle.position));
        armBack.LookAt(WallHandle);
        // Roll around Z left by LookAt is cleared, and the pitch and yaw are kept.
        armBack.localEulerAngles = new Vector3(armBack.localEulerAngles.x, armBack.localEulerAngles.y, 0);

        armFront.position = CenterConnectorFrontHandle.position;
        armFront.localScale = new Vector3(1, 1, Vector3.Distance(CenterConnectorFrontHandle.position, FrontHandle.position));
        armFront.LookAt(FrontHandle);
        armFront.localEulerAngles = new Vector3(armFront.localEulerAngles.x, armFront.localEulerAngles.y, 0);
    }

}
