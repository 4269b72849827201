/*
 * Fills one menu group. SetTitle sets the header and an optional info line, then AddItem makes one
 * item per colour or fabric under ItemParent and keeps it in Items. A colour swatch is tinted with
 * its colour, a fabric swatch gets its front texture, and a click passes the choice to
 * ColorFabricController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One group of the colour or fabric menu: a header and its items, two a row; a click on an item
/// chooses its colour or fabric.
/// </summary>
public class ColorFabricGroup : MonoBehaviour
{
    public LanguageEntry Title;
    public LanguageEntry Info;
    public RectTransform ItemParent;
    /// <summary>An item: a Button with a RawImage swatch and a Text name below it.</summary>
    public RectTransform ItemPrefab;

    [HideInInspector]
    public List<GameObject> Items = new List<GameObject>();

    public void SetColors(FenveroColor[] colors, int setIndex, string id, GameObject groupObject)
    {
        SetTitle(id, null);
        for (int i = 0; i < colors.Length; i++)
        {
            // Declared inside the loop so each click listener captures its own colour, not the
            // last one.
            FenveroColor color = colors[i];
            RawImage swatch = AddItem(color.name, () => ColorFabricController.Instance.SelectColor(new object[] { color, setIndex }));
            swatch.color = ColorFabricController.Instance.GetColor(color);
        }
    }

    public void SetFabrics(FabricGroup group, string key, string infoKey, int menuType, GameObject groupObject)
    {
        SetTitle(key, infoKey);
        for (int i = 0; i < group.fabrics.Length; i++)
        {
            FenveroFabric fabric = group.fabrics[i];
            // Declared before AddItem so the listener can refer to it; the click reads
            // swatch.texture then, so it sends whatever texture the swatch holds at click time.
            RawImage swatch = null;
            // The back texture is loaded only on click, from Resources/fabrics/path/back, and is
            // null when the fabric has no back.
            swatch = AddItem(fabric.name, () => ColorFabricController.Instance.SelectFabric(new object[] { fabric, group, swatch.texture, string.IsNullOrEmpty(fabric.back) ? null : Resources.Load("fabrics/" + group.path + "/" + fabric.back, typeof(Texture)) }));
            ColorFabricController.Instance.GetTexture(group.path, fabric.front, null, swatch);
        }
    }

    private void SetTitle(string key, string infoKey)
    {
        Title.key = key;
        LanguageController.Instance.AddEntry(Title);
        // The info line is shown and registered only with an infoKey; SetColors passes null, so
        // colour groups have none.
        Info.gameObject.SetActive(infoKey != null);
        Info.key = infoKey;
        if (infoKey != null)
        {
            LanguageController.Instance.AddEntry(Info);
        }
    }

    private RawImage AddItem(string itemName, UnityEngine.Events.UnityAction select)
    {
        RectTransform item = Instantiate(ItemPrefab, ItemParent);
        item.name = itemName;
        item.gameObject.SetActive(true);
        item.GetComponentInChildren<Text>().text = itemName;
        item.GetComponent<Button>().onClick.AddListener(select);
        Items.Add(item.gameObject);
        return item.GetComponentInChildren<RawImage>();
    }
}
