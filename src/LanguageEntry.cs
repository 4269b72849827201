using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the translation of its key in the Text on its object, unless it is disabled.
/// </summary>
public class LanguageEntry : MonoBehaviour
{
    public string key;
    /// <summary>A template whose # stands for the translation, e.g. "# [mm]"; empty shows the translation alone.</summary>
    public string format;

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
            string text = LanguageController.Instance.Translate(key);
            GetComponent<Text>().text = string.IsNullOrEmpty(format) ? text : format.Replace("#", text);
        }
    }
}
