using UnityEngine;

/// <summary>
/// Handles the shading: verticals, subs, tops and roofs, their heights and extensions.
/// </summary>
public class ShadowingController : MonoBehaviour
{
    public int verticalSliderOffset;
    public Sprite[] PlazaVivaCombis;
    public string[] combiKeys;

    public static ShadowingController Instance;
    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    private void OnApplicationQuit()
    {
        Instance = null;
    }

    public void ResetVerticals()
    {
    }

    public void ShowCombiMenu()
    {
    }

    public void VerticalsInOut(object[] message)
    {
    }

    public void SubsInOut(object[] message)
    {
    }

    public void TopsInOut(object[] message)
    {
    }

    public void RoofsInOut(object[] message)
    {
    }

    public void BladeAngle(object[] message)
    {
    }

    public void SelectSubber(object[] message)
    {
    }

    public void SelectLed(object[] message)
    {
    }

    public void SwitchLed(object[] message)
    {
    }

    public void SelectTopper(object[] message)
    {
    }

    public void TopsExtend(object[] message)
    {
    }
}
