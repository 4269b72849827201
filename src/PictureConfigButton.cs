/*
 * Fills a button with a texture and with either a translated key or plain text on every label,
 * fits the aspect ratio to the texture and returns the RawImage so that callers can reach it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PictureConfigButton : MonoBehaviour
{
    public LanguageEntry languageEntry;
    public Text[] Labels;
    public RawImage Icon;
    public AspectRatioFitter Fitter;
    public Button MainButton;
    public GameObject Selector;

    public RawImage Set(Texture2D icon, string key, string label)
    {
        if (!string.IsNullOrEmpty(key))
        {
            languageEntry.enabled = true;
            languageEntry.key = key;
            LanguageController.Instance.AddEntry(languageEntry);
        }
        else
        {
            for (int i = 0; i < Labels.Length; i++)
            {
                Labels[i].text = label;
            }

            languageEntry.enabled = false;
        }

        Icon.texture = icon;
        // A 200 by 100 texture gives a ratio of 2.
        Fitter.aspectRatio = (float)icon.width / (float)icon.height;
        // Every filled button starts unselected.
        SelectMe(false);
        return Icon;
    }

    public void SelectMe(bool isOn)
    {
        Selector.SetActive(isOn);
    }
}
