/*
 * Moves keyboard focus between input fields with Tab and Shift+Tab, following each field's
 * explicit navigation links: Tab goes to selectOnDown and Shift+Tab to selectOnUp.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TabInput : MonoBehaviour
{
    public EventSystem eventSystem;

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            // Acts on key release, so holding Tab moves focus only once.
            if (Input.GetKeyUp(KeyCode.Tab))
            {
                JumpTo(false);
            }
        }
        else if (Input.GetKeyUp(KeyCode.Tab))
        {
            JumpTo(true);
        }
    }

    void JumpTo(bool next)
    {
        // Only a selected object with an InputField responds; when nothing is selected, or the
        // selection has no InputField, focus stays where it is.
        if (eventSystem.currentSelectedGameObject != null && eventSystem.currentSelectedGameObject.GetComponent<InputField>() != null)
        {
            Navigation navigation = eventSystem.currentSelectedGameObject.GetComponent<InputField>().navigation;

            if (next)
            {
                if (navigation.selectOnDown != null)
                {
                    navigation.selectOnDown.Select();
                }
            }
            else
            {
                if (navigation.selectOnUp != null)
                {
                    navigation.selectOnUp.Select();
                }
            }
        }
    }
}
