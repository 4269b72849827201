/*
 * Swaps a set of standard objects for one of seven combination groups, chosen by which of the
 * first three verticals are selected. Set always calls Off first, so groups shown by an earlier
 * call are hidden before the new one appears, and the standards stay visible when nothing is
 * selected.
 */
using UnityEngine;

public class VertiPlusser : MonoBehaviour
{
    [Header("L-R-LR-F-LF-RF-LRF")]
    public Combination[] Combinations = null;
    public GameObject[] Standards = null;
    
    public void Set(Vertical[] verticals)
    {
        // Each selected vertical adds one bit (1, 2, 4). For example, verticals 0 and 2 give 5,
        // which reads Combinations[4], the LF entry in the header order.
        int combIndex = 0;
        if (verticals[0].selected)
        {
            combIndex += 1;
        }
        if (verticals[1].selected)
        {
            combIndex += 2;
        }
        if (verticals[2].selected)
        {
            combIndex += 4;
        }
        Off();
        // Zero means nothing is selected, and Off has already turned the standards back on.
        if (combIndex > 0)
        {
            for (int i = 0; i < Combinations[combIndex - 1].objects.Length; i++)
            {
                Combinations[combIndex - 1].objects[i].SetActive(true);
            }
            for (int i = 0; i < Standards.Length; i++)
            {
                Standards[i].SetActive(false);
            }
        }
    }
    public void Off()
    {
        for (int i = 0; i < Combinations.Length; i++)
        {
            for (int j = 0; j < Combinations[i].objects.Length; j++)
            {
                Combinations[i].objects[j].SetActive(false);
            }
        }
        for (int i = 0; i < Standards.Length; i++)
        {
            Standards[i].SetActive(true);
        }
    }
}
