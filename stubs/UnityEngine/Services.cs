// Stand-in for the Unity engine's services: Time, Input, Screen, QualitySettings, Debug, Application, PlayerPrefs, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// These are fixed values here, whatever the display. Unity reports the real screen.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
        public static float dpi { get { return 480; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public static class QualitySettings
    {
        static int level = 5;

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index)
        {
            level = index;
            Debug.Log("quality level " + index);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception, Object context = null)
        {
            var trace = (exception.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + " " + trace);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static string identifier { get { return "com.example.carstunts"; } }
        public static string productName { get { return "Car Stunts"; } }
        public static int loadedLevel { get { return Array.IndexOf(Engine.build_list, Engine.scene_name); } }
        public static string loadedLevelName { get { return Engine.scene_name; } }

        /// <summary>
        /// Only logs the URL here; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open URL " + url); }

        public static void Quit()
        {
            Debug.Log("quit");
            Engine.quit = true;
        }

        public static void LoadLevel(string name) { Engine.load_later(name); }
    }

    // Ints and strings, kept in PlayerPrefs.json in persistentDataPath by Save and read at start.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void load()
        {
            prefs.Clear();
            if (!File.Exists(file))
                return;
            foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                prefs[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
        }

        public static int GetInt(string key) { return prefs.TryGetValue(key, out var value) && value is int i ? i : 0; }

        public static void SetInt(string key, int value) { prefs[key] = value; }

        public static void SetString(string key, string value) { prefs[key] = value; }

        public static string GetString(string key) { return prefs.TryGetValue(key, out var value) && value is string s ? s : ""; }

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }

        /// <summary>
        /// Prefs reach the disk here only through Save. Unity also writes them when the application
        /// quits.
        /// </summary>
        public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(prefs)); }
    }

    // The public fields of a class; malformed text throws ArgumentException.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json also writes public properties and skips private fields marked
        /// SerializeField, the reverse of Unity's JsonUtility.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }

        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException(e.Message, e); }
        }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }
}
