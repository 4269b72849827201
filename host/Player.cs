// The host's player: runs the user's actions on the scene's UI items as the Unity player and its
// EventSystem would, one frame after each, and prints what the user asks to see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each Run call does at most one action, then advances the player loop, so the action's effects
/// appear only after those frames.
/// </summary>
public class Player
{
    /// <summary>
    /// Set on the first Quit call, so PlayerLoop.Quit runs only once however often Quit is called.
    /// </summary>
    private bool quitted;

    /// <summary>Builds the scene, wakes it and runs its first frame.</summary>
    public void Start()
    {
        SceneBuilder.Build();
        PlayerLoop.RunFrame();
    }

    /// <summary>Runs one action and then one frame; false once the user quits.</summary>
    public bool Run(string line)
    {
        // The line is split at most once, so the argument keeps its inner spaces; "type
        // Menus/Search red oak" gives the command "type" and the argument "Menus/Search red oak".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank line does nothing and runs no frame.
            return true;
        }
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // One frame by default. "frames 5" runs five frames; "frames 0" or a negative number runs
        // none.
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "click": Click(Find(argument)); break;
                case "type": Type(argument); break;
                case "toggle": Toggle(argument); break;
                case "choose": Choose(argument); break;
                case "slide": Slide(argument); break;
                case "key": Key(argument); break;
                case "pointer": Pointer(argument); break;
                case "press": Input.PressPointer(); break;
                case "release": Input.ReleasePointer(); break;
                case "active": Active(argument); break;
                // A non-number makes int.Parse throw a FormatException. The general catch logs it,
                // and frames stays 1.
                case "frames": frames = int.Parse(argument, CultureInfo.InvariantCulture); break;
                case "show": Console.Write(Show(Find(argument))); break;
                case "project": Console.WriteLine(JsonConvert.SerializeObject(ProjectController.Instance.actualProject, Formatting.Indented)); break;
                // Returning here skips the frame loop, so nothing more runs after quit.
                case "quit": return false;
                default: throw new HostException("unknown command '" + words[0] + "'");
            }
        }
        catch (HostException e)
        {
            Console.WriteLine("Error: " + e.Message);
        }
        catch (Exception e)
        {
            // Errors other than HostException are logged as exceptions and do not stop the frames
            // that follow.
            Debug.LogException(e);
        }
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.RunFrame();
        }
        return true;
    }

    /// <summary>Ends the program as the player does: OnApplicationQuit to every behaviour.</summary>
    public void Quit()
    {
        if (!quitted)
        {
            quitted = true;
            PlayerLoop.Quit();
        }
    }

    /// <summary>
    /// The object at a path of names joined by '/', starting from a root object; "Name#n" is the
    /// n-th object of that name among its siblings, counted from 1; "\/" is a '/' in a name.
    /// </summary>
    public static GameObject Find(string path)
    {
        Transform current = null;
        // "\/" is swapped for a newline before splitting and restored afterwards. For example,
        // "A/B\/C#2" gives the steps "A" and "B/C#2", that is the second sibling named "B/C".
        foreach (string step in path.Replace("\\/", "\n").Split('/').Select(s => s.Replace('\n', '/')))
        {
            // The first step searches every root object, including inactive ones, because
            // FindObjectsOfTypeAll returns objects whatever their active state. Later steps search
            // only the current object's children.
            IEnumerable<Transform> candidates = current == null
                ? Resources.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(go => go.transform.parent == null).Select(go => go.transform)
                : Enumerable.Range(0, current.childCount).Select(current.GetChild);
            string name = step;
            int number = 1;
            int hash = step.LastIndexOf('#');
            // hash > 0 keeps a name that starts with '#' literal, and a suffix that is not a
            // number stays part of the name.
            if (hash > 0 && int.TryParse(step.Substring(hash + 1), out int n))
            {
                name = step.Substring(0, hash);
                number = n;
            }
            // A number of 0 or less skips nothing and gives the first match.
            current = candidates.Where(t => t.name == name).Skip(number - 1).FirstOrDefault();
            if (current == null)
            {
                throw new HostException("no object '" + path + "'");
            }
        }
        return current.gameObject;
    }

    private static string[] Split(string argument, int count)
    {
        // The last part keeps any spaces left in the argument; fewer than count parts is a
        // HostException.
        string[] parts = argument.Split(' ', count, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < count)
        {
            throw new HostException("missing value");
        }
        return parts;
    }

    /// <summary>
    /// The checks run in order: the component must exist, then be active and enabled, then be
    /// interactable. Only then is it selected, as a user's click would select it, and Show reports
    /// it as "selected".
    /// </summary>
    private static T Widget<T>(GameObject go) where T : Selectable
    {
        T widget = go.GetComponent<T>();
        if (widget == null)
        {
            throw new HostException("'" + go.name + "' has no " + typeof(T).Name);
        }
        if (!go.activeInHierarchy || !widget.enabled)
        {
            throw new HostException("'" + go.name + "' is not active");
        }
        if (!widget.interactable)
        {
            throw new HostException("'" + go.name + "' is locked");
        }
        widget.Select();
        return widget;
    }

    private static void Click(GameObject go)
    {
        // A toggle is flipped directly rather than through a button, and it still passes the same
        // Widget checks.
        if (go.GetComponent<Toggle>() != null)
        {
            Toggle toggle = Widget<Toggle>(go);
            toggle.isOn = !toggle.isOn;
            return;
        }
        Widget<Button>(go).onClick.Invoke();
    }

    private static void Type(string argument)
    {
        // Without RemoveEmptyEntries, "type Path" alone sets the text to empty; the end-edit event
        // then gets the new text as if the user had left the field.
        string[] parts = argument.Split(' ', 2);
        InputField field = Widget<InputField>(Find(parts[0]));
        field.text = parts.Length > 1 ? parts[1] : "";
        field.onEndEdit.Invoke(field.text);
    }

    private static void Toggle(string argument)
    {
        string[] parts = Split(argument, 2);
        // Any word other than "on" turns the toggle off.
        Widget<Toggle>(Find(parts[0])).isOn = parts[1] == "on";
    }

    private static void Choose(string argument)
    {
        string[] parts = Split(argument, 2);
        // The number is the option index, not the option's text.
        Widget<Dropdown>(Find(parts[0])).value = int.Parse(parts[1], CultureInfo.InvariantCulture);
    }

    private static void Slide(string argument)
    {
        string[] parts = Split(argument, 2);
        Widget<Slider>(Find(parts[0])).value = float.Parse(parts[1], CultureInfo.InvariantCulture);
    }

    /// <summary>Presses and releases keys; "LeftShift+Tab" holds Shift while Tab goes down and up.</summary>
    private static void Key(string argument)
    {
        // All names are parsed before any key goes down, so an unknown key presses nothing. Keys
        // are pressed in the given order and then released in the same order.
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string name in argument.Split('+'))
        {
            if (!Enum.TryParse(name, out KeyCode key))
            {
                throw new HostException("unknown key '" + name + "'");
            }
            keys.Add(key);
        }
        foreach (KeyCode key in keys)
        {
            Input.PressKey(key);
        }
        foreach (KeyCode key in keys)
        {
            Input.ReleaseKey(key);
        }
    }

    private static void Pointer(string argument)
    {
        string[] parts = Split(argument, 2);
        // The pointer moves in screen coordinates x and y, with z fixed at 0.
        Input.MovePointer(new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), 0));
    }

    private static void Active(string argument)
    {
        string[] parts = Split(argument, 2);
        // Unlike the widget commands, this works on any found object, including inactive ones, and
        // ignores interactable.
        Find(parts[0]).SetActive(parts[1] == "on");
    }

    /// <summary>The subtree of an object: one line each, with what its components show.</summary>
    public static string Show(GameObject go)
    {
        StringBuilder text = new StringBuilder();
        Show(go, 0, text);
        return text.ToString();
    }

    private static void Show(GameObject go, int depth, StringBuilder text)
    {
        Transform t = go.transform;
        // Each line is indented two spaces per level and reports activeSelf, not
        // activeInHierarchy, followed by the local position, rotation and scale.
        text.Append(new string(' ', depth * 2)).Append(go.name).Append(go.activeSelf ? " on" : " off")
            .Append(" pos").Append(t.localPosition).Append(" rot").Append(t.localEulerAngles).Append(" scale").Append(t.localScale);
        if (t is RectTransform rect)
        {
            text.Append(" size").Append(rect.sizeDelta);
        }
        if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject == go)
        {
            text.Append(" selected");
        }
        // Components are shown in their order on the object; those that Detail does not know are
        // left out.
        foreach (Component c in go.GetComponents<Component>())
        {
            string detail = Detail(c);
            if (detail != null)
            {
                text.Append(" | ").Append(detail);
            }
        }
        text.Append('\n');
        // What is below an inactive object is not shown either.
        for (int i = 0; i < t.childCount && go.activeSelf; i++)
        {
            Show(t.GetChild(i).gameObject, depth + 1, text);
        }
    }

    private static string Name(UnityEngine.Object o)
    {
        // A missing sprite, texture or material name shows as "none".
        return o == null ? "none" : o.name;
    }

    private static string Number(float value)
    {
        // At most three decimals with an invariant point: 0.5 → "0.5", 1.23456 → "1.235", 2 → "2".
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    private static string Detail(Component c)
    {
        // The first matching case wins, and any other component type returns null so Show skips
        // it. An image shows its fill only below 1 and its colour only when it is not white.
        switch (c)
        {
            case Text label: return "text \"" + label.text + "\"";
            case InputField field: return "input \"" + field.text + "\"" + (field.interactable ? "" : " locked");
            case Toggle toggle: return "toggle " + (toggle.isOn ? "on" : "off");
            case Dropdown dropdown: return "dropdown " + dropdown.value + " of [" + string.Join(", ", dropdown.options.Select(o => o.text)) + "]";
            case Slider slider: return "slider " + Number(slider.value) + " in " + Number(slider.minValue) + ".." + Number(slider.maxValue);
            case Button button: return "button" + (button.interactable ? "" : " locked");
            case Image image: return "image " + Name(image.sprite) + (image.fillAmount < 1 ? " fill " + Number(image.fillAmount) : "") + (image.color != Color.white ? " " + image.color : "");
            case RawImage raw: return "raw " + Name(raw.texture) + (raw.color != Color.white ? " " + raw.color : "");
            case Renderer renderer: return "renderer " + string.Join(", ", renderer.sharedMaterials.Select(m => m == null ? "none" : m.name + " " + m.color + " " + Name(m.mainTexture))) + (renderer.enabled ? "" : " hidden");
            case Light light: return "light " + Number(light.intensity) + (light.enabled ? "" : " off");
            case Camera camera: return "camera " + camera.backgroundColor;
            default: return null;
        }
    }
}

/// <summary>A user action that cannot be done: printed as one error line.</summary>
public class HostException : Exception
{
    /// <summary>
    /// Run catches this type alone to print one "Error:" line instead of logging a full exception.
    /// </summary>
    public HostException(string message) : base(message)
    {
    }
}
