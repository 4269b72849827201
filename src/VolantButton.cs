/*
 * Sets up one menu button. It registers its label key with the language controller, shows the
 * icon, and on click sends "Select" with its index to the given behaviour. Remove unregisters the
 * key before destroying the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class VolantButton : MonoBehaviour
{
    public LanguageEntry LanguageEntryScript;
    public Image VolantIcon;
    public Button Select;

    public void Set(Sprite icon, string key, int index, MonoBehaviour behaviour)
    {
        LanguageEntryScript.key = key;
        LanguageController.Instance.AddEntry(LanguageEntryScript);

        VolantIcon.sprite = icon;

        Select.onClick.AddListener(() => { 
            behaviour.SendMessage("Select", index);
        });
    }

    public void Remove()
    {
        LanguageController.Instance.RemoveEntry(LanguageEntryScript);
        Destroy(gameObject);
    }
}
