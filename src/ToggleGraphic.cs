/*
 * Swaps the CheckMark image between the Add and Delete sprites according to the flag given to
 * Switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleGraphic : MonoBehaviour
{
    public Image CheckMark;
    public Sprite Add, Delete;

    public void Switch(bool add)
    {
        if (add)
        {
            CheckMark.sprite = Add;
        } else {
            CheckMark.sprite = Delete;
        }
    }
}
