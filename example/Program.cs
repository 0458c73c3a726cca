using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: does what Unity's player does for this game on a phone. It loads the two levels that
// Scenes builds, runs frames and turns typed commands into taps, touches and the Back key.
public static class Game {
    public const string Help = "commands: tap TAG, hold left|right|both, release, back, wait SECONDS, look, quit";

    public static void Start(int width = 1080, int height = 1920) {
        EngineHost.Reset(width, height);
        EngineHost.AddLevel("MainMenu", Scenes.MainMenu);
        EngineHost.AddLevel("GameScene", Scenes.GameScene);
        EngineHost.LoadLevel(0);
    }

    // Runs one typed command and returns its answer, or null when it has none.
    public static string Command(string line) {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : "";
        // Fingers on the left and right halves of the screen, where the touch buttons are.
        var left = new Vector2(Screen.width / 4f, Screen.height / 2f);
        var right = new Vector2(Screen.width * 3 / 4f, Screen.height / 2f);
        switch (words.Length > 0 ? words[0] : "") {
            case "tap":
                return Tap(argument);
            case "hold":
                if (argument == "left")
                    EngineHost.SetTouches(left);
                else if (argument == "right")
                    EngineHost.SetTouches(right);
                else if (argument == "both")
                    EngineHost.SetTouches(left, right);
                else
                    return "hold left, right or both";
                return null;
            case "release":
                EngineHost.SetTouches();
                return null;
            case "back":
                EngineHost.SetKey(KeyCode.Escape, true);
                EngineHost.Step();
                EngineHost.SetKey(KeyCode.Escape, false);
                // A frame with the key up, so that the next back is a new press.
                EngineHost.Step();
                return null;
            case "wait":
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                    return "wait SECONDS, for example wait 1.5";
                EngineHost.Run(seconds);
                return null;
            case "look":
                return EngineHost.Describe();
            case "quit":
                Application.Quit();
                return null;
            default:
                return "unknown command \"" + line.Trim() + "\"; " + Help;
        }
    }

    // Presses and releases the mouse on the active object with that tag, then lifts it away.
    static string Tap(string tag) {
        GameObject target = GameObject.FindGameObjectsWithTag(tag).FirstOrDefault(g => g.GetComponent<BoxCollider>() != null);
        if (target == null)
            return "nothing to tap tagged \"" + tag + "\"";
        Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
        EngineHost.SetMouse(point, true);
        EngineHost.Step();
        EngineHost.SetMouse(point, false);
        EngineHost.Step();
        EngineHost.SetMouse(new Vector3(-1, -1, 0), false);
        return null;
    }

    // Optional arguments: WIDTH HEIGHT of the screen.
    static void Main(string[] args) {
        Start(args.Length > 1 ? int.Parse(args[0]) : 1080, args.Length > 1 ? int.Parse(args[1]) : 1920);
        Console.WriteLine(Help);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null) {
            string answer = Command(line);
            if (answer != null)
                Console.WriteLine(answer);
        }
        if (!EngineHost.QuitRequested)
            Application.Quit();
    }
}
