/*
 * Runs the scene from a text console. Main loads it, steps one frame, and prints the usage and the
 * first status; it then reads lines until input ends. Each non-empty line is split on spaces and
 * handed to Play, which feeds one input to the engine and then advances a frame for most commands,
 * with the status line printed after it. A malformed line prints the usage instead.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Loads the first scene and plays typed commands, a line each, as the engine's input; prints what a
/// player sees and hears after each.
/// </summary>
public static class Program
{
    const string Usage = "commands: key KEYCODE | button NAME | axis NAME VALUE | mouse X Y | click | wait SECONDS | send OBJECT MESSAGE [ARG] | toggle tutorial";

    public static void Main()
    {
        FirstScene.Load();
        FirstScene.Frame();
        Console.WriteLine(Usage);
        Console.WriteLine(FirstScene.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            try
            {
                Play(words);
                Console.WriteLine(FirstScene.Status());
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    static void Play(string[] words)
    {
        switch (words[0])
        {
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "button":
                Input.PressButton(words[1]);
                break;
            // For axis Mouse ScrollWheel -1 the name is Mouse ScrollWheel and the value -1; a lone
            // axis makes the count -1, and Join throws ArgumentOutOfRangeException, which is an
            // ArgumentException.
            case "axis":
                // The axis name may hold spaces ("Mouse ScrollWheel"): every word before the value.
                Input.SetAxis(string.Join(" ", words, 1, words.Length - 2), Number(words[words.Length - 1]));
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
                break;
            case "click":
                Input.PressMouseButton(0);
                break;
            case "wait":
                // wait advances by its own frames and returns, skipping the single frame after the
                // switch; send and toggle also return without a frame.
                FirstScene.Run(Number(words[1]));
                return;
            case "send":
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                    throw new ArgumentException("no object " + words[1]);
                if (words.Length > 3)
                    target.SendMessage(words[2], words[3]);
                else
                    target.SendMessage(words[2]);
                return;
            case "toggle":
                // The options menu's tutorial toggle.
                if (words[1] != "tutorial")
                    throw new FormatException();
                SavableValues.tutorialEnable.Value = !SavableValues.tutorialEnable.Value;
                GameObject.Find("Services").SendMessage("TutorialEnabledUpdated");
                return;
            default:
                throw new FormatException();
        }
        FirstScene.Frame();
    }

    static float Number(string word)
    {
        // Invariant culture, so the decimal point is a dot whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
