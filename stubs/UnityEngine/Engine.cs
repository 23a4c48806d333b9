// Engine stand-in: the player loop (life cycle, frames, coroutines, destruction and scene loads),
// written for the game's scripts; not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class EngineScene
    {
        public string Name;
        public readonly List<GameObject> Roots = new List<GameObject>();
    }

    /// <summary>
    /// The engine's side of a run, driven by the player host: it loads the first scene, runs frames
    /// on simulated time and sends the scripts their messages.
    /// </summary>
    public static class Engine
    {
        private const BindingFlags MessageFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly List<Component> _live = new List<Component>();
        private static readonly List<Component> _pendingStart = new List<Component>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static EngineScene _activeScene;
        private static EngineScene _dontDestroyScene;
        private static string _pendingSceneName;
        private static AsyncOperation _pendingLoad;
        private static float _fixedAccumulator;

        /// <summary>
        /// Where Debug.Log lines and played clips go.
        /// </summary>
        public static TextWriter Output = Console.Out;

        /// <summary>
        /// The folder of the layout files (Resources and Scenes).
        /// </summary>
        public static string AssetsFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");

        /// <summary>
        /// The folder of the PlayerPrefs file: PLAYERPREFS_DIR, or a folder in the user's local
        /// application data.
        /// </summary>
        public static string PlayerPrefsFolder = DefaultPlayerPrefsFolder();

        internal static float Time;
        internal static float DeltaTime;
        internal static int Frame;

        /// <summary>
        /// How many scenes have been loaded since the start.
        /// </summary>
        public static int ScenesLoaded { get; private set; }

        public static string DefaultPlayerPrefsFolder()
        {
            string folder = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
            return string.IsNullOrEmpty(folder)
                ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityPlayer")
                : folder;
        }

        /// <summary>
        /// Forgets every scene, object, asset, input and saved value read so far.
        /// </summary>
        public static void Reset()
        {
            _live.Clear();
            _pendingStart.Clear();
            _coroutines.Clear();
            _destroyQueue.Clear();
            _pendingSceneName = null;
            _pendingLoad = null;
            _fixedAccumulator = 0;
            ScenesLoaded = 0;
            Time = 0;
            DeltaTime = 0;
            Frame = 0;
            _activeScene = new EngineScene { Name = "" };
            _dontDestroyScene = new EngineScene { Name = "DontDestroyOnLoad" };
            Application.targetFrameRate = -1;
            Resources.Clear();
            PlayerPrefs.Clear();
            Input.Clear();
            SimpleInput.Clear();
        }

        /// <summary>
        /// Loads the first scene of the build settings.
        /// </summary>
        public static void Boot()
        {
            LoadScene(Layout.FirstSceneName());
        }

        /// <summary>
        /// Each frame advances time by exactly one frame at the target rate, or 1/60 s when none is
        /// set, whereas Unity measures the real time that has elapsed.
        /// </summary>
        internal static float FrameTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);

        /// <summary>
        /// Runs one frame; input, when given, is handled at its start.
        /// </summary>
        public static void RunFrame(Action input = null)
        {
            Frame++;
            DeltaTime = FrameTime;
            Time += DeltaTime;

            if (input != null)
                Guard(input);

            RunStarts();
            _fixedAccumulator += DeltaTime;
            while (_fixedAccumulator >= UnityEngine.Time.fixedDeltaTime - 1e-6f)
            {
                _fixedAccumulator -= UnityEngine.Time.fixedDeltaTime;
                DeltaTime = UnityEngine.Time.fixedDeltaTime;
                SendToLive("FixedUpdate");
                Physics.Step(UnityEngine.Time.fixedDeltaTime);
            }
            DeltaTime = FrameTime;

            RunStarts();
            SendToLive("Update");
            RunCoroutines();
            SendToLive("LateUpdate");

            ProcessDestroyQueue();
            ProcessSceneLoad();
            Input.EndFrame();
            SimpleInput.EndFrame();
        }

        /// <summary>
        /// Runs frames for that much game time.
        /// </summary>
        public static void Run(float seconds)
        {
            float end = Time + seconds;
            while (Time < end - 1e-4f)
                RunFrame();
        }

        public static IEnumerable<GameObject> LoadedRoots() =>
            _activeScene.Roots.Concat(_dontDestroyScene.Roots).Where(root => !root._destroyed).ToList();

        /// <summary>
        /// The first active object with that name or path (a path may leave out its first parts;
        /// "(Clone)" may be left out of a name).
        /// </summary>
        public static GameObject Find(string nameOrPath)
        {
            List<GameObject> active = LoadedRoots().SelectMany(root => root.SelfAndDescendants()).Where(o => o.activeInHierarchy).ToList();
            return active.FirstOrDefault(o => Matches(o, nameOrPath, false)) ?? active.FirstOrDefault(o => Matches(o, nameOrPath, true));
        }

        private static bool Matches(GameObject gameObject, string nameOrPath, bool withoutClone)
        {
            string path = withoutClone ? gameObject.Path.Replace("(Clone)", "") : gameObject.Path;
            return path == nameOrPath || path.EndsWith("/" + nameOrPath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Rounded to what a screen shows, without the minus sign of a value that rounds to zero.
        /// </summary>
        internal static Vector3 Rounded(Vector3 value) =>
            new Vector3(MathF.Round(value.x, 2) + 0f, MathF.Round(value.y, 2) + 0f, MathF.Round(value.z, 2) + 0f);

        internal static void Log(string line) => Output.WriteLine(line);

        internal static void LogException(Exception exception)
        {
            if (exception is TargetInvocationException { InnerException: not null } wrapped)
                exception = wrapped.InnerException;
            string where = exception.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Log("[exception] " + exception.GetType().Name + ": " + exception.Message + (where != null ? " (" + where + ")" : ""));
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                LogException(exception);
            }
        }

        // ----- life cycle -----

        internal static void SendMessage(Component component, string message, params object[] args)
        {
            MethodInfo method = FindMessage(component.GetType(), message);
            if (method == null)
                return;
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
            }
            catch (Exception exception)
            {
                LogException(exception);
            }
        }

        /// <summary>
        /// The message method by name, from the script's own type up through its bases, private ones
        /// too: the most derived one wins, as a derived Awake hides the base one.
        /// </summary>
        internal static MethodInfo FindMessage(Type type, string message)
        {
            if (_messages.TryGetValue((type, message), out MethodInfo cached))
                return cached;
            MethodInfo found = null;
            for (Type current = type; current != null && current != typeof(MonoBehaviour) && current != typeof(Behaviour) && current != typeof(Component); current = current.BaseType)
            {
                found = current.GetMethods(MessageFlags).FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1 && !m.IsGenericMethod);
                if (found != null)
                    break;
            }
            _messages[(type, message)] = found;
            return found;
        }

        private static bool IsOn(Component component) =>
            !component._destroyed && component._gameObject.activeInHierarchy && (component is not Behaviour behaviour || behaviour.enabled);

        internal static void Activate(GameObject gameObject)
        {
            if (gameObject.IsAsset || !gameObject.activeInHierarchy)
                return;
            foreach (Component component in gameObject._components.ToList())
                Activate(component);
            foreach (Transform child in gameObject.transform._children.ToList())
            {
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject);
            }
        }

        internal static void Activate(Component component)
        {
            if (component._destroyed || !component._gameObject.activeInHierarchy)
                return;
            if (!component._awoken)
            {
                component._awoken = true;
                _live.Add(component);
                SendMessage(component, "Awake");
            }
            if (!component._enableCalled && IsOn(component))
            {
                component._enableCalled = true;
                SendMessage(component, "OnEnable");
                if (!component._started)
                    _pendingStart.Add(component);
            }
        }

        private static void Deactivate(GameObject gameObject)
        {
            foreach (Component component in gameObject._components.ToList())
                Disable(component);
            foreach (Transform child in gameObject.transform._children.ToList())
                Deactivate(child.gameObject);
            foreach (Coroutine coroutine in _coroutines)
            {
                if (coroutine.Owner._gameObject == gameObject)
                    coroutine.Done = true;
            }
        }

        private static void Disable(Component component)
        {
            if (!component._enableCalled)
                return;
            component._enableCalled = false;
            SendMessage(component, "OnDisable");
        }

        internal static void ActivationChanged(GameObject gameObject, bool wasActive)
        {
            if (gameObject.IsAsset || gameObject._destroyed)
                return;
            bool isActive = gameObject.activeInHierarchy;
            if (isActive && !wasActive)
                Activate(gameObject);
            else if (!isActive && wasActive)
                Deactivate(gameObject);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour.enabled)
                Activate(behaviour);
            else
                Disable(behaviour);
        }

        private static void RunStarts()
        {
            while (_pendingStart.Count > 0)
            {
                List<Component> pending = _pendingStart.ToList();
                _pendingStart.Clear();
                foreach (Component component in pending)
                {
                    if (component._started || !IsOn(component))
                        continue;
                    component._started = true;
                    SendMessage(component, "Start");
                }
            }
        }

        private static void SendToLive(string message)
        {
            foreach (Component component in _live.ToList())
            {
                if (component._started && IsOn(component))
                    SendMessage(component, message);
            }
        }

        // ----- coroutines -----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner._gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            Step(coroutine);
            if (!coroutine.Done)
                _coroutines.Add(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.Routine.MoveNext())
                {
                    coroutine.Done = true;
                    return;
                }
            }
            catch (Exception exception)
            {
                coroutine.Done = true;
                LogException(exception);
                return;
            }
            coroutine.Waiting = coroutine.Routine.Current;
            coroutine.ResumeFrame = Frame + 1;
            if (coroutine.Waiting is WaitForSeconds wait)
                coroutine.ResumeTime = Time + wait.Seconds;
        }

        private static bool IsReady(Coroutine coroutine)
        {
            switch (coroutine.Waiting)
            {
                case WaitForSeconds:
                    return Time >= coroutine.ResumeTime - 1e-5f;
                case AsyncOperation operation:
                    return operation.isDone;
                case Coroutine inner:
                    return inner.Done;
                default:
                    return Frame >= coroutine.ResumeFrame;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToList())
            {
                if (coroutine.Done || coroutine.Owner._destroyed)
                    coroutine.Done = true;
                else if (IsReady(coroutine))
                    Step(coroutine);
            }
            _coroutines.RemoveAll(c => c.Done);
        }

        // ----- destruction -----

        internal static void Destroy(Object obj)
        {
            if (obj is not null && !obj._destroyed && !_destroyQueue.Contains(obj))
                _destroyQueue.Add(obj);
        }

        private static void ProcessDestroyQueue()
        {
            while (_destroyQueue.Count > 0)
            {
                List<Object> queue = _destroyQueue.ToList();
                _destroyQueue.Clear();
                foreach (Object obj in queue)
                    DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
                return;
            if (obj is GameObject gameObject)
            {
                if (!gameObject.IsAsset && gameObject.activeInHierarchy)
                    Deactivate(gameObject);
                foreach (GameObject part in gameObject.SelfAndDescendants().ToList())
                {
                    foreach (Component component in part._components.ToList())
                    {
                        if (component._awoken)
                            SendMessage(component, "OnDestroy");
                        component._destroyed = true;
                        _live.Remove(component);
                    }
                    part._destroyed = true;
                }
                Transform parent = gameObject.transform.parent;
                if (parent is null)
                    gameObject._scene?.Roots.Remove(gameObject);
                else
                    parent._children.Remove(gameObject.transform);
            }
            else if (obj is Component component)
            {
                Disable(component);
                if (component._awoken)
                    SendMessage(component, "OnDestroy");
                component._destroyed = true;
                _live.Remove(component);
                component._gameObject.RemoveComponent(component);
            }
            else
            {
                obj._destroyed = true;
            }
            foreach (Coroutine coroutine in _coroutines.Where(c => c.Owner._destroyed))
                coroutine.Done = true;
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            // A child object is skipped silently here, whereas Unity logs a warning that
            // DontDestroyOnLoad works only for root objects.
            if (gameObject is null || gameObject.transform.parent is not null || gameObject._scene == _dontDestroyScene)
                return;
            gameObject._scene?.Roots.Remove(gameObject);
            _dontDestroyScene.Roots.Add(gameObject);
            foreach (GameObject moved in gameObject.SelfAndDescendants())
                moved._scene = _dontDestroyScene;
        }

        // ----- scenes -----

        internal static EngineScene ActiveScene => _activeScene;

        internal static AsyncOperation LoadSceneAsync(string sceneName)
        {
            _pendingSceneName = sceneName;
            _pendingLoad = new AsyncOperation();
            return _pendingLoad;
        }

        private static void ProcessSceneLoad()
        {
            if (_pendingSceneName == null)
                return;
            string sceneName = _pendingSceneName;
            AsyncOperation operation = _pendingLoad;
            _pendingSceneName = null;
            _pendingLoad = null;
            LoadScene(sceneName);
            operation.isDone = true;
        }

        private static void LoadScene(string sceneName)
        {
            foreach (GameObject root in _activeScene.Roots.ToList())
                DestroyNow(root);
            ProcessDestroyQueue();
            _activeScene = new EngineScene { Name = sceneName };
            ScenesLoaded++;
            List<GameObject> roots = Layout.LoadScene(sceneName, _activeScene);
            foreach (GameObject root in roots)
                Activate(root);
        }
    }
}
