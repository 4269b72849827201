using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using UnityEngine;

public class LanguageController : MonoBehaviour
{
    /// <summary>
    /// 0 English, 1 German, 2 French, 3 Dutch: the row order of every four-row text table.
    /// </summary>
    public int actualLng;

    /// <summary>The partner-search address of each language.</summary>
    public string[] ServiceURLs = new string[4];

    private readonly string[] cultureNames = { "en-GB", "de-DE", "fr-FR", "nl-NL" };
    private readonly List<LanguageEntry> entries = new List<LanguageEntry>();
    private Dictionary<string, string[]> texts;

    public CultureInfo culture
    {
        get { return CultureInfo.GetCultureInfo(cultureNames[actualLng]); }
    }

    public static LanguageController Instance;
    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            texts = JsonConvert.DeserializeObject<Dictionary<string, string[]>>(Resources.Load<TextAsset>("languages").ToString());
        }
    }

    private void OnApplicationQuit()
    {
        Instance = null;
    }

    /// <summary>
    /// The text of a key in the actual language; a key without a translation stands for itself.
    /// </summary>
    public string Translate(string key)
    {
        if (key != null && texts.TryGetValue(key, out string[] translations))
        {
            return translations[actualLng];
        }

        return key;
    }

    public void AddEntry(LanguageEntry entry)
    {
        if (!entries.Contains(entry))
        {
            entries.Add(entry);
        }

        entry.Show();
    }

    public void RemoveEntry(LanguageEntry entry)
    {
        entries.Remove(entry);
    }

    public void Refresh()
    {
        entries.RemoveAll(entry => entry == null);

        foreach (LanguageEntry entry in entries)
        {
            entry.Show();
        }
    }

    public void OpenServiceURL()
    {
        Application.OpenURL(ServiceURLs[actualLng]);
    }
}
