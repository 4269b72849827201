/*
 * Fills one entry of a project list. Set gives every icon image the same sprite and keeps the part
 * of project.date before the first '_'. It writes the name and the formatted date into every Names
 * text, and wires the button to ProjectController.SelectProject with the entry's index. Select
 * shows or hides the Selected marker. FitToRect trims a text with an ellipsis until it fits its
 * rect width.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProject : MonoBehaviour{
    public Image[] Icons;
    public Text[] Names;
    public Button SelectButton;
    public GameObject Selected;
    string enDate;

    public void Set(Project project, int index, Sprite icon)
    {
        int i;

        for (i = 0; i < Icons.Length; i++)
        {
            Icons[i].sprite = icon;
        }

        // A date "a_b" keeps "a". A date with no '_' is kept whole.
        enDate = project.date.Split('_')[0];

        for (i = 0; i < Names.Length; i++)
        {
            // The date is formatted for the language active when Set runs. The texts are not
            // reformatted here if the language changes later.
            Names[i].text = project.name + "\n" + FormatDate(LanguageController.Instance.actualLng);
        }

        SelectButton.onClick.AddListener(delegate { ProjectController.Instance.SelectProject(index); });
    }

    /// <summary>
    /// Returns an empty string when no date was stored. Language 0 gets the stored string
    /// unchanged. Every other language gets its '-' separated parts in reverse order joined by
    /// dots.
    /// </summary>
    public string FormatDate(int lng)
    {
        string result = "";

        if (!string.IsNullOrEmpty(enDate))
        {
            if (lng == 0)
            {
                result = enDate;
            }
            else
            {
                string[] stringSeparators = new string[] { "-" };
                string[] split = enDate.Split(stringSeparators, System.StringSplitOptions.None);
                // This needs at least three parts: "x-y-z" becomes "z.y.x".
                result = split[2] + "." + split[1] + "." + split[0];
            }
        }

        return result;
    }

    public void Select(bool selected)
    {
        Selected.SetActive(selected);
    }

    /// <summary>
    /// Removes one character at a time while the text's preferred width exceeds the rect's
    /// sizeDelta width. It then drops three more characters and appends "...".
    /// </summary>
    string FitToRect(Text textToFit)
    {
        string result = textToFit.text;
        float maxWidth = textToFit.rectTransform.sizeDelta.x;

        Debug.Log(textToFit.preferredWidth.ToString() + "  " + maxWidth.ToString());

        if (textToFit.preferredWidth> maxWidth)
        {
            while (textToFit.preferredWidth > maxWidth)
            {
                textToFit.text = textToFit.text.Substring(0, textToFit.text.Length - 1);
            }

            // The trimmed text, without the dots, is written back into textToFit; only the
            // returned string carries the "...".
            result = textToFit.text = textToFit.text.Substring(0, textToFit.text.Length - 3);

            result += "...";
        }

        return result;
    }
}
