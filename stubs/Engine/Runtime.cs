// Stand-in for Unity's runtime statics: Time (advanced by the host's frames), Debug, Application (the data folder
// is a setting: UNITY_PERSISTENT_DATA_PATH or Engine.Reset's argument), Screen, Input (fed by the host),
// QualitySettings, Random, PlayerPrefs (kept in a file under the data folder).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        internal static void Reset() { time = 0; deltaTime = 0; }
        internal static void Advance(float dt) { deltaTime = dt; time += dt; }
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            // Messages go into Engine.Log with their prefix; Unity writes them to the console and
            // log file instead.
            Engine.Log.Add(kind + message);
        }
        public static void Log(object message) => Write("", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
    }

    public static class Application
    {
        public static string persistentDataPath { get; private set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>URLs the game asked to open, in order.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool QuitRequested { get; private set; }
        /// <summary>
        /// Only records the URL, and Quit only sets a flag; Unity opens the URL and Quit ends the
        /// player.
        /// </summary>
        public static void OpenURL(string url) => OpenedURLs.Add(url);
        public static void Quit() => QuitRequested = true;

        internal static void Reset(string dataPath)
        {
            persistentDataPath = dataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
                ?? Path.Combine(Path.GetTempPath(), "unity-stand-in-data");
            Directory.CreateDirectory(persistentDataPath);
            targetFrameRate = -1;
            OpenedURLs.Clear();
            QuitRequested = false;
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public static class Screen
    {
        /// <summary>
        /// Width and height are settable here for the host; in Unity they are read-only.
        /// </summary>
        public static int width { get; set; }
        public static int height { get; set; }
        public static ScreenOrientation orientation { get; set; }
        internal static void Reset() { width = 640; height = 1136; orientation = ScreenOrientation.Unknown; }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

    /// <summary>The host sets the pointer and keys; "down" and "up" last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;
        static readonly HashSet<int> _held = new HashSet<int>(), _down = new HashSet<int>(), _up = new HashSet<int>();
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>(), _keysHeld = new HashSet<KeyCode>();

        public static bool GetMouseButton(int b) => _held.Contains(b);
        public static bool GetMouseButtonUp(int b) => _up.Contains(b);
        public static bool GetKeyDown(KeyCode k) => _keysDown.Contains(k);
        public static bool anyKey => _held.Count > 0 || _keysHeld.Count > 0;

        // host side
        public static void PressMouse(int button, Vector3 at) { mousePosition = at; _held.Add(button); _down.Add(button); }
        public static void ReleaseMouse(int button) { _held.Remove(button); _up.Add(button); }
        public static void PressKey(KeyCode k) { _keysDown.Add(k); _keysHeld.Add(k); }
        internal static void EndFrame() { _down.Clear(); _up.Clear(); _keysDown.Clear(); }
        internal static void Reset() { _held.Clear(); EndFrame(); _keysHeld.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with zero on load, so runs repeat; Unity seeds at random on startup.
        /// </summary>
        static System.Random _rng = new System.Random(0);
        public static void InitState(int seed) => _rng = new System.Random(seed);
        public static float value => (float)(_rng.Next(0, 16777217) / 16777216.0);
        public static int Range(int min, int max) => max <= min ? min : _rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints = new Dictionary<string, int>();
        }
        static Store _store = new Store();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Reload()
        {
            _store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
        }
        static void Write() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(_store));

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => _store.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        /// <summary>
        /// Writes the file at once on each change; Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        public static void SetInt(string key, int value) { if (_store.Ints.TryGetValue(key, out var held) && held == value) return; _store.Ints[key] = value; Write(); }
        public static void DeleteAll() { _store = new Store(); Write(); }
        public static void Save() => Write();
        /// <summary>Every key now held, for a host that reads what was saved.</summary>
        public static IEnumerable<string> Keys => _store.Ints.Keys;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }
}
