using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as a player would: input, frames, and what shows.
/// </summary>
static class Play
{
    public static Player ThePlayer { get { return Container.GameManager.Player; } }

    /// <summary>
    /// Loads the scene (intro off unless asked) with its own save folder, and runs its first frame.
    /// </summary>
    public static void Load(bool playIntroCutscene = false, string sceneName = "Chapter_1", bool freshSaves = true)
    {
        if (freshSaves)
            Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        FirstScene.Load(sceneName, playIntroCutscene);
        FirstScene.Frame();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        FirstScene.Frame();
    }

    public static void Fire1()
    {
        Input.PressButton("Fire1");
        FirstScene.Frame();
    }

    /// <summary>
    /// The mouse over the object, the player standing at it (or at standX).
    /// </summary>
    public static void Hover(string name, float? standX = null)
    {
        Vector3 at = Find(name).transform.position;
        ThePlayer.transform.position = new Vector3(standX ?? at.x, ThePlayer.transform.position.y, 0f);
        Input.mousePosition = at;
        FirstScene.Frame();
    }

    public static void Click(string name, float? standX = null)
    {
        Input.PressMouseButton(0);
        Hover(name, standX);
    }

    public static void TakeItem(string name, KeyCode slotKey)
    {
        Click(name);
        Key(slotKey);
    }

    public static string CursorName { get { return UnityEngine.Cursor.current.name; } }

    public static string Music { get { return FirstScene.Status().Split(" | ")[2]; } }

    /// <summary>
    /// Fire1 a frame after the line started completes its typing.
    /// </summary>
    public static string FinishTyping()
    {
        FirstScene.Frame();
        Fire1();
        FirstScene.Run(0.1f);
        return Line;
    }

    public static string Line { get { return Find("DialogTextBox").transform.FindChild("lineText").GetComponent<Text>().text; } }

    public static bool Playing(string clipName)
    {
        return Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip.name == clipName);
    }

    public static bool Shown(string name) { return Find(name) != null; }
}
