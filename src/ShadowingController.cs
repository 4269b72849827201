using UnityEngine;

/// <summary>
/// Handles the shading: verticals, subs, tops and roofs, their heights and extensions.
/// </summary>
public class ShadowingController : MonoBehaviour
{
    public int verticalSliderOffset;
    public Sprite[] PlazaVivaCombis;
    public string[] combiKeys;
    public GameObject CombiUI;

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

    /// <summary>
    /// Brings every vertical's height back within its slider's range after a change of size: a
    /// vertical drops at most from the front height (Artares: the height) to the wall below it.
    /// </summary>
    public void ResetVerticals()
    {
        Terrazza terrazza = ProjectController.Instance.actualProject.terrazza;
        Vertical[] verticals = terrazza.shadowing.verticals;
        if (verticals == null)
        {
            return;
        }
        for (int i = 0; i < verticals.Length; i++)
        {
            verticals[i].inOut = Mathf.Clamp(verticals[i].inOut, 0, Mathf.Max(0, MaxInOut(terrazza, i)));
        }
    }

    /// <summary>The range of vertical i's slider in the shading inspector: left, right, front, second front, or an Artares side.</summary>
    private int MaxInOut(Terrazza terrazza, int vertical)
    {
        if (terrazza.cat == (int)Category.Blade)
        {
            return terrazza.height.vector.z - terrazza.walls[vertical].vector.z - verticalSliderOffset;
        }
        int[] wallBelow = { 0, 2, 1, 1 };
        return terrazza.heightFront.vector.z - terrazza.walls[wallBelow[vertical]].vector.z - verticalSliderOffset;
    }

    /// <summary>Opens the menu of PlazaViva's vertical combinations.</summary>
    public void ShowCombiMenu()
    {
        CombiUI.SetActive(true);
    }

    /// <summary>{vertical, height as float}</summary>
    public void VerticalsInOut(object[] message)
    {
        Change(() => Shadowing().verticals[(int)message[0]].inOut = (int)(float)message[1]);
    }

    /// <summary>{sub, height as float}</summary>
    public void SubsInOut(object[] message)
    {
        Change(() => Shadowing().subs[(int)message[0]].inOut.vector.z = (int)(float)message[1]);
    }

    /// <summary>{top, extension as float}</summary>
    public void TopsInOut(object[] message)
    {
        Change(() => Shadowing().tops[(int)message[0]].inOut.vector.z = (int)(float)message[1]);
    }

    /// <summary>{roof, extension as float}</summary>
    public void RoofsInOut(object[] message)
    {
        Change(() => Shadowing().roof.inOuts[(int)message[0]].vector.z = (int)(float)message[1]);
    }

    /// <summary>{index, angle as float}: the blades' angle in degrees.</summary>
    public void BladeAngle(object[] message)
    {
        Change(() => Shadowing().roof.angle[(int)message[0]].vector.z = (int)(float)message[1]);
    }

    /// <summary>{sub, isOn}</summary>
    public void SelectSubber(object[] message)
    {
        Change(() => Shadowing().subs[(int)message[0]].selected = (bool)message[1]);
    }

    /// <summary>{sub, isOn}: the sub's LED.</summary>
    public void SelectLed(object[] message)
    {
        Change(() => Shadowing().subs[(int)message[0]].led.selected = (bool)message[1]);
    }

    /// <summary>{sub, isOn}: the sub's LED switched on.</summary>
    public void SwitchLed(object[] message)
    {
        Change(() => Shadowing().subs[(int)message[0]].led.isOn = (bool)message[1]);
    }

    /// <summary>{top, isOn}</summary>
    public void SelectTopper(object[] message)
    {
        Change(() => Shadowing().tops[(int)message[0]].selected = (bool)message[1]);
    }

    /// <summary>{top, text}: clamped into its range, the clamp flagged by the top's index.</summary>
    public void TopsExtend(object[] message)
    {
        int index = (int)message[0];
        string text = (string)message[1];
        if (!string.IsNullOrEmpty(text))
        {
            ConditionsVector extend = Shadowing().tops[index].extend;
            Change(() => extend.vector.z = TerrazzaController.Instance.ProcessAndClampStringValue(extend.vector, text, index, ProjectController.Instance.topExtendClamped));
        }
    }

    private Shadowing Shadowing()
    {
        return ProjectController.Instance.actualProject.terrazza.shadowing;
    }

    /// <summary>Records an undo, writes the model and rebuilds the terrace and its panels.</summary>
    private void Change(System.Action write)
    {
        ProjectController.Instance.AddUndo();
        write();
        ProjectController.Instance.RefreshTerrazza(true);
    }
}
