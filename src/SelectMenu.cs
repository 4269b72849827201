using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The texture menu of My Home: a button for each texture of each group; a click chooses it as
/// the wall's or the ground's texture.
/// </summary>
public class SelectMenu : MonoBehaviour
{
    public LanguageEntry Title;
    public RectTransform ItemParent;
    /// <summary>An item: a Button with a RawImage of the texture.</summary>
    public RectTransform ItemPrefab;

    public void Set(string key, TextureGroup[] groups, bool isWall)
    {
        Title.key = key;
        LanguageController.Instance.AddEntry(Title);
        for (int i = ItemParent.childCount - 1; i >= 0; i--)
        {
            Destroy(ItemParent.GetChild(i).gameObject);
        }
        for (int g = 0; g < groups.Length; g++)
        {
            for (int t = 0; t < groups[g].textures.Length; t++)
            {
                int group = g;
                int index = t;
                RectTransform item = Instantiate(ItemPrefab, ItemParent);
                item.name = groups[g].textures[t].name;
                item.gameObject.SetActive(true);
                item.GetComponent<RawImage>().texture = groups[g].textures[t];
                if (isWall)
                {
                    item.GetComponent<Button>().onClick.AddListener(() => MyHomeController.Instance.SelectWall(group, index));
                }
                else
                {
                    item.GetComponent<Button>().onClick.AddListener(() => MyHomeController.Instance.SelectGround(group, index));
                }
            }
        }
    }
}
