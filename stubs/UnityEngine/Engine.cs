// Stand-in for the Unity 4 engine (UnityEngine): application, levels, prefs, input, time, screen, log and the
// immediate GUI, as the scripts call them. Not the engine: the host's part (Host.cs) sets input and steps frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Static classes hold state that the scripts read and the host sets: prefs kept in a
    /// dictionary, touches, keys, buttons, time, screen size and logged errors.
    /// </summary>
    public static class Application
    {
        internal static int level;
        public static bool quit;
        public static string lastURL;
        public static int loadedLevel { get { return level; } }
        public static string loadedLevelName { get { return level < Host.levels.Length ? Host.levels[level] : ""; } }
        public static int levelCount { get { return Host.levels.Length; } }
        // The load happens at the end of the frame, as in the engine.
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Host.levels.Length) { Debug.LogError("Level " + index + " couldn't be loaded: not in the build."); return; }
            Host.pendingLevel = index;
        }
        public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Host.levels, name)); }
        /// <summary>
        /// Quit and OpenURL only record the call in quit and lastURL, unlike Unity, which exits the
        /// player or opens the link.
        /// </summary>
        public static void Quit() { quit = true; }
        public static void OpenURL(string url) { lastURL = url; }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int v) { values[key] = v; }
        public static void SetFloat(string key, float v) { values[key] = v; }
        public static void SetString(string key, string v) { values[key] = v ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int d) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : d; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float d) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : d; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string d) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : d; }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Saves nothing, so values stay in memory only, unlike Unity, which writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
        public float deltaTime;
        public int tapCount;
    }

    public enum KeyCode { None = 0, Escape = 27, Space = 32 }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttons = new HashSet<string>();
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetButtonDown(string name) { return buttons.Contains(name); }
    }

    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static int frameCount { get { return Host.frame; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 960;
        public static int height { get; private set; } = 640;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class Debug
    {
        public static bool echo = true;
        public static readonly List<string> errors = new List<string>();
        public static void Log(object message) { if (echo) Console.WriteLine(message); }
        public static void LogError(object message) { errors.Add(message + ""); Console.Error.WriteLine(message); }
    }

    public static class SystemInfo { public static string deviceModel { get { return Environment.MachineName; } } }

    public static class AndroidJNI { public static int AttachCurrentThread() { return 0; } }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    // Immediate GUI: nothing is drawn; a button answers a touch that begins on it (GUI rects count y from the top).
    public static class GUI
    {
        public static Color color = Color.white;
        public static readonly List<Texture> drawn = new List<Texture>();
        public static bool Button(Rect r, string text)
        {
            foreach (Touch t in Input.current)
                if (t.phase == TouchPhase.Began && r.Contains(new Vector3(t.position.x, Screen.height - t.position.y, 0))) return true;
            return false;
        }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float imageAspect) { drawn.Add(image); }
    }

    public static class GUIUtility
    {
        public static float rotation;
        /// <summary>
        /// Only adds the angle to rotation and ignores the pivot, whereas Unity changes GUI.matrix.
        /// </summary>
        public static void RotateAroundPivot(float angle, Vector2 pivot) { rotation += angle; }
    }
}
