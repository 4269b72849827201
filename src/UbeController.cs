using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the under-glazing (UBE): classic, lower and front systems, W17 and W50 glazings.
/// The text tables are indexed [language][type].
/// </summary>
public class UbeController : MonoBehaviour
{
    public readonly string[][] classicTypes = new string[][] { new string[] { "None", "Classic", "Classic with lower glazing", "Classic with lower glazing, high" },
                                                               new string[] { "Keine", "Classic", "Classic mit Unterverglasung", "Classic mit Unterverglasung, hoch" },
                                                               new string[] { "Aucun", "Classic", "Classic avec vitrage bas", "Classic avec vitrage bas, haut" },
                                                               new string[] { "Geen", "Classic", "Classic met onderbeglazing", "Classic met onderbeglazing, hoog" } };

    public readonly string[][] lowerTypes = new string[][] { new string[] { "None", "W17", "W50" },
                                                             new string[] { "Keine", "W17", "W50" },
                                                             new string[] { "Aucun", "W17", "W50" },
                                                             new string[] { "Geen", "W17", "W50" } };

    public readonly string[][] frontTypes = new string[][] { new string[] { "Half", "W17", "W50", "Classic" },
                                                             new string[] { "Halb", "W17", "W50", "Classic" },
                                                             new string[] { "Demi", "W17", "W50", "Classic" },
                                                             new string[] { "Half", "W17", "W50", "Classic" } };

    public readonly string[][] lowerPositions = new string[][] { new string[] { "Behind the pillars", "Between the pillars" },
                                                                 new string[] { "Hinter den Pfosten", "Zwischen den Pfosten" },
                                                                 new string[] { "Derrière les montants", "Entre les montants" },
                                                                 new string[] { "Achter de staanders", "Tussen de staanders" } };

    public readonly string[][] fiftyTypes = new string[][] { new string[] { "Empty", "Tilt and turn", "Fixed", "Door" },
                                                             new string[] { "Leer", "Dreh-Kipp", "Fest", "Tür" },
                                                             new string[] { "Vide", "Oscillo-battant", "Fixe", "Porte" },
                                                             new string[] { "Leeg", "Draaikiep", "Vast", "Deur" } };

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

    /// <summary>
    /// Fits the under-glazing to a new height: the height of every W50 element may reach the
    /// clear height under the front, and no more.
    /// </summary>
    public void HeightSevenTeen(Terrazza terrazza)
    {
        int clearHeight = terrazza.heightFront.vector.z - terrazza.walls[1].vector.z;
        foreach (UnderSystem system in terrazza.ube.underSystems)
        {
            if (system.fiftys == null)
            {
                continue;
            }
            foreach (WFifty fifty in system.fiftys)
            {
                foreach (WFiftyElement element in fifty.elements)
                {
                    element.height.vector.y = clearHeight;
                    element.height.vector.z = Mathf.Min(element.height.vector.z, clearHeight);
                }
            }
        }
    }

    /// <summary>Every field of a front system goes back to the first front type.</summary>
    public void ResetFrontTypes(Terrazza terrazza, int underSystemIndex)
    {
        int[] types = terrazza.ube.underSystems[underSystemIndex].frontTypes;
        for (int i = 0; i < types.Length; i++)
        {
            types[i] = 0;
        }
    }

    /// <summary>Front zero behind (0) or between (1) the pillars; its fields start over.</summary>
    public void LowerPositionFrontZeros(int position)
    {
        LowerPosition(0, 2, position);
    }

    /// <summary>Front one behind (0) or between (1) the pillars; its fields start over.</summary>
    public void LowerPositionFrontOnes(int position)
    {
        LowerPosition(1, 4, position);
    }

    private void LowerPosition(int front, int underSystem, int position)
    {
        Change(terrazza =>
        {
            terrazza.ube.frontPos[front] = position;
            ResetFrontTypes(terrazza, underSystem);
        });
    }

    /// <summary>{system, 0, option}: the option's position among the system's possible classics.</summary>
    public void ClassicType(object[] message)
    {
        Change(terrazza =>
        {
            UnderSystem system = terrazza.ube.underSystems[(int)message[0]];
            system.classicType = system.possibleClassics[(int)message[2]];
        });
    }

    /// <summary>{system, 0, text}: the clamped mark is recorded by system, each side having one count.</summary>
    public void ClassicCount(object[] message)
    {
        Count(message, (int)message[0], system => system.classics[0].count, ProjectController.Instance.ubeClassicCountClamped);
    }

