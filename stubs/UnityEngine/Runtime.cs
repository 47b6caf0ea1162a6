// Stand-in for the Unity engine: time, input, application, preferences, the log, scene management and
// the inspector attributes. Time is simulated and input is set by the host for the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Time and input advance only when the host steps the engine; Input.BeginFrame moves what the
    /// host queued into the current frame, so a press lasts one frame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)Engine.time;
        public static float fixedTime => (float)Engine.fixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { Escape, W }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> buttons = new HashSet<string>(), queuedButtons = new HashSet<string>();
        static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>(), queuedKeys = new HashSet<KeyCode>();
        static float scroll, queuedScroll;

        /// <summary>
        /// An axis that was never held reads 0, and a held value comes back at once; Unity throws
        /// ArgumentException for an axis that is not set up and eases GetAxis toward keyboard
        /// input.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// A key reads as up in the frame after the one it was pressed in; Unity reports up only
        /// when the key is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool anyKeyDown => buttons.Count > 0 || keysDown.Count > 0;
        public static Vector2 mouseScrollDelta => new Vector2(0, scroll);

        // The host's side: what the player does in the next frame.
        public static void HoldAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressButton(string buttonName) => queuedButtons.Add(buttonName);
        public static void PressKey(KeyCode key) => queuedKeys.Add(key);
        public static void Scroll(float y) => queuedScroll = y;

        internal static void BeginFrame()
        {
            buttons = queuedButtons; queuedButtons = new HashSet<string>();
            keysUp = keysDown; keysDown = queuedKeys; queuedKeys = new HashSet<KeyCode>();
            scroll = queuedScroll; queuedScroll = 0;
        }
        internal static void Clear() { axes.Clear(); BeginFrame(); BeginFrame(); }
    }

    public static class Application
    {
        /// <summary>The folder for saves and preferences: GAME_DATA_PATH, else ~/.local/share/iris-platformer.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "iris-platformer");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        /// <summary>
        /// Only sets a flag for the host; Unity closes the player here.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        static string File => Path.Combine(Application.persistentDataPath, "prefs.txt");
        static Dictionary<string, float> Read() =>
            System.IO.File.Exists(File)
                ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=', 2)).Where(p => p.Length == 2)
                    .ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
                : new Dictionary<string, float>();
        static Dictionary<string, float> values;
        static string loadedFrom;
        static Dictionary<string, float> Values
        {
            get { if (values == null || loadedFrom != File) { values = Read(); loadedFrom = File; } return values; }
        }

        internal static void Forget() => values = null;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void Save() =>
            System.IO.File.WriteAllLines(File, Values.Select(kv => kv.Key + "=" + kv.Value.ToString("R", CultureInfo.InvariantCulture)));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public class AsyncOperation
    {
        internal readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        internal void Advance()
        {
            if (progress >= 0.9f) { progress = 1f; isDone = true; Engine.AsyncDone(this); }
            else progress = Math.Min(0.9f, progress + 0.3f);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadSceneAsync(Engine.SceneName(sceneBuildIndex));
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
