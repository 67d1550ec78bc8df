// Stand-in for the Unity engine's value types and static services (Vector3, Time, Input,
// PlayerPrefs, Resources, GUI, Debug, ...): only the members the game's scripts and the example use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// This gives the all-zero struct, whereas Unity's identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>Game time, advanced by Engine.Frame.</summary>
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// This is the same as game time here; in Unity this clock follows real time, apart from
        /// the frame clock and time scale.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
    }

    public static class Application
    {
        /// <summary>
        /// It starts at 60 here; Unity's default is -1, meaning the platform's own rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = 60;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads Resources/&lt;path&gt;.json beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
    }

    /// <summary>Touches come from Engine.QueueTouch.</summary>
    public static class Input
    {
        internal static int queued;
        internal static bool touching;

        public static int touchCount { get { return touching ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            // The index is ignored and the phase is always Began; Unity throws for an index
            // outside the current touches and reports each touch's real phase.
            return new Touch { phase = TouchPhase.Began };
        }
    }

    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();

        /// <summary>The labels drawn in the last frame.</summary>
        public static IReadOnlyList<string> Labels { get { return labels; } }

        public static void Label(Rect position, string text)
        {
            labels.Add(text);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
