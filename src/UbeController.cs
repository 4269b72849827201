using UnityEngine;

/// <summary>
/// Handles the under-glazing (UBE): classic, lower and front systems, W17 and W50 glazings.
/// The text tables are indexed [language][type].
/// </summary>
public class UbeController : MonoBehaviour
{
    public string[][] classicTypes;
    public string[][] lowerTypes;
    public string[][] frontTypes;
    public string[][] lowerPositions;
    public string[][] fiftyTypes;

    public static UbeController Instance;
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

    public void HeightSevenTeen(Terrazza terrazza)
    {
    }

    public void ResetFrontTypes(Terrazza terrazza, int underSystemIndex)
    {
    }

    public void LowerPositionFrontZeros(int position)
    {
    }

    public void LowerPositionFrontOnes(int position)
    {
    }

    public void ClassicType(object[] message)
    {
    }

    public void ClassicCount(object[] message)
    {
    }

    public void LowerType(object[] message)
    {
    }

    public void WSevenTeenCount(object[] message)
    {
    }

    public void UseStulp(object[] message)
    {
    }

    public void WFiftyCount(object[] message)
    {
    }

    public void FrontType(object[] message)
    {
    }

    public void WFiftyElementType(object[] message)
    {
    }

    public void WFiftyElementAutoWidth(object[] message)
    {
    }

    public void WFiftyElementWidth(object[] message)
    {
    }

    public void WFiftyElementHeight(object[] message)
    {
    }
}
