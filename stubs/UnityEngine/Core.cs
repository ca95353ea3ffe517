/*
 * Stand-in for the Unity engine's plain types and services: vectors, colours, Time, Screen,
 * Input, Application, Debug, PlayerPrefs (kept in a file), JsonUtility, ScriptableObject, scene
 * loading, analytics and the Inspector attributes. The host sets Screen, Input.mousePosition and
 * Application's reachability and platform.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped in this stub. Unity's RangeAttribute keeps them in its min and
        /// max fields for the Inspector slider.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute
    {
    }

    public static class Time
    {
        public static float time
        {
            // Game time here is the frame count times a fixed Player.FrameTime, and deltaTime
            // below is that same fixed step. In Unity both follow measured frame times.
            get { return Player.frameCount * Player.FrameTime; }
        }

        public static float deltaTime
        {
            get { return Player.FrameTime; }
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    /// <summary>
    /// Kept in the file that the environment variable PLAYERPREFS_FILE names (playerprefs.txt in
    /// the working folder by default), one key=value a line, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string loadedPath;
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
                if (path != loadedPath)
                {
                    loadedPath = path;
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // Each change rewrites the whole file at once. Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            File.WriteAllLines(loadedPath, values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        /// <summary>Sets each public field that the JSON object names; enums by name or number.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            foreach (KeyValuePair<string, JsonNode> property in JsonNode.Parse(json).AsObject())
            {
                // A key that names no public field leaves field null, so SetValue throws in this
                // stub, where Unity's JsonUtility skips unknown keys.
                var field = objectToOverwrite.GetType().GetField(property.Key);
                field.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType, Options));
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T { name = typeof(T).Name };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Player.pendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Stand-in for the analytics service: prints each event.</summary>
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics: " + customEventName + " " + string.Join(", ", eventData.Select(pair => pair.Key + "=" + pair.Value)));
        }
    }
}
