// Stand-in for Unity's UI package: the EventSystem, which keeps the selected object and tells
// whether the pointer is over a UI graphic.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        private void OnEnable()
        {
            if (current == null)
            {
                current = this;
            }
        }

        private void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        /// <summary>Whether an active graphic that catches the pointer lies under the mouse.</summary>
        public bool IsPointerOverGameObject()
        {
            foreach (Graphic graphic in FindObjectsOfType<Graphic>())
            {
                if (graphic.raycastTarget && graphic.rectTransform != null && graphic.rectTransform.Contains(Input.mousePosition))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
