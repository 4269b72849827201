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

    public void SaveActualValues(Vector3Int pos, Vector3Int rot)
    {
    }
}
