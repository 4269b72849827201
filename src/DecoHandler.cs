using UnityEngine;

/// <summary>
/// A decoration placed in My Home, with the handles that move, turn and scale it in steps and
/// delete it; each change is written into its Decoration and saved with the project.
/// </summary>
public class DecoHandler : MonoBehaviour
{
    public GameObject Handles;
    /// <summary>Holds the decoration's object: turned and scaled, where the handler stands.</summary>
    public Transform Holder;

    private Decoration decoration;
    private const int moveStep = 250;
    private const int turnStep = 15;
    private const int scaleStep = 100;

    public void Set(Decoration newDecoration, Transform decoPrefab)
    {
        decoration = newDecoration;
        Transform deco = Instantiate(decoPrefab, Holder);
        deco.localPosition = Vector3.zero;
        Show();
    }

    public void Activate(bool isOn)
    {
        Handles.SetActive(isOn);
    }

    /// <summary>ClickObject sends "Switch" to the clicked decoration: its handles come up, the others' go.</summary>
    public void Switch()
    {
        MyHomeController.Instance.DeactivateHandlers();
        Activate(true);
    }

    /// <summary>One step along x (direction 0 away from the building, 1 towards it) or z (2 right, 3 left).</summary>
    public void Move(int direction)
    {
        int step = direction % 2 == 0 ? moveStep : -moveStep;
        if (direction < 2)
        {
            decoration.pos.x += step;
        }
        else
        {
            decoration.pos.z += step;
        }
        Save();
    }

    /// <summary>One step of turning, +1 or -1.</summary>
    public void Turn(int steps)
    {
        decoration.angle = (decoration.angle + steps * turnStep + 360) % 360;
        Save();
    }

    /// <summary>One step bigger (+1) or smaller (-1), down to the smallest step.</summary>
    public void Scale(int steps)
    {
        decoration.scale = Mathf.Max(scaleStep, decoration.scale + steps * scaleStep);
        Save();
    }

    public void Delete()
    {
        MyHomeController.Instance.Delete(decoration);
    }

    private void Save()
    {
        Show();
        MyHomeController.Instance.SaveDecos();
    }

    private void Show()
    {
        transform.position = (Vector3)decoration.pos * 0.001f;
        Holder.localScale = Vector3.one * decoration.scale * 0.001f;
        Holder.localEulerAngles = Vector3.up * decoration.angle;
    }
}