    /// <summary>{system, 0, option}: the option's position among the system's possible lower types.</summary>
    public void LowerType(object[] message)
    {
        Change(terrazza =>
        {
            UnderSystem system = terrazza.ube.underSystems[(int)message[0]];
            system.lowerType = system.possibleLowers[(int)message[2]];
        });
    }

    /// <summary>{system, field, text}</summary>
    public void WSevenTeenCount(object[] message)
    {
        Count(message, (int)message[1], system => system.sevenTeens[(int)message[1]].count, ProjectController.Instance.ubeCountClamped[(int)message[0]]);
    }

    /// <summary>{system, field, isOn}</summary>
    public void UseStulp(object[] message)
    {
        Change(terrazza => terrazza.ube.underSystems[(int)message[0]].sevenTeens[(int)message[1]].useStulp.selected = (bool)message[2]);
    }

    /// <summary>{system, field, text}</summary>
    public void WFiftyCount(object[] message)
    {
        Count(message, (int)message[1], system => system.fiftys[(int)message[1]].count, ProjectController.Instance.ubeCountClamped[(int)message[0]]);
    }

    /// <summary>
    /// {system, field, option}: the option's position among the front types a field may have where
    /// the front stands, behind or between the pillars; the front's under system is 2 or 4, an
    /// Artares side's is its side.
    /// </summary>
    public void FrontType(object[] message)
    {
        Change(terrazza =>
        {
            int index = (int)message[0];
            UnderSystem system = terrazza.ube.underSystems[index];
            bool behind = terrazza.cat != (int)Category.Blade && terrazza.ube.frontPos[index == 4 ? 1 : 0] == 0;
            system.frontTypes[(int)message[1]] = (behind ? system.possibleBehinds : system.possibleBetweens)[(int)message[2]];
        });
    }

    /// <summary>{system, field, element, type}</summary>
    public void WFiftyElementType(object[] message)
    {
        Change(terrazza => Element(terrazza, message).type = (int)message[3]);
    }

    /// <summary>{system, field, element, isOn}</summary>
    public void WFiftyElementAutoWidth(object[] message)
    {
        Change(terrazza => Element(terrazza, message).autoWidth = (bool)message[3]);
    }

    /// <summary>{system, field, element, text}: up to the field's width.</summary>
    public void WFiftyElementWidth(object[] message)
    {
        Size(message, element => element.width, ProjectController.Instance.ubeElementWidthClamped);
    }

    /// <summary>{system, field, element, text}: up to the clear height.</summary>
    public void WFiftyElementHeight(object[] message)
    {
        Size(message, element => element.height, ProjectController.Instance.ubeElementHeightClamped);
    }

    private WFiftyElement Element(Terrazza terrazza, object[] message)
    {
        return terrazza.ube.underSystems[(int)message[0]].fiftys[(int)message[1]].elements[(int)message[2]];
    }

    /// <summary>A count clamped into its range; the clamp is flagged under clampedIndex.</summary>
    private void Count(object[] message, int clampedIndex, System.Func<UnderSystem, ConditionsVector> count, List<int> clamped)
    {
        string text = (string)message[2];
        if (!string.IsNullOrEmpty(text))
        {
            Change(terrazza =>
            {
                ConditionsVector vector = count(terrazza.ube.underSystems[(int)message[0]]);
                vector.vector.z = TerrazzaController.Instance.ProcessAndClampStringValue(vector.vector, text, clampedIndex, clamped);
            });
        }
    }

    /// <summary>An element's width or height clamped into its range; the clamp is flagged by the element.</summary>
    private void Size(object[] message, System.Func<WFiftyElement, ConditionsVector> size, List<int> clamped)
    {
        string text = (string)message[3];
        if (!string.IsNullOrEmpty(text))
        {
            Change(terrazza =>
            {
                ConditionsVector vector = size(Element(terrazza, message));
                vector.vector.z = TerrazzaController.Instance.ProcessAndClampStringValue(vector.vector, text, (int)message[2], clamped);
            });
        }
    }

    /// <summary>Records an undo, writes the model and rebuilds the terrace and its panels.</summary>
    private void Change(System.Action<Terrazza> write)
    {
        ProjectController.Instance.AddUndo();
        write(ProjectController.Instance.actualProject.terrazza);
        ProjectController.Instance.RefreshTerrazza(true);
    }
}
