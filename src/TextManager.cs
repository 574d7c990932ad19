using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menu's texts: one key=value file a language under Resources/, named after the language.
/// </summary>
public class TextManager
{
    public string lang;
    private Dictionary<string, string> texts = new Dictionary<string, string>();

    /// <summary>
    /// Sets lang and loads its file; a language with no file loads English.
    /// </summary>
    public virtual void LoadLanguage(string name)
    {
        lang = name;
        var asset = (TextAsset)(Resources.Load(name) ?? Resources.Load("English"));
        texts.Clear();
        foreach (var line in asset.text.Split('\n'))
        {
            var eq = line.IndexOf('=');
            if (eq > 0) texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
    }

    public virtual string GetText(string key) => texts[key];

    /// <summary>
    /// Moves lang to the next or previous language that has a file, wrapping round.
    /// </summary>
    public virtual void nextLanguage(bool forward)
    {
        var names = System.Enum.GetNames(typeof(SystemLanguage));
        var i = System.Array.IndexOf(names, lang);
        do i = (i + (forward ? 1 : names.Length - 1)) % names.Length;
        while (Resources.Load(names[i]) == null);
        lang = names[i];
    }
}
