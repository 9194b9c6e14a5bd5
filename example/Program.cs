using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part of the game, what the Unity player does: it points the game at its save folder
/// and ads server, registers the scenes, loads scene 0 and then plays the commands read from
/// standard input, one a line (see README.md). At `quit` or at the end of input the game quits,
/// which saves its progress.
/// </summary>
public static class Program
{
    private const string k_Usage = "commands: screen | click NAME | drag NAME PIXELS | tap | key NAME | wait SECONDS | quit";
    private const string k_DefaultAdsUrl = "http://localhost:8765/AdsNetworks";

    public static int Main(string[] i_Args)
    {
        string saveFolder = Environment.GetEnvironmentVariable("JUMPY_SAVE_DIR");
        for (int i = 0; i < i_Args.Length - 1; i++)
        {
            if (i_Args[i] == "--save")
            {
                saveFolder = i_Args[i + 1];
            }
        }

        if (string.IsNullOrEmpty(saveFolder))
        {
            saveFolder = Path.Combine(Path.GetTempPath(), "jumpy-save");
        }

        Directory.CreateDirectory(saveFolder);
        Host.PersistentDataPath = saveFolder;

        string adsUrl = Environment.GetEnvironmentVariable("JUMPY_ADS_URL");
        Constants.AdsNetworksBitsURL = string.IsNullOrEmpty(adsUrl) ? k_DefaultAdsUrl : adsUrl;

        GameScenes.Register();
        Host.Start();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!runCommand(line.Trim()))
            {
                break;
            }

            // The player quit the game from it (Escape, then yes).
            if (Host.HasQuit)
            {
                return 0;
            }
        }

        Application.Quit();
        Host.Step();
        return 0;
    }

    /// <summary>
    /// Plays one command. Returns false for `quit`.
    /// </summary>
    private static bool runCommand(string i_Line)
    {
        if (i_Line.Length == 0)
        {
            return true;
        }

        int space = i_Line.IndexOf(' ');
        string command = space < 0 ? i_Line : i_Line.Substring(0, space);
        string argument = space < 0 ? string.Empty : i_Line.Substring(space + 1).Trim();

        switch (command)
        {
            case "screen":
                Console.WriteLine(Host.PrintScreen());
                break;
            case "click":
                if (argument.Length == 0)
                {
                    Console.WriteLine(k_Usage);
                }
                else if (!Host.Click(argument))
                {
                    Console.WriteLine("(nothing to click: " + argument + ")");
                }

                break;
            case "drag":
                drag(argument);
                break;
            case "tap":
                Host.Tap();
                break;
            case "key":
                KeyCode key;
                if (Enum.TryParse(argument, true, out key))
                {
                    Host.PressKey(key);
                }
                else
                {
                    Console.WriteLine("(no such key: " + argument + ")");
                }

                break;
            case "wait":
                float seconds;
                if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0)
                {
                    Host.Wait(seconds);
                }
                else
                {
                    Console.WriteLine(k_Usage);
                }

                break;
            case "quit":
                return false;
            default:
                Console.WriteLine(k_Usage);
                break;
        }

        return true;
    }

    /// <summary>
    /// `drag NAME PIXELS`: the name may hold spaces, the pixels are the last word.
    /// </summary>
    private static void drag(string i_Argument)
    {
        int space = i_Argument.LastIndexOf(' ');
        float pixels;
        if (space < 0 || !float.TryParse(i_Argument.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out pixels))
        {
            Console.WriteLine(k_Usage);
            return;
        }

        string name = i_Argument.Substring(0, space).Trim();
        if (!Host.Drag(name, pixels))
        {
            Console.WriteLine("(nothing to drag: " + name + ")");
        }
    }
}
