using UnityEngine;
using System;
using System.Collections.Generic;

// Key -> text in the current language, from the table Resources/Localization (lines of
// KEY,<language codes>...). Setting a new language sends OnLocalize to every active object. A
// missing key gives the key itself; a missing text or language gives the first language's text.
public static class Localization
{
    static Dictionary<string, string[]> table;
    static int languageIndex = 1;
    static string mLanguage;

    public static string language
    {
        get { return mLanguage; }
        set
        {
            if (mLanguage == value) return;
            mLanguage = value;
            Load();
            languageIndex = Mathf.Max(1, Array.IndexOf(table["KEY"], value));
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            {
                go.SendMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public static string Get(string key)
    {
        Load();
        string[] texts;
        if (key == null || !table.TryGetValue(key, out texts)) return key;
        string text = languageIndex < texts.Length ? texts[languageIndex] : null;
        return string.IsNullOrEmpty(text) ? texts[1] : text;
    }

    static void Load()
    {
        if (table != null) return;
        table = new Dictionary<string, string[]>();
        foreach (string line in Resources.Load<TextAsset>("Localization").text.Replace("\r", string.Empty).Split('\n'))
        {
            string[] cells = line.Split(',');
            if (cells.Length > 1) table[cells[0]] = cells;
        }
    }
}
