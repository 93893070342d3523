using UnityEngine;
using System.Collections.Generic;
using System.Text;

// Key -> text in the current language, from the table Resources/Localization (CSV: KEY,<language
// codes>...). Setting a new language sends OnLocalize to every active object. A missing key gives
// the key itself; a missing text or language gives the first language's text.
public static class Localization
{
    static Dictionary<string, string[]> table;
    static List<string> languages;
    static int languageIndex;
    static string mLanguage;

    public static string language
    {
        get { return mLanguage; }
        set
        {
            if (mLanguage == value) return;
            mLanguage = value;
            Load();
            languageIndex = Mathf.Max(0, languages.IndexOf(value));
            foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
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
        return string.IsNullOrEmpty(text) ? texts[0] : text;
    }

    static void Load()
    {
        if (table != null) return;
        table = new Dictionary<string, string[]>();
        languages = new List<string>();
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            List<string> cells = ParseLine(lines[i]);
            if (cells.Count < 2) continue;
            string key = cells[0];
            cells.RemoveAt(0);
            if (i == 0) languages = cells;
            else table[key] = cells.ToArray();
        }
    }

    // One CSV line; a quoted cell may hold commas, "" is a quote, \n a line break.
    static List<string> ParseLine(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder sb = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
                else if (c == '"') quoted = false;
                else sb.Append(c);
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { cells.Add(sb.ToString().Replace("\\n", "\n")); sb.Length = 0; }
            else sb.Append(c);
        }
        cells.Add(sb.ToString().Replace("\\n", "\n"));
        return cells;
    }
}
