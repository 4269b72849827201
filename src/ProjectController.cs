using UnityEngine;

public class ProjectController : MonoBehaviour
{
    // ***** References ***** \\
    public GameObject Loading;

    private int tasks;

    public static ProjectController Instance;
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
    /// Counts a running task; the loading object stays shown until every task is removed again.
    /// </summary>
    public void AddTask()
    {
        tasks++;
        Loading.SetActive(true);
    }

    public void RemoveTask()
    {
        tasks = Mathf.Max(tasks - 1, 0);

        if (tasks == 0)
        {
            Loading.SetActive(false);
        }
    }
}
