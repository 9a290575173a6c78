// Stand-in for the Unity player loop, and the host-facing part that the example and the tests use to play
// the engine's role: begin a run from an empty world, build prefabs and scenes, run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly HashSet<GameObject> _registered = new HashSet<GameObject>();
        static readonly List<Behaviour> _startQueue = new List<Behaviour>();
        static readonly List<Object> _destroyQueue = new List<Object>();
        static readonly List<(Object obj, float at)> _timedDestroys = new List<(Object, float)>();
        static readonly List<Invocation> _invokes = new List<Invocation>();
        static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static string _pendingScene;
        static readonly List<Action> _nextFrame = new List<Action>();

        /// <summary>Runs the action on the main thread at the next frame, as a plug-in's callback arrives.</summary>
        public static void NextFrame(Action action) => _nextFrame.Add(action);

        /// <summary>Seconds each frame lasts when the host runs frames.</summary>
        public static float FrameTime = 1f / 60f;
        internal static bool CreatingAssets;
        /// <summary>Every message Debug.Log, LogWarning and LogError printed this run, in order.</summary>
        public static readonly List<string> Log = new List<string>();

        class Invocation { public MonoBehaviour Target; public string Method; public float At; }

        /// <summary>Begins a run from an empty world: every object, queue, timer, registered prefab and scene is
        /// dropped, and the saved data is read again from dataPath (or the default folder).</summary>
        public static void Reset(string dataPath = null)
        {
            _objects.Clear(); _registered.Clear(); _startQueue.Clear(); _destroyQueue.Clear(); _timedDestroys.Clear();
            _invokes.Clear(); _sceneBuilders.Clear(); _nextFrame.Clear(); FrameTime = 1f / 60f; _pendingScene = null; Log.Clear();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Application.Reset(dataPath);
            PlayerPrefs.Reload();
            Screen.Reset();
            Camera.ResetMain();
            UnityEngine.EventSystems.EventSystem.current = null;
            Random.InitState(0);
            AudioListener.volume = 1f;
            AndroidJavaObject.Calls.Clear();
        }

        /// <summary>Builds prefabs and assets: objects made inside are not in the scene (no Awake, no Update) until
        /// instantiated.</summary>
        public static T Asset<T>(Func<T> build)
        {
            bool was = CreatingAssets;
            CreatingAssets = true;
            try { return build(); } finally { CreatingAssets = was; }
        }

        /// <summary>Registers what a scene holds: SceneManager.LoadScene(name) runs it after the old scene is gone.</summary>
        public static void RegisterScene(string name, Action build) => _sceneBuilders[name] = build;

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds - FrameTime * 0.5f;
            while (Time.time < end) Frame();
        }
        /// <summary>Runs frames until the condition holds, at most maxSeconds of game time; says whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 60f)
        {
            float end = Time.time + maxSeconds;
            while (!condition()) { if (Time.time >= end) return false; Frame(); }
            return true;
        }

        /// <summary>One frame: Start for new behaviours, Update, Invoke, coroutines, LateUpdate, end of frame,
        /// then the deferred destroys and a scene load.</summary>
        public static void Frame()
        {
            Time.Advance(FrameTime);
            RunStarts();
            var callbacks = _nextFrame.ToList();
            _nextFrame.Clear();
            foreach (var a in callbacks) a();
            foreach (var b in Live()) if (b._started && b.isActiveAndEnabled) Message(b, "Update");
            RunInvokes();
            foreach (var co in AllCoroutines()) co.Tick(Coroutine.Phase.Update);
            foreach (var b in Live()) if (b._started && b.isActiveAndEnabled) Message(b, "LateUpdate");
            foreach (var co in AllCoroutines()) co.Tick(Coroutine.Phase.EndOfFrame);
            EndOfFrame();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            while (_startQueue.Count > 0)
            {
                var batch = _startQueue.ToList();
                _startQueue.Clear();
                foreach (var b in batch)
                {
                    if (b._started || b._destroyed || !b.isActiveAndEnabled) { if (!b._started && !b._destroyed) _startQueue.Add(b); continue; }
                    b._started = true;
                    Message(b, "Start");
                }
                if (batch.All(b => !b._started)) break;
            }
        }

        internal static void ScheduleStart(Behaviour b) { if (!_startQueue.Contains(b)) _startQueue.Add(b); }

        static List<Behaviour> Live() => _objects.ToList().Where(g => g.activeInHierarchy)
            .SelectMany(g => g._components.ToList()).OfType<Behaviour>().ToList();

        static List<Coroutine> AllCoroutines() => _objects.ToList().SelectMany(g => g._components.ToList())
            .OfType<MonoBehaviour>().SelectMany(m => m._coroutines.ToList()).ToList();

        static void EndOfFrame()
        {
            foreach (var (obj, at) in _timedDestroys.ToList())
                if (Time.time >= at) { _timedDestroys.Remove((obj, at)); QueueDestroy(obj); }
            while (_destroyQueue.Count > 0)
            {
                var batch = _destroyQueue.ToList();
                _destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            if (_pendingScene != null)
            {
                var scene = _pendingScene;
                _pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        internal static void RequestScene(string name) => _pendingScene = name;

        static void LoadSceneNow(string name)
        {
            foreach (var go in _objects.ToList())
                if (go.transform.parent == null && !go._dontDestroy) DestroyNow(go);
            var old = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
            UnityEngine.SceneManagement.SceneManager.SetActive(name);
            if (_sceneBuilders.TryGetValue(name, out var build)) build();
            UnityEngine.SceneManagement.SceneManager.RaiseChanged(old, UnityEngine.SceneManagement.SceneManager.GetActiveScene());
        }

        // ---- registry ----
        internal static void Register(GameObject root)
        {
            if (root._isAsset) return;
            if (_registered.Add(root)) _objects.Add(root);
            foreach (Transform c in root.transform._children) Register(c.gameObject);
        }
        internal static bool IsRegistered(GameObject go) => _registered.Contains(go);
        internal static IEnumerable<GameObject> RootObjects() => _objects.Where(g => !g._destroyed && g.transform.parent == null).ToList();
        internal static IEnumerable<GameObject> SceneObjects() => _objects.Where(g => !g._destroyed).ToList();

        // ---- destroy ----
        internal static void QueueDestroy(Object obj)
        {
            if (obj._destroyQueued) return;
            obj._destroyQueued = true;
            _destroyQueue.Add(obj);
        }
        internal static void DestroyLater(Object obj, float at) => _timedDestroys.Add((obj, at));

        internal static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform._children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go._components.ToList())
                {
                    if (c is Behaviour b && go.activeInHierarchy) b.Deactivate();
                    if (c is Behaviour b2 && b2._awoken) Message(b2, "OnDestroy");
                    c._destroyed = true;
                }
                go._destroyed = true;
                go._activeInHierarchy = false;
                go.transform.SetParentRaw(null);
                _objects.Remove(go);
                _registered.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                if (c is Behaviour b)
                {
                    if (c.gameObject.activeInHierarchy) b.Deactivate();
                    if (b._awoken) Message(b, "OnDestroy");
                }
                c._destroyed = true;
                c.gameObject._components.Remove(c);
            }
            else obj._destroyed = true;
        }

        // ---- invoke ----
        internal static void AddInvoke(MonoBehaviour target, string method, float delay) =>
            _invokes.Add(new Invocation { Target = target, Method = method, At = Time.time + delay });

        static void RunInvokes()
        {
            foreach (var inv in _invokes.ToList())
            {
                if (inv.Target._destroyed) { _invokes.Remove(inv); continue; }
                if (Time.time < inv.At) continue;
                _invokes.Remove(inv);
                Message(inv.Target, inv.Method);
            }
        }

        // ---- messages ----
        /// <summary>The most derived method of that name on the runtime type, private ones on base classes too.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (_methodCache.TryGetValue(key, out var cached)) return cached;
            MethodInfo found = null;
            for (var t = type; t != null && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsAbstract) { found = m; break; }
            return _methodCache[key] = found;
        }

        /// <summary>Calls the message on the behaviour; an IEnumerator result runs as a coroutine. Says whether a
        /// receiver was there.</summary>
        internal static bool Message(Behaviour target, string name, object arg = null, bool withArg = false)
        {
            var m = (withArg ? FindMethod(target.GetType(), name, 1) : null) ?? FindMethod(target.GetType(), name, 0);
            if (m == null) return false;
            object result;
            try
            {
                result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : new object[0]);
            }
            catch (TargetInvocationException e)
            {
                // The player logs an exception thrown by a message and goes on with the frame.
                Debug.LogException(e.InnerException);
                return true;
            }
            if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }

        /// <summary>Sends OnApplicationPause(paused) to every active behaviour, as the player does when the app
        /// goes to the background and back.</summary>
        public static void Pause(bool paused)
        {
            foreach (var b in Live()) if (b.isActiveAndEnabled) Message(b, "OnApplicationPause", paused, true);
        }
    }
}
