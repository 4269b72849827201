using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one section of an inspector at a time: a click on a section's header opens it, and an
/// unavailable section gives way to the first available one.
/// </summary>
public class InspectorSwitcher : MonoBehaviour
{
    public Button[] Headers;
    public GameObject[] Contents;

    private bool[] availables;
    private int actualIndex;

    private void Awake()
    {
        for (int i = 0; i < Headers.Length; i++)
        {
            int index = i;
            Headers[i].onClick.AddListener(() => Switch(index));
        }
    }

    public void SetAvailables(bool[] available)
    {
        availables = available;
    }

    /// <summary>Shows the section that was open, or the first available one if it no longer is.</summary>
    public void Switch()
    {
        Switch(actualIndex);
    }

    public void Switch(int index)
    {
        if (availables != null && !availables[index])
        {
            index = Math.Max(0, Array.IndexOf(availables, true));
        }
        actualIndex = index;
        for (int i = 0; i < Contents.Length; i++)
        {
            Contents[i].SetActive(i == index);
        }
    }
}
