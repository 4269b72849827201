/*
 * Builds one product group in a list. Each Set overload registers the group's language entry under
 * key and sets the group icon. It then instantiates one ProductPrefab row per product under
 * ProductParent and fills each row through UIProduct.Set. Finally it sets the parent's height to
 * sizeY. The Awning overload passes each product's name as plain text. The Terrazza overload
 * passes each product's key and asks UIProduct to register it as a language key.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGroup : MonoBehaviour{
    public Image Icon;
    public LanguageEntry LanguageEntryScript;
    public RectTransform ProductParent, ProductPrefab;
    public Sprite[] ProductSprites;

    public void Set(Awning[] products, string key, Sprite groupIcon, float sizeY, MonoBehaviour behaviour, int startIndex)
    {
        LanguageEntryScript.key = key;
        LanguageController.Instance.AddEntry(LanguageEntryScript);
        Icon.sprite = groupIcon;

        for (int i = 0; i < products.Length; i++)
        {
            RectTransform prod = Instantiate(ProductPrefab, ProductParent);
            // Position and scale are reset after parenting, so every row starts at the parent's
            // origin at unit scale.
            prod.localPosition = Vector3.zero;
            prod.localScale = Vector3.one;
            UIProduct productScript = prod.GetComponent<UIProduct>();
            // The sprite is looked up by the product's own index. The number is startIndex + i, so
            // numbering continues across groups: with startIndex 5, the second product gets 6,
            // which UIProduct shows as 7.
            productScript.Set(products[i].name, ProductSprites[products[i].index], startIndex + i, behaviour, false);
        }

        // Only the height changes; the current width is kept.
        ProductParent.sizeDelta = new Vector2(ProductParent.sizeDelta.x, sizeY);
    }

    public void Set(Terrazza[] products, string key, Sprite groupIcon, float sizeY, MonoBehaviour behaviour, int startIndex)
    {
        LanguageEntryScript.key = key;
        LanguageController.Instance.AddEntry(LanguageEntryScript);
        Icon.sprite = groupIcon;

        for (int i = 0; i < products.Length; i++)
        {
            RectTransform prod = Instantiate(ProductPrefab, ProductParent);
            prod.localPosition = Vector3.zero;
            prod.localScale = Vector3.one;
            UIProduct productScript = prod.GetComponent<UIProduct>();
            Sprite productSprite = null;
            // Categories 3 and 4 take the sprite by loop position i rather than by the product's
            // index, so ProductSprites must hold those rows in list order.
            if (products[i].cat == 3 || products[i].cat == 4)
            {
                productSprite = ProductSprites[i];
            }else
            {
                productSprite = ProductSprites[products[i].index];
            }
            productScript.Set(products[i].key, productSprite, startIndex + i, behaviour, true);
        }
        ProductParent.sizeDelta = new Vector2(ProductParent.sizeDelta.x, sizeY);
    }
}
