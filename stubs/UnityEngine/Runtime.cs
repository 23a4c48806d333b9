// Engine stand-in: time, logging, attributes, coroutines, scenes, resources, PlayerPrefs and
// JsonUtility, written for the game's scripts; not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => Engine.Time;
        public static float deltaTime => Engine.DeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        /// <summary>
        /// Warnings and errors become plain log lines with a "[warning] " or "[error] " prefix in
        /// this stub, unlike Unity, which logs them with their own log type and adds no text.
        /// </summary>
        public static void LogWarning(object message) => Engine.Log("[warning] " + message);
        public static void LogError(object message) => Engine.Log("[error] " + message);
        public static void LogException(Exception exception) => Engine.LogException(exception);
    }

    /// <summary>
    /// Editor drawing: nothing is drawn in a built game.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public sealed class SerializeField : Attribute
    {
    }

    public class PropertyAttribute : Attribute
    {
    }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The header text is dropped in this stub, unlike Unity, which keeps it in the attribute's
        /// header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The bounds are dropped in this stub, unlike Unity, which keeps them in the attribute's
        /// min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(params Type[] types)
        {
            Types = types;
        }

        public Type[] Types { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly System.Collections.IEnumerator Routine;
        internal object Waiting;
        internal int ResumeFrame;
        internal float ResumeTime;
        internal bool Done;

        internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        private static readonly Dictionary<(Type, string), Object> _placeholders = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (!_loaded.TryGetValue(path, out Object asset))
                _loaded[path] = asset = Layout.LoadResource(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Engine.AssetsFolder, "Resources", path);
            if (!Directory.Exists(folder))
                return new T[0];
            return Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories)
                .OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => Path.Combine(path, Path.GetRelativePath(folder, file)[..^".json".Length]).Replace('\\', '/'))
                .Select(Load<T>)
                .Where(asset => asset != null)
                .ToArray();
        }

        /// <summary>
        /// A blank art placeholder (a sprite, clip or mixer) with that name, one per name.
        /// </summary>
        internal static Object Placeholder(Type type, string name)
        {
            if (!_placeholders.TryGetValue((type, name), out Object placeholder))
            {
                placeholder = (Object)Activator.CreateInstance(type, true);
                placeholder.name = name;
                _placeholders[(type, name)] = placeholder;
            }
            return placeholder;
        }

        internal static IEnumerable<T> Placeholders<T>() => _placeholders.Values.OfType<T>();

        internal static void Clear()
        {
            _loaded.Clear();
            _placeholders.Clear();
        }
    }

    /// <summary>
    /// Saved strings, kept in PlayerPrefs.json in Engine.PlayerPrefsFolder so they outlive a run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath => Path.Combine(Engine.PlayerPrefsFolder, "PlayerPrefs.json");

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, string>()
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static string GetString(string key) => GetString(key, "");

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            // Each SetString writes the whole file at once in this stub, unlike Unity, which holds
            // changes in memory until Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.PlayerPrefsFolder);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        internal static void Clear() => _values = null;
    }

    /// <summary>
    /// JSON of public and [SerializeField] fields (no properties), enums as numbers; objects are
    /// made without running a constructor.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver()
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint) =>
            obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, _settings);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type) =>
            string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, type, _settings);

        private sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                SerializedFields.Of(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (!objectType.IsValueType)
                {
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }
        }
    }

    /// <summary>
    /// Only three keys exist in this stub, unlike Unity's full key list, so the host sends most
    /// other names given to press or hold to SimpleInput as buttons.
    /// </summary>
    public enum KeyCode
    {
        None,
        Space,
        LeftShift
    }

    /// <summary>
    /// Keyboard and mouse, fed by the player host: keys pressed for a frame or held; the axes stay
    /// at rest (the game reads its axes from SimpleInput).
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> _down = new HashSet<KeyCode>();

        /// <summary>
        /// Both axis reads give 0 for any name in this stub, unlike Unity, which returns the
        /// configured axis value and throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => 0;
        public static float GetAxisRaw(string axisName) => 0;
        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);
        public static bool GetKey(KeyCode key) => _held.Contains(key) || _down.Contains(key);

        public static void PressKey(KeyCode key) => _down.Add(key);

        public static void HoldKey(KeyCode key, bool held)
        {
            if (held)
                _held.Add(key);
            else
                _held.Remove(key);
        }

        internal static void EndFrame() => _down.Clear();

        internal static void Clear()
        {
            _held.Clear();
            _down.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The load completes at the end of the frame: the old scene's objects (but those kept by
        /// DontDestroyOnLoad) are destroyed and the new scene's objects stand.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadSceneAsync(sceneName);
    }
}
