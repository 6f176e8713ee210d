// Stand-in for the NGUI user-interface library (outside code, written from its callers): labels,
// toggles whose change runs their onChange handlers, textures, grids, buttons, and Localization,
// whose table is the data file Resources/Localization.txt that ships with the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UIButton : MonoBehaviour { }

public class UITexture : MonoBehaviour
{
    public Color color = Color.white;
}

public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
}

public class UIToggle : MonoBehaviour
{
    bool state;
    public List<Action> onChange = new List<Action>();

    /// <summary>A change, by a tap or by a script, runs the onChange handlers.</summary>
    public bool value
    {
        get { return state; }
        set
        {
            if (state == value) return;
            state = value;
            foreach (Action handler in onChange.ToArray()) handler();
        }
    }
}

/// <summary>Rows of KEY,English,German...; a key the table lacks reads as itself.</summary>
public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> table;
    static int current;

    static void Load()
    {
        if (table != null) return;
        table = new Dictionary<string, string[]>();
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.txt"));
        languages = lines[0].Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            if (cells.Length > 1) table[cells[0]] = cells;
        }
    }

    /// <summary>A language the table lacks keeps the current one.</summary>
    public static string language
    {
        get { Load(); return languages[current + 1]; }
        set
        {
            Load();
            int column = Array.IndexOf(languages, value, 1);
            if (column > 0) current = column - 1;
        }
    }

    public static string Get(string key)
    {
        Load();
        return table.TryGetValue(key, out string[] cells) && current + 1 < cells.Length ? cells[current + 1] : key;
    }
}
