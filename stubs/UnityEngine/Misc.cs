// Stand-in for the game engine's (Unity's) time, input, application, saved values, logging,
// screen and inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        static float levelLoadTime;
        internal static bool inFixedStep;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This is the simulated unscaled clock, not wall-clock time as in Unity, so it advances
        /// only as frames are stepped.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Outside a fixed step, each frame is the constant Engine.FrameStep scaled by timeScale,
        /// not a measured frame time as in Unity; so with a FrameStep of 0.02 and a timeScale of
        /// 0.5, deltaTime is 0.01 every frame.
        /// </summary>
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : Engine.FrameStep * scale; } }
        public static float timeScale
        {
            get { return scale; }
            set { if (value < 0f) throw new ArgumentException("Time.timeScale can't be negative"); scale = value; }
        }
        internal static void BeginFrame()
        {
            frameCount++;
            unscaledTime += Engine.FrameStep;
            time += Engine.FrameStep * scale;
        }
        internal static void LevelLoaded() { levelLoadTime = time; }
        internal static void Reset()
        {
            scale = 1f; time = 0; unscaledTime = 0; levelLoadTime = 0; frameCount = 0; fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    /// <summary>Input that the host sets for each frame: one pointer (the mouse) and keys. There are no touches.</summary>
    public static class Input
    {
        static bool held, down, up;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        /// <summary>
        /// Only button 0 is ever pressed here, so the right and middle buttons (1 and 2), which
        /// Unity reports, always give false.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        /// <summary>Host: the pointer's screen position and whether it is pressed, for the next frame.</summary>
        public static void SetPointer(Vector2 position, bool pressed)
        {
            mousePosition = new Vector3(position.x, position.y, 0);
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
        }
        /// <summary>Host: the key is down on the next frame and up on the one after.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        internal static void EndFrame()
        {
            down = false; up = false;
            keysUp.Clear();
            foreach (KeyCode k in keysDown) { keysUp.Add(k); }
            keysDown.Clear();
        }
        internal static void Reset()
        {
            held = down = up = false; mousePosition = Vector3.zero;
            keysDown.Clear(); keysUp.Clear();
        }
    }

    public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The desktop platform: the scripts take their mouse paths.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>There is no network here.</summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        /// <summary>
        /// Only a log line is written and the program keeps running, where a Unity player would
        /// exit.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Debug
    {
        /// <summary>Where Debug lines go; the host and tests may read them.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Errors go to the same Output as ordinary Log lines, with no error marker or severity,
        /// unlike Unity's console.
        /// </summary>
        public static void LogError(object message) { Log(message); }
        public static void LogException(Exception e) { Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Saved values. Save writes them to the file that the PLAYERPREFS_FILE environment variable
    /// names (read back on the first use), so progress lasts from one run to the next.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return values;
            }
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v; int i;
            return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        /// <summary>Forgets every value in memory; a test starts from an empty store.</summary>
        public static void DeleteAll() { values = new Dictionary<string, string>(); }
        /// <summary>Every saved key and value, for the host's prefs command.</summary>
        public static IEnumerable<KeyValuePair<string, string>> All() { return Values.OrderBy(p => p.Key, StringComparer.Ordinal); }
        public static void Save()
        {
            string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            if (string.IsNullOrEmpty(file)) return;
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value.Replace("\n", " ")));
        }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 600;
    }

    public static class Resources
    {
        /// <summary>Every live object of the type, active or not.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Engine.Objects().SelectMany(g => g.components).OfType<T>().ToArray();
        }
        /// <summary>
        /// No asset is looked up: a new instance of the type is made and named after the path,
        /// attached to no game object, where Unity gives null for a path with no asset.
        /// </summary>
        public static Object Load(string path, Type t) { var o = (Object)Activator.CreateInstance(t, true); o.name = path; return o; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
