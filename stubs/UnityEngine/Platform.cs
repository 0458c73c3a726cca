// Stand-in for Unity's engine (UnityEngine): application, screen, saved settings, log, input,
// social platform and the Android bridge. There is no device here: what would reach the phone
// (a URL to open, a call into the Android activity) is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
    public static class Application {
        public static int targetFrameRate;
        public static int loadedLevel { get { return EngineHost.level; } }
        public static string loadedLevelName { get { return EngineHost.levelName; } }

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) { EngineHost.pendingLevel = index; }

        public static void Quit() {
            PlayerPrefs.Save();
            EngineHost.QuitRequested = true;
        }

        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    // Set by the host.
    public static class Screen {
        public static int width = 1080, height = 1920;
        public static ScreenOrientation orientation;
        public static int sleepTimeout;
    }

    // Kept in a file in the working directory, written on Save (and Application.Quit).
    public static class PlayerPrefs {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values {
            get {
                if (values == null)
                    values = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(kv => kv[0], kv => int.Parse(kv[1])) : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllLines(file, Values.Select(kv => kv.Key + "=" + kv.Value)); }
    }

    // On a phone the log goes to the system log, not the screen: here it goes to Player.log.
    public static class Debug {
        static StreamWriter log;

        public static void Log(object message) {
            if (log == null)
                log = new StreamWriter("Player.log") { AutoFlush = true };
            log.WriteLine(message);
        }
    }

    public enum KeyCode { Escape, UpArrow, RightArrow, LeftArrow }

    public enum TouchPhase { Stationary, Canceled }

    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Set by the host; a button or key is "down" or "up" in the frame it changes.
    public static class Input {
        internal static bool mouse, lastMouse;
        internal static Vector3 mousePosition;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        internal static Touch[] touches = new Touch[0];

        public static bool GetMouseButtonDown(int button) { return mouse && !lastMouse; }
        public static bool GetMouseButtonUp(int button) { return !mouse && lastMouse; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Social {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
    }

    public class AndroidJavaClass : IDisposable {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) {
            Console.WriteLine("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        // No Java reference is held here, so there is nothing to release.
        public void Dispose() { }
    }
}

namespace UnityEngine.SocialPlatforms {
    public interface ILocalUser {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}
