// Stand-in for UnityEngine's Debug, Time, Screen, Application, PlayerPrefs, JsonUtility, Input, the
// yield instructions and the inspector attributes: plain working versions of the members called.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Belongs to the stand-in: what the game logged, for the host to print.</summary>
        public static readonly List<string> messages = new List<string>();
        public static void Log(object message) => messages.Add(message?.ToString());
        public static void LogException(Exception exception) => messages.Add("EXCEPTION " + exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace?.Split('\n')[0].Trim());
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.step;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        /// <summary>The host and tests may point it elsewhere (a stand-in setter).</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-game");
    }

    /// <summary>Keeps its keys in one file under Application.persistentDataPath, read and written on every call.</summary>
    public static class PlayerPrefs
    {
        private static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Read() =>
            File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        private static void Write(Dictionary<string, string> keys)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(file, JsonSerializer.Serialize(keys));
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> keys = Read();
            keys[key] = value;
            Write(keys);
        }

        public static void DeleteAll() => Write(new Dictionary<string, string>());
    }

    /// <summary>
    /// Writes and reads an object's serialized fields (public or [SerializeField]) as a JSON object;
    /// a primitive has none, so it gives "{}".
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        private static IEnumerable<FieldInfo> Fields(object obj) => obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));

        public static string ToJson(object obj) => JsonSerializer.Serialize(Fields(obj).ToDictionary(f => f.Name, f => f.GetValue(obj)), options);

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using JsonDocument read = JsonDocument.Parse(json);
            foreach (FieldInfo f in Fields(objectToOverwrite))
                if (read.RootElement.TryGetProperty(f.Name, out JsonElement value))
                    f.SetValue(objectToOverwrite, value.Deserialize(f.FieldType, options));
        }
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        /// <summary>Belongs to the stand-in: the host moves the on-screen joystick.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }
}
