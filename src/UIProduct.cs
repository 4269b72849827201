/*
 * Fills one product row. It shows the name, the icon and a one-based number. When lng is set, it
 * registers the name as a language key. It also wires the Select button to send SelectProduct,
 * with the zero-based index, to the given behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProduct : MonoBehaviour{

    public LanguageEntry languageEntry;
    public Text Name;
    public Image Icon;
    public Text Index;
    public Button Select;

    public void Set(string name, Sprite icon, int index, MonoBehaviour behaviour, bool lng)
    {
        Name.text = name;
        Icon.sprite = icon;
        // The label is one-based: index 0 shows "1".
        Index.text = (index + 1).ToString();

        if (lng)
        {
            languageEntry.key = name;
            LanguageController.Instance.AddEntry(languageEntry);
        }

        // Each call adds another listener and never removes earlier ones. A click runs every
        // listener added so far.
        Select.onClick.AddListener(delegate { 
            behaviour.SendMessage("SelectProduct", index);
        });
    }
}
