using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One row of an inspector panel: a label and one widget that edits one value of the product.
/// A widget bound by method name calls that method with its message and the widget's value
/// appended.
/// </summary>
public class InspectorItem : MonoBehaviour
{
    public LanguageEntry Label;
    public InputField Field;
    public Dropdown Choice;
    public Toggle Check;
    public Slider Slide;
    public Button Press;
    public Image Icon;
    public RawImage Picture;
    /// <summary>The text shown beside a button: a value or a key.</summary>
    public LanguageEntry Value;
    public GameObject ClampedMark;

    /// <summary>An input field whose edited text goes to target's method as the message's last entry.</summary>
    public void ConfigureInputField(MonoBehaviour target, string method, object[] message, bool readOnly, bool clamped, string key, string unit = null, string overallText = null)
    {
        ConfigureInputField(text => Call(target, method, message, text), readOnly, clamped, key, unit, overallText);
    }

    /// <summary>An input field showing overallText; readOnly makes it read-only, clamped shows the clamp mark.</summary>
    public void ConfigureInputField(UnityAction<string> action, bool readOnly, bool clamped, string key, string unit = null, string overallText = null)
    {
        Begin(Field.gameObject, key, unit, clamped);
        Field.text = overallText;
        Field.interactable = !readOnly;
        if (action != null)
        {
            Field.onEndEdit.AddListener(action);
        }
    }

    public void SetDropdown(UnityAction<int> action, string[] options, int value, string key, string extra = null)
    {
        Begin(Choice.gameObject, key, extra, false);
        Choice.options = options.Select(o => new Dropdown.OptionData(o)).ToList();
        Choice.value = value;
        Choice.onValueChanged.AddListener(action);
    }

    public void SetDropdown(MonoBehaviour target, string method, object[] message, string[] options, int value, string key, string extra = null)
    {
        SetDropdown(index => Call(target, method, message, index), options, value, key, extra);
    }

    public void SetToggle(UnityAction<bool> action, bool isOn, string key, string extra = null, bool clamped = false)
    {
        Begin(Check.gameObject, key, extra, clamped);
        Check.isOn = isOn;
        if (action != null)
        {
            Check.onValueChanged.AddListener(action);
        }
    }

    /// <summary>A toggle that sends {index, isOn}.</summary>
    public void SetToggle(MonoBehaviour target, string method, int index, bool isOn, string key, string extra = null, bool clamped = false)
    {
        SetToggle(target, method, new object[] { index }, isOn, key, extra, clamped);
    }

    public void SetToggle(MonoBehaviour target, string method, object[] message, bool isOn, string key, string extra = null, bool clamped = false)
    {
        SetToggle(on => Call(target, method, message, on), isOn, key, extra, clamped);
    }

    /// <summary>A button with an icon (sprite or texture), its label and the text beside it.</summary>
    public void SetVoidButton(UnityAction action, Sprite sprite = null, Texture texture = null, string sideText = null, string overallText = null, string extra = null)
    {
        Begin(Press.gameObject, sideText, extra, false);
        Icon.gameObject.SetActive(sprite != null);
        Icon.sprite = sprite;
        Picture.gameObject.SetActive(texture != null);
        Picture.texture = texture;
        ShowValue(overallText);
        Press.onClick.AddListener(action);
    }

    /// <summary>A button showing a colour and its name; a click opens the colour menu of that type.</summary>
    public void SetColorButton(int menuType, FenveroColor color, string key, string extra = null)
    {
        SetVoidButton(() =>
        {
            ProjectController.Instance.AddTask();
            ColorFabricController.Instance.CreateColorMenu(menuType);
        }, null, null, key, color.name, extra);
        Icon.gameObject.SetActive(true);
        Icon.color = ColorFabricController.Instance.GetColor(color);
    }

    /// <summary>A button showing a fabric and its texture; a click opens the fabric menu of that type.</summary>
    public void SetFabricButton(int menuType, int index, string fabricName, Texture texture, string key, string extra = null)
    {
        SetVoidButton(() => ColorFabricController.Instance.CreateFabricsMenu(menuType, index), null, texture, key, fabricName, extra);
    }

    /// <summary>A slider from 0 to 1 over value / max; it sends the position times max.</summary>
    public void SetSlider(UnityAction<float> action, float max, float value, string key)
    {
        Begin(Slide.gameObject, key, null, false);
        Slide.minValue = 0;
        Slide.maxValue = 1;
        Slide.value = value;
        Slide.onValueChanged.AddListener(position => action(position * max));
    }

    /// <summary>A slider over the raw range that sends {index, value as float}.</summary>
    public void SetSlider(MonoBehaviour target, string method, float maxValue, float value, int index = 0, string key = null, string extra = null, float minValue = 0)
    {
        Begin(Slide.gameObject, key, extra, false);
        Slide.minValue = minValue;
        Slide.maxValue = maxValue;
        Slide.value = value;
        Slide.onValueChanged.AddListener(position => Call(target, method, new object[] { index }, position));
    }

    /// <summary>A slider over the hues, showing the chosen colour.</summary>
    public void SetColorSlider(UnityAction<float> action, float value, string key)
    {
        Begin(Slide.gameObject, key, null, false);
        Slide.minValue = 0;
        Slide.maxValue = 1;
        Slide.value = value;
        Icon.gameObject.SetActive(true);
        Icon.color = Color.HSVToRGB(value, 1, 1);
        Slide.onValueChanged.AddListener(hue => Icon.color = Color.HSVToRGB(hue, 1, 1));
        Slide.onValueChanged.AddListener(action);
    }

    /// <summary>A button that opens the element panel of an under-glazing system's part.</summary>
    public void SetSystemPartButton(int system, int part, Sprite sprite, string sideText, string overallText, string extra = null)
    {
        SetVoidButton(() => PillarInspector.Instance.Set(1, system, part), sprite, null, sideText, overallText, extra);
    }

    /// <summary>Links the input field to the next and previous items' fields, which Tab follows.</summary>
    public void SelectNext(InspectorItem next, InspectorItem previous)
    {
        Navigation navigation = Field.navigation;
        navigation.selectOnDown = next.Field;
        navigation.selectOnUp = previous.Field;
        Field.navigation = navigation;
    }

    /// <summary>Shows the label and only the given widget, with no listener left from an earlier use.</summary>
    private void Begin(GameObject widget, string key, string format, bool clamped)
    {
        Field.onEndEdit.RemoveAllListeners();
        Choice.onValueChanged.RemoveAllListeners();
        Check.onValueChanged.RemoveAllListeners();
        Slide.onValueChanged.RemoveAllListeners();
        Press.onClick.RemoveAllListeners();
        foreach (GameObject w in new[] { Field.gameObject, Choice.gameObject, Check.gameObject, Slide.gameObject, Press.gameObject, Icon.gameObject, Picture.gameObject, Value.gameObject })
        {
            w.SetActive(w == widget);
        }
        Label.key = key;
        Label.format = format;
        LanguageController.Instance.AddEntry(Label);
        ClampedMark.SetActive(clamped);
    }

    private void ShowValue(string text)
    {
        Value.gameObject.SetActive(text != null);
        Value.key = text;
        LanguageController.Instance.AddEntry(Value);
    }

    /// <summary>Calls target's method by name with the message and the widget's value appended.</summary>
    private static void Call(MonoBehaviour target, string method, object[] message, object value)
    {
        target.SendMessage(method, message.Append(value).ToArray());
    }
}
