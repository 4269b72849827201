using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The search boxes of the colour and fabric menus: each keeps the items its menu built and shows
/// only those whose name holds the typed text.
/// </summary>
public class Searcher : MonoBehaviour
{
    public InputField ColorSearch;
    public InputField FabricSearch;

    private readonly List<GameObject> colorItems = new List<GameObject>();
    private readonly List<GameObject> fabricItems = new List<GameObject>();

    public static Searcher Instance;
    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
        ColorSearch.onValueChanged.AddListener(text => Search(colorItems, text));
        FabricSearch.onValueChanged.AddListener(text => Search(fabricItems, text));
    }

    private void OnApplicationQuit()
    {
        Instance = null;
    }

    public void ResetColors()
    {
        colorItems.Clear();
        ColorSearch.text = "";
    }

    public void FinishColors()
    {
        Collect(ColorFabricController.Instance.ColorGroupParent, colorItems);
    }

    public void ResetFabrics()
    {
        fabricItems.Clear();
        FabricSearch.text = "";
    }

    public void FinishFabrics()
    {
        Collect(ColorFabricController.Instance.FabricGroupParent, fabricItems);
    }

    private void Collect(Transform parent, List<GameObject> items)
    {
        foreach (ColorFabricGroup group in parent.GetComponentsInChildren<ColorFabricGroup>(true))
        {
            items.AddRange(group.Items);
        }
    }

    /// <summary>Items of groups replaced since they were kept are gone and left out.</summary>
    private void Search(List<GameObject> items, string text)
    {
        items.RemoveAll(item => item == null);
        foreach (GameObject item in items)
        {
            item.SetActive(item.name.IndexOf(text, System.StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
