/*
 * Holds the parts of one picture button: Set shows an icon and sets the label's language key, and
 * Switch toggles the selection marker.
 */
using UnityEngine;
using UnityEngine.UI;

public class PictureButton : MonoBehaviour
{
    public GameObject Selector;
    public Image Icon;
    public LanguageEntry Label;
    public Button MainButton;

    public void Set(Sprite icon, string key)
    {
        Icon.sprite = icon;
        Label.key = key;
    }

    public void Switch(bool isOn)
    {
        Selector.SetActive(isOn);
    }
}
