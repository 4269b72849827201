using UnityEngine;
using UnityEngine.UI;

/// <summary>A button of the decoration menu: it shows the decoration's icon and adds one.</summary>
public class AddDecoButton : MonoBehaviour
{
    public RawImage Icon;
    public Button AddButton;

    public void Set(int index)
    {
        name = MyHomeController.Instance.DecoObjects[index].name;
        Icon.texture = MyHomeController.Instance.DecoIcons[index];
        AddButton.onClick.AddListener(() => MyHomeController.Instance.AddDeco(index));
    }
}
