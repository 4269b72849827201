/*
 * Shows tex in ViewImage, sets Fitter's aspect ratio to width over height, and sets Entry's
 * language key.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewDIN : MonoBehaviour{

    public RawImage ViewImage;
    public AspectRatioFitter Fitter;
    public LanguageEntry Entry;

    public void Set(string key, Texture2D tex)
    {
        ViewImage.texture = tex;
        Fitter.aspectRatio = (float)tex.width / (float)tex.height;
        Entry.key = key;
    }
}
