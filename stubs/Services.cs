// Stand-in for the engine's settings and services (Unity 4): PlayerPrefs kept in memory, the loaded
// level, the screen, the quality level, time, the console and the editor-only attributes and gizmos.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity saves PlayerPrefs to disk and also holds strings; this stub keeps ints and floats in
    /// memory only.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Application
    {
        /// <summary>
        /// The scenes of the build, by index; the host names them so that LoadLevel(string) finds its index.
        /// </summary>
        public static string[] levels = new string[0];

        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(int index)
        {
            Engine.RequestLevel(index, index >= 0 && index < levels.Length ? levels[index] : "");
        }

        public static void LoadLevel(string name) { Engine.RequestLevel(Array.IndexOf(levels, name), name); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed and writable here; Unity reports the real screen size through read-only
        /// properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = index; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Unity draws these lines in the editor's Scene view; here they draw nothing.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
