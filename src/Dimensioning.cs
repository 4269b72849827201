using UnityEngine;
using UnityEngine.UI;

/// <summary>The dimension lines of an awning and their measures in millimetres.</summary>
public class Dimensioning : MonoBehaviour
{
    public GameObject Lines;
    public Text Width;
    public Text Depth;
    public Text Height;
    public Text HeightFront;

    public void Set(int width, int depth, int height, int heightFront, bool visible)
    {
        Width.text = width + " mm";
        Depth.text = depth + " mm";
        Height.text = height + " mm";
        HeightFront.text = heightFront + " mm";
        Lines.SetActive(visible);
    }

    /// <summary>Empties the measures and hides the lines, as before any awning.</summary>
    public void Clear()
    {
        Width.text = Depth.text = Height.text = HeightFront.text = "";
        Lines.SetActive(false);
    }

    /// <summary>Hides the lines while a slider is dragged; the next Set shows them again.</summary>
    public void Pause()
    {
        Lines.SetActive(false);
    }
}
