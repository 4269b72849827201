/*
 * Runs a row of tab buttons, each showing one InspectorSwitcher from SwitchObjects and hiding the
 * rest, with the choice marked either by Checkmarks or by tinting button images with OnColor and
 * OffColor. Awake turns all menus on and wires each button to Me with its own index. OnEnable then
 * shows or hides the menus from the inspector flags, and it may open one tab by invoking that
 * tab's button. Set fills slot 0 of SwitchObjects according to isTerrazza. Buttons, ButtonImages,
 * Checkmarks and SwitchObjects are matched by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSwitcher : MonoBehaviour
{
    public GameObject[] AllMenus;
    public GameObject[] DefaultItems;
    public GameObject[] SpecialItemsItems;
    public InspectorSwitcher[] SwitchObjects;
    public GameObject[] Checkmarks;
    public Button[] Buttons;
    public Color OnColor;
    public Color OffColor;

    public bool activeOnEnable;
    public bool specialsActiveOnEnable;
    public int indexActiveOnEnable = -1;

    public InspectorSwitcher AwningSwitcher;
    public InspectorSwitcher TerrazzaSwitcher;

    Image[] ButtonImages;

    void Awake()
    {
        ActivateMenus(true, true, -1);
        ButtonImages = new Image[Buttons.Length];

        for (int i = 0; i < Buttons.Length; i++)
        {
            ButtonImages[i] = Buttons[i].GetComponent<Image>();
            // The copy gives each listener its own value; capturing i itself would leave every
            // button calling Me with Buttons.Length, because the loop variable is shared across
            // iterations.
            int index = i;
            Buttons[i].onClick.AddListener(() => Me(index));
        }
    }

    private void OnEnable()
    {
        if (activeOnEnable)
        {
            ActivateMenus(true, specialsActiveOnEnable, indexActiveOnEnable);
        }
        else
        {
            // Menus and default items go off while the special items stay on.
            ActivateMenus(false, true);
        }
    }

    public void Set()
    {
        if (ProjectController.Instance.isTerrazza)
        {
            SwitchObjects[0] = TerrazzaSwitcher;
            AwningSwitcher.gameObject.SetActive(false);
        }
        else
        {
            SwitchObjects[0] = AwningSwitcher;
            TerrazzaSwitcher.gameObject.SetActive(false);
        }
    }

    public void ActivateMenus(bool active, bool specials, int index = -1)
    {
        for (int i = 0; i < AllMenus.Length; i++)
        {
            AllMenus[i].SetActive(active);
        }
        for (int j = 0; j < DefaultItems.Length; j++)
        {
            DefaultItems[j].SetActive(active);
        }
        for (int k = 0; k < SpecialItemsItems.Length; k++)
        {
            SpecialItemsItems[k].SetActive(specials);
        }

        if (specials && ProjectController.Instance != null && ProjectController.Instance.actualProject.terrazza != null)
        {
            // For this one category and index pair, the first special item is turned off again
            // after the loop above has shown it.
            if (ProjectController.Instance.actualProject.terrazza.cat == 3 && ProjectController.Instance.actualProject.terrazza.index == 0)
                SpecialItemsItems[0].SetActive(false);
        }

        if (index >= 0)
        {
            // Invoking onClick runs the same Me(index) listener that a user click would.
            Buttons[index].onClick.Invoke();
        }
    }

    public void Me(int index)
    {
        ProjectController.Instance.inspectorIndex = -1;

        // Each branch hides as many SwitchObjects as there are checkmarks or buttons, so
        // SwitchObjects needs at least that many entries, and index must be below that count.
        if (Checkmarks.Length > 0)
        {
            for (int i = 0; i < Checkmarks.Length; i++)
            {
                Checkmarks[i].SetActive(false);
                SwitchObjects[i].gameObject.SetActive(false);
            }

            Checkmarks[index].SetActive(true);
        }
        else
        {
            for (int i = 0; i < ButtonImages.Length; i++)
            {
                ButtonImages[i].color = OffColor;
                SwitchObjects[i].gameObject.SetActive(false);
            }

            ButtonImages[index].color = OnColor;
        }

        SwitchObjects[index].gameObject.SetActive(true);
        SwitchObjects[index].Switch(0);
    }
}
