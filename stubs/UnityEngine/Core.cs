// Stand-in for the Unity engine (not rebuilt): its values and services. Vectors, random numbers,
// the log, PlayerPrefs kept in a file, the application's folders and platform, Resources, WWW over
// local files, the input that the host feeds, and the device, which prints what it is asked to do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString()
        {
            return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        // Kept as the Euler angles; nothing here turns by it.
        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { x = x, y = y, z = z, w = 1 };
        }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public class Sprite : Object
    {
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // As Unity's console writes an exception: its type, message and stack.
        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace);
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    /// <summary>Kept in a file under Application.persistentDataPath, written on each change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Prefs()
        {
            if (prefs == null)
            {
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    foreach (var p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
                    {
                        prefs[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
                    }
                }
            }
            return prefs;
        }

        static void Set(string key, object value)
        {
            Prefs()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static bool HasKey(string key) => Prefs().ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Prefs().TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => Prefs().TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public enum RuntimePlatform
    {
        OSXEditor, WindowsEditor, LinuxEditor, LinuxPlayer, Android, IPhonePlayer
    }

    public static class Application
    {
        // The host points these at folders of its choosing.
        public static string dataPath { get; set; } = AppContext.BaseDirectory;
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        // The editor by default, as when the game is played in the Unity editor.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxEditor;
        public static bool isEditor => platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.LinuxEditor;
        public static bool quitting { get; private set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[url] " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            quitting = true;
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;

        public static int sleepTimeout
        {
            set => Console.WriteLine("[device] sleep timeout " + value);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>For the host: an asset under its path. A prefab leaves the scene.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject prefab)
            {
                prefab.isAsset = true;
            }
        }

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out var asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    /// <summary>Reads file:// addresses from disk, at once.</summary>
    public class WWW
    {
        public string text { get; }
        public string error { get; }

        public WWW(string url)
        {
            var path = url.StartsWith("file://") ? url.Substring("file://".Length) : null;
            if (path != null && File.Exists(path))
            {
                text = File.ReadAllText(path);
            }
            else
            {
                error = "Couldn't open file " + url;
            }
        }
    }

    public enum KeyCode
    {
        None, Escape, Home, Menu
    }

    public static class Input
    {
        internal static GameObject pointerOver;
        static bool buttonDown;
        static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>For the host: a touch at a screen point over an object, for the next frame.</summary>
        public static void Touch(Vector3 screenPoint, GameObject over)
        {
            mousePosition = screenPoint;
            pointerOver = over;
            buttonDown = true;
        }

        /// <summary>For the host: a key held for the next frame.</summary>
        public static void Hold(KeyCode key)
        {
            keys.Add(key);
        }

        internal static void EndFrame()
        {
            buttonDown = false;
            keysBefore = keys;
            keys = new HashSet<KeyCode>();
        }

        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("[device] vibrate");
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Console.WriteLine("[device] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose()
        {
        }
    }
}
