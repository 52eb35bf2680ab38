using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// The string table of the current language (Consts.Language): string id to text. The table is
/// the UTF-8 file Resources/Language/&lt;language&gt;.txt beside the program, one `id&lt;TAB&gt;text`
/// line per entry, "\n" in a text standing for a line break. An unknown id comes back as itself,
/// since some callers pass plain names instead of ids.
/// </summary>
public class LanguageManager
{
    private static LanguageManager instance = null;

    private Hashtable texts = new Hashtable();

    public static LanguageManager Instance()
    {
        if (instance == null)
        {
            instance = new LanguageManager();
        }
        return instance;
    }

    private LanguageManager()
    {
        string fileName = AppContext.BaseDirectory + "Resources/Language/" + Consts.Language + ".txt";
        if (!File.Exists(fileName))
        {
            Debug.LogWarning("String table not found: " + fileName);
            return;
        }
        foreach (string line in File.ReadAllLines(fileName))
        {
            int tab = line.IndexOf('\t');
            if (tab <= 0)
            {
                continue;
            }
            texts[line.Substring(0, tab).Trim()] = line.Substring(tab + 1).TrimEnd('\r').Replace("\\n", "\n");
        }
    }

    public string GetTextById(string stringId)
    {
        if (stringId == null)
        {
            return string.Empty;
        }
        string text = texts[stringId] as string;
        return text ?? stringId;
    }

    /// <summary>
    /// The text of the id with {0}, {1}... filled from args; no args (or null) leaves it as is.
    /// </summary>
    public string GetTextByIdWithArgs(string stringId, params object[] args)
    {
        string text = GetTextById(stringId);
        if (args == null || args.Length == 0)
        {
            return text;
        }
        return string.Format(text, args);
    }

    public void SetSpriteText(SpriteText text, string content)
    {
        text.Text = content;
    }

    public void SetSpriteTextWithStringId(SpriteText text, string stringId, params object[] args)
    {
        SetSpriteText(text, GetTextByIdWithArgs(stringId, args));
    }

    public UnityEngine.Object ResourceLoad(string path)
    {
        return Resources.Load(path);
    }
}
