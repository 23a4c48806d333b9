// Engine stand-in: objects, game objects, components and transforms, written for the game's
// scripts; not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. A destroyed object compares equal to null and is false
    /// as a bool, as the scripts expect.
    /// </summary>
    public class Object
    {
        private string _name = "";
        internal bool _destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static implicit operator bool(Object obj) => obj is not null && !obj._destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other is null && _destroyed;

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a game object or a component can be copied through this overload and the one
            // with a parent; anything else, a ScriptableObject included, throws ArgumentException
            // here, whereas Unity's Instantiate also clones ScriptableObjects.
            Transform source = SourceOf(original).transform;
            return Cloner.Instantiate(original, null, source.position, source.rotation, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            Transform source = SourceOf(original).transform;
            return Cloner.Instantiate(original, parent, source.localPosition, source.localRotation, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Cloner.Instantiate(original, null, position, rotation, true);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            Cloner.Instantiate(original, parent, position, rotation, true);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in Engine.LoadedRoots())
            {
                foreach (Component component in root.GetComponentsInChildren<Component>())
                {
                    if (component is T found)
                        return found;
                }
            }
            return null;
        }

        private static GameObject SourceOf(Object original) =>
            original as GameObject ?? (original as Component)?.gameObject ?? throw new ArgumentException("Only game objects and components can be instantiated here");
    }

    /// <summary>
    /// An object in a scene or a prefab: a transform, components and children.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal EngineScene _scene;
        private bool _activeSelf = true;

        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; }
        public GameObject gameObject => this;

        internal GameObject(string name, EngineScene scene)
        {
            this.name = name;
            _scene = scene;
            transform = new Transform();
            transform._gameObject = this;
            _components.Add(transform);
        }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => _activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal bool IsAsset => _scene == null;

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            Engine.ActivationChanged(this, wasActive);
        }

        internal void SetActiveRaw(bool value) => _activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = AddComponentRaw(type);
            if (!IsAsset && activeInHierarchy)
                Engine.Activate(component);
            return component;
        }

        internal Component AddComponentRaw(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type required in require.Types)
                {
                    if (GetComponent(required) == null)
                        AddComponentRaw(required);
                }
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = this;
            _components.Add(component);
            return component;
        }

        internal void RemoveComponent(Component component) => _components.Remove(component);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) =>
            _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => _components.Where(c => !c._destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) =>
            GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, bool includeInactive, List<T> found)
        {
            if (gameObject._destroyed || (!includeInactive && !gameObject.activeInHierarchy))
                return;
            found.AddRange(gameObject.GetComponents<T>());
            foreach (Transform child in gameObject.transform._children.ToList())
                Collect(child.gameObject, includeInactive, found);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform._children.ToList())
            {
                foreach (GameObject descendant in child.gameObject.SelfAndDescendants())
                    yield return descendant;
            }
        }

        internal string Path => transform.parent is null ? name : transform.parent.gameObject.Path + "/" + name;
    }

    /// <summary>
    /// Base of everything attached to a game object.
    /// </summary>
    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool _awoken;
        internal bool _started;
        internal bool _enableCalled;

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;

        public override string name
        {
            get => _gameObject.name;
            set => _gameObject.name = value;
        }

        public string tag
        {
            get => _gameObject.tag;
            set => _gameObject.tag = value;
        }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => _gameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public bool CompareTag(string tag) => _gameObject.CompareTag(tag);

        /// <summary>
        /// What a screen would show of this component, for the player host; null shows nothing.
        /// </summary>
        internal virtual string Describe() => null;
    }

    /// <summary>
    /// A component that can be switched on and off; messages reach it only while enabled.
    /// </summary>
    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (!_gameObject.IsAsset && _gameObject.activeInHierarchy)
                    Engine.EnabledChanged(this);
            }
        }
    }

    /// <summary>
    /// Base of the game's scripts; runs coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
                return null;
            }
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }
    }

    /// <summary>
    /// A data asset.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// Position and rotation, local to the parent and in the world; scale is always one.
    /// </summary>
    public sealed class Transform : Component, IEnumerable
    {
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition
        {
            get => _localPosition;
            set => _localPosition = value;
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set => _localRotation = value;
        }

        public Vector3 position
        {
            get => _parent is null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent is null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Transform parent
        {
            get => _parent;
            set => SetParent(value);
        }

        public int childCount => _children.Count;

        /// <summary>
        /// An index outside 0..childCount-1 throws ArgumentOutOfRangeException from the list here,
        /// where Unity throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) => _children[index];

        public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

        public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;

            if (_parent is null)
                gameObject._scene?.Roots.Remove(gameObject);
            else
                _parent._children.Remove(this);

            _parent = parent;
            if (parent is null)
            {
                gameObject._scene?.Roots.Add(gameObject);
            }
            else
            {
                parent._children.Add(this);
                foreach (GameObject moved in gameObject.SelfAndDescendants())
                    moved._scene = parent.gameObject._scene;
            }

            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }

            Engine.ActivationChanged(gameObject, wasActive);
        }

        internal void SetParentRaw(Transform parent)
        {
            _parent = parent;
            parent._children.Add(this);
        }

        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
    }
}
