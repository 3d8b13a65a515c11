// Stand-in for the game engine's services (UnityEngine, UnityEngine.UI,
// UnityEngine.SceneManagement): time, saved prefs, input, the log, animation, sound, the camera,
// the UI widgets, resources, scene loading and the script attributes. A plain host, not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>Kept in memory for the run; a missing key reads as 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static float GetFloat(string key) => floats.TryGetValue(key, out var v) ? v : 0;
        public static void SetFloat(string key, float value) => floats[key] = value;

        public static void DeleteAll()
        {
            ints.Clear();
            floats.Clear();
        }
    }

    /// <summary>The axes and the device's tilt, set by the host.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration { get; set; }
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void Clear()
        {
            axes.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Keeps the parameters that the scripts set, so that they can be read back.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetBool(string name, bool value) => bools[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    /// <summary>Plays no sound; it keeps whether it plays.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Renders nothing.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Resources
    {
        /// <summary>
        /// Reads a prefab shipped in the build output's Resources folder, in the engine's text form,
        /// as a template GameObject with the prefab's name and tag; null where there is none.
        /// </summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            var lines = File.ReadAllLines(file).Select(l => l.Trim()).ToList();
            string Field(string key) => lines.FirstOrDefault(l => l.StartsWith(key + ":"))?.Substring(key.Length + 1).Trim();
            return new GameObject(Field("m_Name"), false) { tag = Field("m_TagString") ?? "Untagged" };
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float v;
        public float value { get => v; set => v = Math.Clamp(value, 0f, 1f); }
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    /// <summary>Loads nothing itself: it keeps the scene asked for until the host has built it (-1 for none).</summary>
    public static class SceneManager
    {
        static Scene active = new Scene(-1);
        public static int requested { get; private set; } = -1;
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
        public static Scene GetActiveScene() => active;

        /// <summary>Called by the host once it has built the scene with this index (-1: none).</summary>
        public static void Loaded(int buildIndex)
        {
            active = new Scene(buildIndex);
            requested = -1;
        }
    }
}
