using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One row of an inspector panel: a label and one widget that edits one value of the product.
/// A widget bound by method name calls that method with its message and the widget's value
/// appended.
/// </summary>
public class InspectorItem : MonoBehaviour
{
    public void ConfigureInputField(MonoBehaviour target, string method, object[] message, bool flag, bool clamped, string key, string unit = null, string overallText = null)
    {
    }

    public void ConfigureInputField(UnityAction<string> action, bool flag, bool clamped, string key, string unit = null, string overallText = null)
    {
    }

    public void SetDropdown(UnityAction<int> action, string[] options, int value, string key, string extra = null)
    {
    }

    public void SetDropdown(MonoBehaviour target, string method, object[] message, string[] options, int value, string key, string extra = null)
    {
    }

    public void SetToggle(UnityAction<bool> action, bool isOn, string key, string extra = null, bool clamped = false)
    {
    }

    public void SetToggle(MonoBehaviour target, string method, int index, bool isOn, string key, string extra = null, bool clamped = false)
    {
    }

    public void SetToggle(MonoBehaviour target, string method, object[] message, bool isOn, string key, string extra = null, bool clamped = false)
    {
    }

    public void SetVoidButton(UnityAction action, Sprite sprite = null, Texture texture = null, string sideText = null, string overallText = null, string extra = null)
    {
    }

    public void SetColorButton(int menuType, FenveroColor color, string key, string extra = null)
    {
    }

    public void SetFabricButton(int menuType, int index, string fabricName, Texture texture, string key, string extra = null)
    {
    }

    public void SetSlider(UnityAction<float> action, float max, float value, string key)
    {
    }

    public void SetSlider(MonoBehaviour target, string method, float maxValue, float value, int index = 0, string key = null, string extra = null, float minValue = 0)
    {
    }

    public void SetColorSlider(UnityAction<float> action, float value, string key)
    {
    }

    public void SetSystemPartButton(int system, int part, Sprite sprite, string sideText, string overallText, string extra = null)
    {
    }

    public void SelectNext(InspectorItem next, InspectorItem previous)
    {
    }
}
