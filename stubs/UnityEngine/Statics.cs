// Stand-in for Unity's Time, Input, Debug, Screen, Cursor, PlayerPrefs, Application, SceneManager
// and attributes (Unity is the host engine and is not rebuilt here). Host.Step sets the time and
// the input; what Debug.Log prints goes to Host.Output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Alpha1, Alpha2, Alpha3, B, C, E, F, G, H, I, O, Q, R, T, Y, Z }

    /// <summary>Keys and buttons are held by name in Host.Held; a KeyCode names its key ("g", "1").</summary>
    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        static string Name(KeyCode key)
        {
            string name = key.ToString();
            return name.StartsWith("Alpha") ? name.Substring(5) : name.ToLowerInvariant();
        }

        public static bool GetKey(string name) { return Host.Held.Contains(name); }
        public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        public static bool GetKeyUp(string name) { return up.Contains(name); }
        public static bool GetButton(string name) { return GetKey(name); }
        public static bool GetButtonDown(string name) { return GetKeyDown(name); }

        public static float GetAxis(string name)
        {
            return Host.Axes.TryGetValue(name, out float value) ? value : 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Output.Add(message?.ToString() ?? "Null"); }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key) { return floats.TryGetValue(key, out float value) ? value : 0; }
        public static void SetFloat(string key, float value) { floats[key] = value; }
    }

    public static class Application
    {
        public static void Quit() { Host.QuitRequested = true; }
        public static void LoadLevel(string name) { Host.sceneToLoad = name; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type type) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Host.sceneToLoad = sceneName; }
    }
}
