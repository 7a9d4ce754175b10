using UnityEngine;

/// <summary>
/// Settings kept in PlayerPrefs.
/// </summary>
public static class SavableValues
{
    public static SavableBool tutorialEnable = new SavableBool("tutorialEnable", true);
}

/// <summary>
/// A bool setting kept in PlayerPrefs under its key.
/// </summary>
public class SavableBool
{
    readonly string key;
    readonly bool defaultValue;

    public SavableBool(string key, bool defaultValue)
    {
        this.key = key;
        this.defaultValue = defaultValue;
    }

    public bool Value
    {
        get { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
        set { PlayerPrefs.SetInt(key, value ? 1 : 0); }
    }
}
