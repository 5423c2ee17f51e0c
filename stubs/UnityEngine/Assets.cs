// Stand-in for the Unity engine's assets and services (Resources, TextAsset, Sprite, AudioClip,
// Material, PlayerPrefs, Debug, Time, Input, Gizmos, attributes). Resources are read from the
// Resources folder beside the game's assemblies; PlayerPrefs are kept in a file in the working
// folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>
    /// Its name is its path; its size is in world units.
    /// </summary>
    public class Sprite : Object
    {
        public Bounds bounds;

        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            bounds = new Bounds(Vector3.zero, size);
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class Material : Object
    {
    }

    public static class Resources
    {
        const float pixelsPerUnit = 100;
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// A TextAsset from path.txt or a Sprite from path.png (sized from the PNG's header); null
        /// when there is no such file.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (loaded.TryGetValue(typeof(T).Name + path, out var asset)) return asset as T;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt"))
            {
                asset = new TextAsset { name = path, text = File.ReadAllText(file + ".txt") };
            }
            else if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
            {
                var header = File.ReadAllBytes(file + ".png");
                int width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
                int height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
                asset = new Sprite(path, new Vector2(width / pixelsPerUnit, height / pixelsPerUnit));
            }
            loaded[typeof(T).Name + path] = asset;
            return asset as T;
        }
    }

    public static class PlayerPrefs
    {
        const string fileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values is null)
                {
                    values = File.Exists(fileName)
                        ? File.ReadAllLines(fileName).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(fileName, Values.Select(p => p.Key + "=" + p.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.output(message.ToString());
        public static void LogError(object message) => Engine.output("Error: " + message);
    }

    public static class Time
    {
        public static float deltaTime => 1 / 60f;
        internal static float time;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    /// <summary>
    /// Editor drawing: there is no editor here, so nothing is drawn.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }
}
