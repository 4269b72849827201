using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the translation of its key in the Text on its object, unless it is disabled.
/// </summary>
public class LanguageEntry : MonoBehaviour
{
    public string key;

    private void Start()
    {
        if (!string.IsNullOrEmpty(key))
        {
            LanguageController.Instance.AddEntry(this);
        }
    }

    public void Show()
    {
        if (enabled)
        {
            GetComponent<Text>().text = LanguageController.Instance.Translate(key);
        }
    }
}
