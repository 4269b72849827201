/*
 * Turns a short mouse click into a "Switch" message on the collider hit. A press records the
 * pointer position, and a release away from UI that moved little raycasts from Eye against the
 * current layer mask, which Set and SetDefault change.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickObject : MonoBehaviour
{
    public Camera Eye;
    public LayerMask[] LayerMasks;
    public LayerMask DefaultMask;

    private Vector2 startTouchPos;
    private Vector3 startMousePos;
    private readonly float screenScaler = 0.01f;
    private LayerMask layerMask;

    private void Start()
    {
        layerMask = DefaultMask;
    }

    private void OnEnable()
    {
        startTouchPos = Vector2.zero;
        startMousePos = Vector3.zero;
    }

    public void Set(int type)
    {
        layerMask = LayerMasks[type];
    }

    public void SetDefault()
    {
        layerMask = DefaultMask;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            startMousePos = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (!EventSystem.current.IsPointerOverGameObject())
            {
                Vector3 moveDist = Input.mousePosition - startMousePos;
                // The squared drag must stay below 1% of the screen width: 1920 wide allows 19.2,
                // which is under about 4.4 pixels.
                if (moveDist.sqrMagnitude < Screen.width * screenScaler)
                {
                    // Only colliders within 99 units on the current mask count.
                    if (Physics.Raycast(Eye.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 99, layerMask))
                    {
                        Click(hit);
                    }
                }
            }

            startMousePos = Vector3.zero;
        }
    }

    private void Click(RaycastHit hit)
    {        
        hit.collider.SendMessage("Switch");
    }
}
