using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the current game data; a save raises OnSaveGame and writes it to the save file, a load reads
/// the file back and raises OnLoadGame.
/// </summary>
public class SaveLoadManager : MonoBehaviour
{
    public event SaveGameEventHandler OnSaveGame;
    public event LoadGameEventHandler OnLoadGame;

    public string saveFileName = "save.txt";

    Dictionary<string, string> currentGameData = new Dictionary<string, string>();

    string SaveFilePath
    {
        get { return Path.Combine(Application.persistentDataPath, saveFileName); }
    }

    /// <summary>
    /// Saves the game (the pause menu's save button).
    /// </summary>
    public void SaveGame()
    {
        if (OnSaveGame != null)
            OnSaveGame();
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(SaveFilePath, currentGameData.Select(entry => entry.Key + "=" + entry.Value));
    }

    /// <summary>
    /// Loads the saved game (the pause menu's load button); without a save file the data stays as it is.
    /// </summary>
    public void LoadGame()
    {
        if (File.Exists(SaveFilePath))
        {
            currentGameData = File.ReadAllLines(SaveFilePath).Select(line => line.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]);
        }
        if (OnLoadGame != null)
            OnLoadGame();
    }

    public void ClearCurrentGameData()
    {
        currentGameData.Clear();
    }

    public void SetBool(string key, bool value)
    {
        currentGameData[key] = value.ToString();
    }

    public bool GetBool(string key, bool defaultValue)
    {
        string value;
        return currentGameData.TryGetValue(key, out value) ? bool.Parse(value) : defaultValue;
    }

    public void SetFloat(string key, float value)
    {
        currentGameData[key] = value.ToString("R", CultureInfo.InvariantCulture);
    }

    public float GetFloat(string key, float defaultValue)
    {
        string value;
        return currentGameData.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    }

    public void SetString(string key, string value)
    {
        currentGameData[key] = value;
    }

    public string GetString(string key, string defaultValue)
    {
        string value;
        return currentGameData.TryGetValue(key, out value) ? value : defaultValue;
    }
}
