using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translates the game's texts into the current language from the table Data/Localization under
/// Resources: tab-separated, a header row, then per row the source text and one column per
/// LANGUAGE in its order.
/// </summary>
public static class DaldanexTextLocalization
{
    private const string TABLE_PATH = "Data/Localization";

    /// <summary>
    /// Source text to its texts, one per LANGUAGE; loaded on first use.
    /// </summary>
    private static Dictionary<string, string[]> s_table;

    /// <summary>
    /// The current language; simplified Chinese unless the player changes it.
    /// </summary>
    public static LANGUAGE LANGUAGE = LANGUAGE.SIMPLIED_CHINESE;

    /// <summary>
    /// The text of the current language, or the source itself where the table has no text for it.
    /// </summary>
    public static string GetTranslageText(string source)
    {
        string[] texts;
        if (Table.TryGetValue(source, out texts))
        {
            int column = (int)LANGUAGE;
            if (column < texts.Length && !string.IsNullOrEmpty(texts[column]))
            {
                return texts[column];
            }
        }
        return source;
    }

    private static Dictionary<string, string[]> Table
    {
        get
        {
            if (s_table == null)
            {
                s_table = Load();
            }
            return s_table;
        }
    }

    private static Dictionary<string, string[]> Load()
    {
        var table = new Dictionary<string, string[]>();
        TextAsset asset = ResLoader.Load<TextAsset>(TABLE_PATH);
        if (asset == null)
        {
            Debugger.LogError("[Localization] table {0} is missing", TABLE_PATH);
            return table;
        }
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        // The first line is the header.
        for (int i = 1; i < lines.Length; ++i)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }
            string[] cells = lines[i].Split('\t');
            string[] texts = new string[cells.Length - 1];
            System.Array.Copy(cells, 1, texts, 0, texts.Length);
            table[cells[0]] = texts;
        }
        return table;
    }
}
