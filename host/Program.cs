// The start of the game: plays the Unity player's part and no more. It points the engine
// stand-in at Assets/, loads the first scene (Load, or the scene named as the one argument), runs
// frames, and answers commands from standard input, one a line:
//   wait <seconds> | click <object> | key <KeyCode> | drag <object> <dx> <dy> | show | quit
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// One frame is a thirtieth of a second; the click, drag and key commands step exactly one or
    /// two such frames after acting.
    /// </summary>
    const float FrameTime = 1f / 30f;

    static int Main(string[] args)
    {
        string assets = FindAssets();
        // GAME_SAVE_DIR wins when set; otherwise saves go to a "shooter" folder under the user's
        // local application data.
        string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "shooter");
        Engine.Initialize(assets, save);
        SceneManager.LoadNow(args.Length > 0 ? args[0] : "Load");
        // One frame runs so the first scene has started before any command is read.
        Engine.Step(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces count as one separator, and blank lines are skipped.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // quit stops the loop before the echo, so it is never echoed, and the program exits
            // with 0.
            if (words[0] == "quit") break;
            Console.WriteLine("> " + line.Trim());
            // Bad numbers, unknown key names, missing objects and missing arguments
            // (IndexOutOfRangeException) print "? " with the message and the loop goes on; any
            // other exception ends the program.
            try
            {
                Run(words);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        return 0;
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Invariant culture makes "0.5" parse the same on every locale.
                Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture), FrameTime);
                break;
            case "click":
                PointerInput.Click(Find(words[1]));
                Engine.Step(FrameTime);
                break;
            case "drag":
                PointerInput.Drag(Find(words[1]), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[3], System.Globalization.CultureInfo.InvariantCulture), 10);
                Engine.Step(FrameTime);
                break;
            case "key":
                // Enum.Parse here is case-sensitive, so key names must match KeyCode exactly.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Engine.Step(FrameTime);
                Engine.Step(FrameTime);
                break;
            case "show":
                // show only prints and advances no frame.
                foreach (string l in PointerInput.Describe()) Console.WriteLine(l);
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static GameObject Find(string nameOrPath)
    {
        GameObject found = PointerInput.Find(nameOrPath);
        // A missing object becomes an ArgumentException so Main reports it instead of stopping.
        if (found == null) throw new ArgumentException("no active object " + nameOrPath);
        return found;
    }

    static string FindAssets()
    {
        // The working directory's ancestors are searched first, then the executable's; the first
        // holding Assets/Scenes wins.
        for (var dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Scenes"))) return Path.Combine(dir.FullName, "Assets");
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Scenes"))) return Path.Combine(dir.FullName, "Assets");
        throw new DirectoryNotFoundException("Assets/Scenes not found");
    }
}
