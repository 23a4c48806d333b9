// Engine stand-in: serialized fields, Instantiate's copy, and the JSON layout files that stand in
// for prefabs, data assets and scenes; written for the game's scripts, not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The fields the engine serializes: public ones and [SerializeField] ones, base classes'
    /// private ones included, as Unity's serializer takes them.
    /// </summary>
    internal static class SerializedFields
    {
        private static readonly Dictionary<Type, FieldInfo[]> _cache = new Dictionary<Type, FieldInfo[]>();

        public static FieldInfo[] Of(Type type)
        {
            if (_cache.TryGetValue(type, out FieldInfo[] cached))
                return cached;
            var fields = new List<FieldInfo>();
            for (Type current = type; current != null && current != typeof(object) && current != typeof(Object) && current != typeof(Component) && current != typeof(MonoBehaviour) && current != typeof(ScriptableObject); current = current.BaseType)
            {
                // Base classes' fields come first, as Unity writes them.
                int insertAt = 0;
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                        continue;
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        fields.Insert(insertAt++, field);
                }
            }
            return _cache[type] = fields.ToArray();
        }

        /// <summary>
        /// A field by the name a layout or a caller gives: the field itself, a [field:
        /// SerializeField] property's backing field, or an engine field kept as _name.
        /// </summary>
        public static FieldInfo Find(Type type, string name) =>
            Of(type).FirstOrDefault(f => f.Name == name)
            ?? Of(type).FirstOrDefault(f => f.Name == "<" + name + ">k__BackingField")
            ?? Of(type).FirstOrDefault(f => f.Name == "_" + name);

        public static bool IsSerializableClass(Type type) =>
            type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(type);
    }

    /// <summary>
    /// Instantiate: copies a hierarchy and each component's serialized fields; references inside
    /// the copied hierarchy point at the copies.
    /// </summary>
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        public static T Instantiate<T>(T original, Transform parent, Vector3 position, Quaternion rotation, bool worldSpace) where T : Object
        {
            // Only a GameObject or a Component original is copied here; Unity's Instantiate also
            // clones other Objects, such as a ScriptableObject, on their own.
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            EngineScene scene = parent is not null ? parent.gameObject._scene : Engine.ActiveScene;
            GameObject copy = CopyTree(source, scene, map);
            copy.name = source.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && p.Key is not Transform).ToList())
                CopyFields(pair.Key, pair.Value, map);

            if (parent is not null)
                copy.transform.SetParentRaw(parent);
            else
                scene?.Roots.Add(copy);
            if (worldSpace)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            else
            {
                copy.transform.localPosition = position;
                copy.transform.localRotation = rotation;
            }

            Engine.Activate(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, EngineScene scene, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, scene) { tag = source.tag, layer = source.layer };
            copy.SetActiveRaw(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source._components.Where(c => c is not Transform && !c._destroyed))
            {
                var componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
                componentCopy._gameObject = copy;
                copy._components.Add(componentCopy);
                map[component] = componentCopy;
            }
            foreach (Transform child in source.transform._children.Where(c => !c._destroyed))
                CopyTree(child.gameObject, scene, map).transform.SetParentRaw(copy.transform);
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in SerializedFields.Of(source.GetType()))
            {
                object value = Copy(field.GetValue(source), field.FieldType, map);
                if (value != Skip)
                    field.SetValue(target, value);
            }
        }

        private static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            // A null field stays null in the copy whatever its type, while Unity's serializer
            // gives a null field of a [Serializable] class type a new instance.
            if (value is null)
                return null;
            if (value is Object obj)
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            if (type.IsValueType || value is string)
                return value;
            if (value is Array array)
            {
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element, array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Copy(array.GetValue(i), element, map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(Copy(item, element, map));
                return copy;
            }
            if (SerializedFields.IsSerializableClass(value.GetType()))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                CopyFields(value, copy, map);
                return copy;
            }
            return Skip;
        }
    }

    /// <summary>
    /// Reads the JSON layout files: Assets/Resources/&lt;path&gt;.json (a prefab's object tree or a
    /// data asset with its type) and Assets/Scenes/&lt;name&gt;.json (a scene's objects).
    /// </summary>
    internal static class Layout
    {
        private static Dictionary<string, Type> _types;

        public static string FirstSceneName()
        {
            JObject settings = JObject.Parse(File.ReadAllText(Path.Combine(Engine.AssetsFolder, "Scenes", "BuildSettings.json")));
            return settings["scenes"][0].Value<string>();
        }

        public static List<GameObject> LoadScene(string sceneName, EngineScene scene)
        {
            string file = Path.Combine(Engine.AssetsFolder, "Scenes", sceneName + ".json");
            if (!File.Exists(file))
                throw new InvalidOperationException("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
            var reader = new Reader(scene);
            JObject layout = JObject.Parse(File.ReadAllText(file));
            List<GameObject> roots = ((JArray)layout["objects"]).Select(node => reader.CreateTree((JObject)node, null)).ToList();
            scene.Roots.AddRange(roots);
            reader.Bind();
            return roots;
        }

        /// <summary>
        /// A prefab (a GameObject, not in any scene) or a data asset; null when no file is there.
        /// </summary>
        public static Object LoadResource(string path)
        {
            string file = Path.Combine(Engine.AssetsFolder, "Resources", path + ".json");
            if (!File.Exists(file))
                return null;
            JObject node = JObject.Parse(File.ReadAllText(file));
            var reader = new Reader(null);
            if (node["type"] != null)
            {
                Object asset = reader.CreateAsset(node);
                asset.name = Path.GetFileName(path);
                reader.Bind();
                return asset;
            }
            GameObject root = reader.CreateTree(node, null);
            reader.Bind();
            return root;
        }

        public static Type FindType(string name)
        {
            if (_types == null)
            {
                Assembly.Load(new AssemblyName("Assembly-CSharp"));
                _types = new Dictionary<string, Type>();
                foreach (Type type in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name is "Assembly-CSharp" or "UnityEngine").SelectMany(a => a.GetTypes()))
                {
                    _types[type.FullName] = type;
                    _types.TryAdd(type.Name, type);
                }
            }
            return _types.TryGetValue(name, out Type found) ? found : throw new InvalidOperationException("Layout names an unknown type '" + name + "'");
        }

        private sealed class Reader
        {
            private readonly EngineScene _scene;
            private readonly List<GameObject> _roots = new List<GameObject>();
            private readonly List<(object target, JObject fields)> _bindings = new List<(object, JObject)>();

            public Reader(EngineScene scene)
            {
                _scene = scene;
            }

            public GameObject CreateTree(JObject node, Transform parent)
            {
                var gameObject = new GameObject(node.Value<string>("name"), _scene)
                {
                    tag = node.Value<string>("tag") ?? "Untagged",
                    layer = node.Value<int?>("layer") ?? 0
                };
                gameObject.SetActiveRaw(node.Value<bool?>("active") ?? true);
                if (node["position"] is JArray position)
                    gameObject.transform.localPosition = ToVector3(position);
                if (node["rotation"] is JArray rotation)
                    gameObject.transform.localRotation = Quaternion.Euler(ToVector3(rotation));
                if (parent is null)
                    _roots.Add(gameObject);
                else
                    gameObject.transform.SetParentRaw(parent);

                foreach (JObject entry in node["components"]?.Cast<JObject>() ?? Enumerable.Empty<JObject>())
                {
                    Type type = FindType(entry.Value<string>("type"));
                    // A component that [RequireComponent] added is the one the entry fills.
                    Component component = type == typeof(Transform)
                        ? gameObject.transform
                        : gameObject.GetComponents<Component>().FirstOrDefault(c => c.GetType() == type && !_bindings.Any(b => ReferenceEquals(b.target, c))) ?? gameObject.AddComponentRaw(type);
                    _bindings.Add((component, entry));
                }
                foreach (JObject child in node["children"]?.Cast<JObject>() ?? Enumerable.Empty<JObject>())
                    CreateTree(child, gameObject.transform);
                return gameObject;
            }

            public Object CreateAsset(JObject node)
            {
                Object asset = NewAsset(node);
                _bindings.Add((asset, node));
                return asset;
            }

            private static Object NewAsset(JObject node)
            {
                Type type = FindType(node.Value<string>("type"));
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = type.Name;
                return asset;
            }

            /// <summary>
            /// Sets the fields once every object of the file stands, so references can point
            /// anywhere in it.
            /// </summary>
            public void Bind()
            {
                for (int i = 0; i < _bindings.Count; i++)
                {
                    (object target, JObject fields) = _bindings[i];
                    SetFields(target, fields);
                }
            }

            private void SetFields(object target, JObject fields)
            {
                foreach (JProperty property in fields.Properties().Where(p => p.Name != "type"))
                {
                    FieldInfo field = SerializedFields.Find(target.GetType(), property.Name)
                        ?? throw new InvalidOperationException(target.GetType().Name + " has no serialized field '" + property.Name + "'");
                    field.SetValue(target, Convert(property.Value, field.FieldType));
                }
            }

            private object Convert(JToken token, Type type)
            {
                // A JSON null gives null for every field type here, while Unity fills a field of a
                // [Serializable] class type with a new instance rather than leaving it null.
                if (token.Type == JTokenType.Null)
                    return null;
                if (type == typeof(Vector3))
                    return ToVector3((JArray)token);
                if (type == typeof(Vector2))
                    return new Vector2(token[0].Value<float>(), token[1].Value<float>());
                if (type == typeof(Quaternion))
                    return Quaternion.Euler(ToVector3((JArray)token));
                if (type == typeof(LayerMask))
                    return new LayerMask { value = token.Value<int>() };
                if (type.IsEnum)
                    return token.Type == JTokenType.String ? Enum.Parse(type, token.Value<string>()) : Enum.ToObject(type, token.Value<int>());
                if (typeof(Object).IsAssignableFrom(type))
                    return ToObject(token, type);
                if (type.IsArray)
                {
                    Type element = type.GetElementType();
                    var items = (JArray)token;
                    Array array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        array.SetValue(Convert(items[i], element), i);
                    return array;
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Type element = type.GetGenericArguments()[0];
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (JToken item in (JArray)token)
                        list.Add(Convert(item, element));
                    return list;
                }
                if (SerializedFields.IsSerializableClass(type))
                {
                    // Field initializers run where the class has a parameterless constructor.
                    object value = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
                    SetFields(value, (JObject)token);
                    return value;
                }
                return token.ToObject(type);
            }

            private Object ToObject(JToken token, Type type)
            {
                if (token.Type == JTokenType.String)
                    return Resources.Placeholder(type, token.Value<string>());
                var node = (JObject)token;
                if (node["ref"] != null)
                    return Pick(FindPath(node.Value<string>("ref")), type);
                if (node["resource"] != null)
                    return Pick(Resources.Load(node.Value<string>("resource"), typeof(Object)), type);
                Object asset = NewAsset(node);
                SetFields(asset, node);
                return asset;
            }

            private GameObject FindPath(string path)
            {
                string[] parts = path.Split('/');
                GameObject current = _roots.FirstOrDefault(r => r.name == parts[0]);
                foreach (string part in parts.Skip(1))
                    current = current?.transform._children.Select(c => c.gameObject).FirstOrDefault(c => c.name == part);
                return current ?? throw new InvalidOperationException("Layout reference '" + path + "' names no object");
            }

            private static Object Pick(Object found, Type type)
            {
                if (found is null || type.IsInstanceOfType(found))
                    return found;
                if (found is GameObject gameObject && typeof(Component).IsAssignableFrom(type))
                    return gameObject.GetComponent(type) ?? throw new InvalidOperationException(gameObject.name + " has no " + type.Name);
                throw new InvalidOperationException(found.name + " is not a " + type.Name);
            }

            private static Vector3 ToVector3(JArray values) =>
                new Vector3(values[0].Value<float>(), values[1].Value<float>(), values[2].Value<float>());
        }
    }
}
