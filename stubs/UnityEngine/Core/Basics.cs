// Stand-in for Unity's small engine services: Time on the host's frame clock, Application with a
// settable data folder, PlayerPrefs in a file there, Resources from JSON and text beside the
// program, Input set by the host, Screen, Cursor, Debug and Assert (they log), scenes, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float fixedTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup here is the sum of the host's frame steps, not the wall-clock time
        /// since startup that Unity reports.
        /// </summary>
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad => time - _levelLoadTime;
        public static int frameCount { get; private set; }
        static float _levelLoadTime, _frameDelta;

        internal static void Reset()
        {
            timeScale = 1f; fixedDeltaTime = 0.02f;
            deltaTime = unscaledDeltaTime = time = fixedTime = unscaledTime = _levelLoadTime = 0f;
            frameCount = 0;
        }
        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            _frameDelta = dt * timeScale;
        }
        internal static void BeginFixed()
        {
            fixedTime += fixedDeltaTime;
            time = fixedTime;
            deltaTime = fixedDeltaTime;
        }
        internal static void EndFixed(float target)
        {
            time = target;
            deltaTime = _frameDelta;
        }
        internal static void LevelLoaded() => _levelLoadTime = time;
    }

    public static class Application
    {
        /// <summary>
        /// Unity's persistentDataPath is a read-only property fixed per platform; here it is a
        /// plain field that starts at the system temp folder and the host may set.
        /// </summary>
        public static string persistentDataPath = Path.GetTempPath();
        /// <summary>
        /// Always true here, while in Unity it is false when code runs in the Editor outside play
        /// mode.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>
        /// Only stored: Engine.Frame steps a fixed FrameTime and never reads this, while Unity
        /// paces its frames by it.
        /// </summary>
        public static int targetFrameRate = -1;
        /// <summary>Stand-in only: set by Quit; the host stops on it.</summary>
        public static bool quitRequested;
        public static void Quit() => quitRequested = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;
        static string _path;

        static Dictionary<string, string> Values
        {
            get
            {
                var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (_values == null || _path != path)
                {
                    _path = path;
                    _values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }
        /// <summary>
        /// Each Set rewrites the whole file at once, where Unity keeps changes in memory and writes
        /// them on Save or when the application quits.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }
        public static void Save() => File.WriteAllLines(_path ?? Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), Values.Select(p => p.Key + "\t" + p.Value));
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        internal static void Reset() => _loaded.Clear();

        public static T Load<T>(string path) where T : Object => Load(path) as T;
        /// <summary>
        /// Unity loads assets built into Resources folders; here the asset comes from
        /// Resources/&lt;path&gt;.json or .txt beside the program, and a missing one gives null, as
        /// in Unity, with that null cached too.
        /// </summary>
        public static Object Load(string path)
        {
            if (_loaded.TryGetValue(path, out var cached)) return cached;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object result = null;
            if (File.Exists(file + ".json"))
            {
                var root = JsonDocument.Parse(File.ReadAllText(file + ".json")).RootElement;
                var typeName = root.GetProperty("$type").GetString();
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
                result = (Object)Fill(type, root);
            }
            else if (File.Exists(file + ".txt"))
                result = new TextAsset { text = File.ReadAllText(file + ".txt") };
            if (result != null) result.name = Path.GetFileName(path);
            _loaded[path] = result;
            return result;
        }

        // A JSON value as an object of the given type: fields by name, nested objects and arrays;
        // a string where an Object goes makes a blank placeholder of that name.
        static object Fill(Type type, JsonElement e)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return e.GetString();
            if (type == typeof(bool)) return e.GetBoolean();
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt32());
            if (type.IsPrimitive) return Convert.ChangeType(e.GetDouble(), type, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type) && e.ValueKind == JsonValueKind.String)
            {
                var placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = e.GetString();
                return placeholder;
            }
            if (type.IsArray)
            {
                var items = e.EnumerateArray().ToArray();
                var arr = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(Fill(type.GetElementType(), items[i]), i);
                return arr;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in e.EnumerateArray()) list.Add(Fill(type.GetGenericArguments()[0], item));
                return list;
            }
            var obj = Activator.CreateInstance(type, true);
            foreach (var p in e.EnumerateObject())
            {
                FieldInfo f = null;
                for (var t = type; t != null && f == null; t = t.BaseType)
                    f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) f.SetValue(obj, Fill(f.FieldType, p.Value));
            }
            return obj;
        }
    }

    public enum TouchPhase { Began, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Input as the host sets it for each frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> _down = new HashSet<string>();
        static readonly List<Touch> _touches = new List<Touch>();

        public static bool GetButton(string name) => _down.Contains(name);
        /// <summary>
        /// GetButtonDown answers as GetButton does; since PressButton holds a button for one frame
        /// only, both agree here, where in Unity GetButtonDown is true only on the first frame of a
        /// longer hold.
        /// </summary>
        public static bool GetButtonDown(string name) => _down.Contains(name);
        // The host sets no axes: they rest at 0.
        public static float GetAxisRaw(string name) => 0f;
        public static bool anyKey => _down.Count > 0;
        public static int touchCount => _touches.Count;
        public static Touch[] touches => _touches.ToArray();
        public static Touch GetTouch(int index) => _touches[index];
        // A touch also counts as the left mouse button, as Unity's simulateMouseWithTouches (on by default) makes it.
        public static bool GetMouseButtonDown(int button) => button == 0 && _touches.Any(t => t.phase == TouchPhase.Began);

        // ---- the host's side ----
        /// <summary>The button goes down for the next frame and up after it.</summary>
        public static void PressButton(string name) => _down.Add(name);
        public static void BeginTouch(int fingerId, Vector2 position) => _touches.Add(new Touch { fingerId = fingerId, position = position, phase = TouchPhase.Began });
        public static void EndTouch(int fingerId)
        {
            for (int i = 0; i < _touches.Count; i++)
                if (_touches[i].fingerId == fingerId) { var t = _touches[i]; t.phase = TouchPhase.Ended; _touches[i] = t; }
        }

        internal static void EndFrame()
        {
            _down.Clear();
            _touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < _touches.Count; i++) { var t = _touches[i]; t.phase = TouchPhase.Stationary; _touches[i] = t; }
        }
        internal static void Reset()
        {
            _down.Clear(); _touches.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, where Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum CursorLockMode { None, Locked }
    /// <summary>
    /// Setting visible or lockState only stores the value here, while in Unity it shows, hides or
    /// locks the system cursor.
    /// </summary>
    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log("log " + message);
        public static void LogWarning(object message) => Engine.Log("warning " + message);
        public static void LogError(object message) => Engine.Log("error " + message);
    }

    public sealed class AndroidJavaClass : IDisposable
    {
        // Not on Android: every static reads as its type's default.
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) => default;
        public void Dispose() { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute(int minLines, int maxLines) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; }
        public Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        static string _active = "";
        /// <summary>Raised when a scene has loaded: the host builds its objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene(_active);
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        internal static void Activate(string name)
        {
            _active = name;
            sceneLoaded?.Invoke(new Scene(name), LoadSceneMode.Single);
        }
        internal static void Reset()
        {
            _active = "";
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>A failed assertion logs an error and the game goes on, as in Unity.</summary>
    public static class Assert
    {
        static void Fail(string message) => Engine.Log("error Assertion failed: " + message);
        public static void IsTrue(bool condition, string message = null) { if (!condition) Fail(message ?? "Value was False"); }
        public static void IsNotNull(object value, string message = null)
        {
            if (value == null || value is Object o && !o) Fail(message ?? "Value was Null");
        }
        public static void AreEqual<T>(T expected, T actual, string message = null)
        {
            if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail(message ?? "Values are not equal. Expected: " + expected + " == " + actual);
        }
        public static void AreNotEqual<T>(T expected, T actual, string message = null)
        {
            if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail(message ?? "Values are equal. Expected: " + expected + " != " + actual);
        }
    }
}
