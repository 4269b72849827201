/*
 * Places coupling parts from a width and pillar offsets. Set shows one or two front couplings at
 * chosen pillar offsets and records their indices in ProjectController.coupledPillarIndices, then
 * places or hides the back coupling using the roof inner bar count. Off hides everything and
 * empties those indices.
 */
using UnityEngine;

public class Coupling : MonoBehaviour
{
    public GameObject Main;
    public Transform[] FrontCouplings;
    public Transform BackCoupling;
    public void Set (int width, bool steelInGutter, float[] pillarOffsets, int roofInnerBarCount)
    {
        // Two front couplings only for widths strictly between 10480 and 12480 with steel in the
        // gutter, or between 8320 and 12480 without.
        int count = 1;
        if (steelInGutter)
        {
            if(width > 10480 && width < 12480){
                count = 2;
            }
        }
        else 
        {
            if(width > 8320 && width < 12480){
                count = 2;
            }
        }

        float[] positions = new float[count];
        ProjectController.Instance.coupledPillarIndices = new int[count];

        if (count == 1)
        {
            // One coupling takes offset Length / 2, which is index 2 for both 4 and 5 offsets; two
            // couplings take indices 1 and 2.
            int index = pillarOffsets.Length / 2;

            positions[0] = pillarOffsets[index];
            ProjectController.Instance.coupledPillarIndices[0] = index;
        }
        else if (count == 2)
        {
            for (int i = 0; i < count; i++)
            {
                int index = i + 1;
                positions[i] = pillarOffsets[index];
                ProjectController.Instance.coupledPillarIndices[i] = index;
            }
        }

        int middleIndex = roofInnerBarCount / 2;
        // Integer division comes before scaling: width 9000 with 3 bars gives 9000 / 4 * 1 * 0.001
        // = 2.25. With 0 or 1 bars the result is 0 and the back coupling is hidden.
        float pos = (((width / (roofInnerBarCount + 1))) * middleIndex) * 0.001f;

        Main.SetActive(true);

        for (int i = 0; i < FrontCouplings.Length; i++)
        {
            FrontCouplings[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < positions.Length; i++)
        {
            FrontCouplings[i].gameObject.SetActive(true);
            FrontCouplings[i].localPosition = new Vector3(FrontCouplings[i].localPosition.x, FrontCouplings[i].localPosition.y, positions[i]);
        }
        if(pos > 0){
            BackCoupling.gameObject.SetActive(true);
            BackCoupling.localPosition = new Vector3(BackCoupling.localPosition.x, BackCoupling.localPosition.y, pos);
        }
        else
        {
            BackCoupling.gameObject.SetActive(false);
        }
    }
    
    public void Off()
    {
        Main.SetActive(false);
        ProjectController.Instance.coupledPillarIndices = new int[0];
    }
}
