using UnityEngine;

/// <summary>Composes the pictures of a project: camera poses, configuration and share views.</summary>
public class PictureComposer : MonoBehaviour
{
    public static PictureComposer Instance;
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

    /// <summary>The pose of the picture being composed.</summary>
    public PictureComp actualComp = new PictureComp();

    /// <summary>Keeps the camera's pose, in thousandths of a metre and of a degree, in the current picture.</summary>
    public void SaveActualValues(Vector3Int pos, Vector3Int rot)
    {
        actualComp.pos = pos;
        actualComp.rot = rot;
    }
}
