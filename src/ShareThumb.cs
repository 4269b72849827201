/*
 * Shows one share thumbnail slot, either in an empty add state or as a preview of a texture, with
 * two images swapped to mark selection. Set fits the aspect ratio to the texture; for example,
 * 1920 by 1080 gives about 1.78.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareThumb : MonoBehaviour
{
    public GameObject Add;
    public GameObject Preview;
    public RawImage PreviewImage;
    public AspectRatioFitter Fitter;

    public Image Select;
    public Image Selected;

    public void Set(Texture2D newPreview)
    {
        PreviewImage.texture = newPreview;
        Fitter.aspectRatio = ((float)newPreview.width / (float)newPreview.height);

        Add.SetActive(false);
        Preview.SetActive(true);
        Select.enabled = true;
        Selected.enabled = false;
    }

    public void Reset()
    {
        Add.SetActive(true);
        Preview.SetActive(false);
        Select.enabled = true;
        Selected.enabled = false;
    }

    public void SelectMe()
    {
        Select.enabled = false;
        Selected.enabled = true;
    }
}
