// The host's scene: what the Unity scene holds, built in code. One root object per controller or
// panel, named after its component; serialized references are set as the scene sets them, then
// the filler gives the rest blank placeholders. Roots are built inactive and woken in order.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class SceneBuilder
{
    private static readonly List<(GameObject root, bool active)> roots = new List<(GameObject, bool)>();

    /// <summary>The partner-search address of each language: in the host, on this machine.</summary>
    private static readonly string[] serviceURLs =
    {
        "http://localhost:8080/partner-search/en",
        "http://localhost:8080/partner-search/de",
        "http://localhost:8080/partner-search/fr",
        "http://localhost:8080/partner-search/nl"
    };

    public static void Build()
    {
        roots.Clear();

        GameObject canvas = Root("Canvas", true);
        RectTransform canvasRect = (RectTransform)canvas.transform;
        canvasRect.localPosition = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);
        canvasRect.sizeDelta = new Vector2(Screen.width, Screen.height);

        ProjectController project = Add<ProjectController>(Root("ProjectController"));
        LanguageController language = Add<LanguageController>(Root("LanguageController"));
        language.ServiceURLs = serviceURLs;
        Add<CoroutineHandler>(Root("CoroutineHandler"));

        GameObject eventSystem = Root("EventSystem");
        Add<EventSystem>(eventSystem);
        Add<PointerManager>(eventSystem);

        GameObject stage = Root("Stage");
        Material ground = new Material(new Shader("Shader/Triplanar/Lightmapping")) { name = "Ground" };
        Add<MeshRenderer>(Child(stage, "Ground")).sharedMaterial = ground;

        GameObject debugTools = Root("DebugTools", false, false);
        Add<ShaderSearch>(debugTools);
        Add<MaterialUsageFinder>(debugTools).targetMaterial = ground;

        GameObject startMenu = Panel(canvas, "StartMenu", Screen.width, Screen.height);
        GameObject partnerSearch = Label(startMenu, "PartnerSearch", "partnerSearch");
        Add<Button>(partnerSearch).onClick.AddPersistentListener(Add<PartnerSearch>(partnerSearch), nameof(PartnerSearch.StartSearch));

        GameObject toggleObject = UI(canvas, "ToggleGraphic");
        toggleObject.transform.localPosition = new Vector3(800, 300, 0);
        Toggle toggle = Add<Toggle>(toggleObject);
        ToggleGraphic toggleGraphic = Add<ToggleGraphic>(toggleObject);
        toggleGraphic.CheckMark = Add<Image>(UI(toggleObject, "CheckMark"));
        toggle.onValueChanged.AddPersistentListener(toggleGraphic, nameof(ToggleGraphic.Switch));

        GameObject loading = Panel(canvas, "Loading", 200, 200);
        loading.SetActive(false);
        Spin spin = Add<Spin>(loading);
        spin.Curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
        spin.Spinner = loading.GetComponent<Image>();
        project.Loading = loading;

        foreach ((GameObject root, bool _) in roots)
        {
            Filler.Fill(root);
        }
        foreach ((GameObject root, bool active) in roots)
        {
            root.SetActive(active);
        }
    }

    private static GameObject Root(string name, bool ui = false, bool active = true)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.SetActive(false);
        roots.Add((go, active));
        return go;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    private static GameObject UI(GameObject parent, string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A UI panel with a background image of the given size, which catches the pointer.</summary>
    private static GameObject Panel(GameObject parent, string name, float width, float height)
    {
        GameObject go = UI(parent, name);
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
        Add<Image>(go);
        return go;
    }

    /// <summary>A UI item with a translated text.</summary>
    private static GameObject Label(GameObject parent, string name, string key)
    {
        GameObject go = UI(parent, name);
        Add<Text>(go);
        Add<LanguageEntry>(go).key = key;
        return go;
    }

    private static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }
}
