using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's texts, read from its language file (key=value, a line each) beside the build.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    public string languageFile = "English.txt";

    Dictionary<string, string> texts;

    void Awake()
    {
        texts = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Languages", languageFile))
            .Select(line => line.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2)
            .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim());
    }

    /// <summary>
    /// The text of that key; a missing key gives the key itself.
    /// </summary>
    public string GetTextValue(string key)
    {
        string value;
        return texts.TryGetValue(key, out value) ? value : key;
    }
}
