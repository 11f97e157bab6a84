// Stand-in for Unity's runtime services: Application, Time, Input, Screen, Resources, PlayerPrefs,
// JsonUtility, Debug, WaitForSeconds. Settings come from the environment (see README).
// Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// This is only part of Unity's SystemLanguage, so the numbers behind these values are not
    /// Unity's, and an int stored from one of them means something else in Unity.
    /// </summary>
    public enum SystemLanguage
    {
        Belarusian, Dutch, English, French, German, Italian, Japanese, Korean, Polish, Portuguese, Russian,
        Spanish, Swedish, Turkish, Ukrainian, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// This is fixed here, where Unity returns the version set for the build.
        /// </summary>
        public static string version { get { return "1.0"; } }
        public static bool isEditor { get { return false; } }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DungeonCards");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return Environment.GetEnvironmentVariable("UNITY_INTERNET_REACHABLE") == "1" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG");
                string culture = string.IsNullOrEmpty(lang) || lang == "C" || lang == "POSIX" ? CultureInfo.CurrentUICulture.Name : lang.Split('.')[0].Replace('_', '-');
                if (culture == "zh-TW" || culture == "zh-HK" || culture.StartsWith("zh-Hant")) return SystemLanguage.ChineseTraditional;
                if (culture.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
                string code = culture.Split('-')[0];
                switch (code)
                {
                    case "en": return SystemLanguage.English;
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "pt": return SystemLanguage.Portuguese;
                    case "it": return SystemLanguage.Italian;
                    case "es": return SystemLanguage.Spanish;
                    case "pl": return SystemLanguage.Polish;
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "nl": return SystemLanguage.Dutch;
                    case "sv": return SystemLanguage.Swedish;
                    case "tr": return SystemLanguage.Turkish;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// Both only write a line to standard error: no browser opens and the process keeps
        /// running.
        /// </summary>
        public static void OpenURL(string url) { Console.Error.WriteLine("OpenURL: " + url); }
        public static void Quit() { Console.Error.WriteLine("Application.Quit"); }
    }

    public static class Time
    {
        /// <summary>
        /// This is a settable field that keeps its first value until something assigns it, where
        /// Unity's deltaTime is a read-only property renewed each frame.
        /// </summary>
        public static float deltaTime = Host.frameTime;
        public static float time;
    }

    public static class Screen
    {
        /// <summary>
        /// These are a fixed portrait size, not the window's real size as in Unity.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode
    {
        Escape, UpArrow, DownArrow, LeftArrow, RightArrow, P, Q
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // input of the current frame, fed by the host
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();

        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void SetTouch(Vector2 position, TouchPhase phase) { touches.Clear(); touches.Add(new Touch { position = position, phase = phase }); }
        internal static void EndFrame() { keysDown.Clear(); touches.Clear(); }
        internal static void Clear() { EndFrame(); }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>
        /// This reads the same one-frame set as GetKeyDown, so a key counts only in the frame it is
        /// pressed, unlike Unity, where GetKey stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKey(string name) { return keysDown.Any(k => string.Equals(k.ToString(), name, StringComparison.OrdinalIgnoreCase)); }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache() { cache.Clear(); }

        public static Object Load(string path)
        {
            Object prefab;
            return Host.prefabs.TryGetValue(path, out prefab) ? prefab : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject)) return Load(path) as T;
            string key = typeof(T).Name + ":" + path;
            Object found;
            if (cache.TryGetValue(key, out found)) return (T)found;
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                if (!File.Exists(file)) return null;
                found = new TextAsset { text = File.ReadAllText(file), name = Path.GetFileName(path) };
            }
            else
            {
                // art is not shipped: a blank placeholder named after the path's last part
                found = (Object)Activator.CreateInstance(typeof(T));
                found.name = path.Substring(path.LastIndexOf('/') + 1);
            }
            cache[key] = found;
            return (T)found;
        }
    }

    // kept in one file in the persistent data path
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
                return values;
            }
        }

        internal static void Reload() { values = null; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    // public fields, as Unity's serializer
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also writes public properties, which Unity's JsonUtility leaves out.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }
}
