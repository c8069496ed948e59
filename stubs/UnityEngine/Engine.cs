// Stand-in for Unity's runtime API (UnityEngine): MonoBehaviour lifecycle, coroutines, Time, Input, Debug,
// and Engine, the stand-in's own frame loop that the host and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        internal override void OnAttached() => Engine.behaviours.Add(this);

        /// <summary>Runs the routine at once up to its first yield; it then resumes each frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.IsLive || !gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            Engine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines) c.done = true;
            coroutines.Clear();
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal bool done;
        float waitUntil = float.NegativeInfinity;
        Coroutine waitFor;
        int waitFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready => !done && Time.frameCount > waitFrame && Time.time >= waitUntil && (waitFor == null || waitFor.done);

        internal void Advance()
        {
            waitUntil = float.NegativeInfinity; waitFor = null; waitFrame = Time.frameCount;
            while (!done)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Engine.LogException(e); Finish(); return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) Finish();
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: waitUntil = Time.time + w.seconds; return;
                    case Coroutine co: waitFor = co; return;
                    case IEnumerator e: stack.Push(e); continue;
                    default: return; // null or anything else: next frame
                }
            }
        }

        void Finish() { done = true; owner.coroutines.Remove(this); }
    }

    public static class Time
    {
        static float scale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

        internal static void Advance(float dt)
        {
            // Time moves by the fixed step passed in (Engine.Step gives FrameDelta) times
            // timeScale, whereas Unity's deltaTime follows the measured length of each frame.
            deltaTime = dt * scale; time += deltaTime;
            frameCount++;
        }
        internal static void Reset() { time = deltaTime = 0; frameCount = 0; scale = 1; }
    }

    public enum KeyCode
    {
        I = 105, J = 106, P = 112,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        /// <summary>
        /// Holds only what Engine.SetMouse last set, and zero after Engine.Reset; unlike Unity, no
        /// pointer device is read.
        /// </summary>
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// True for a key queued by Engine.PressKey until the end of the next Engine.Step, which
        /// clears the set; unlike Unity, no keyboard is read.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => pressed.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(Text(message));
        /// <summary>
        /// Warnings and errors go to standard output as plain lines with a text prefix, whereas
        /// Unity records them under their own log type.
        /// </summary>
        public static void LogWarning(object message) => Engine.Log("Warning: " + Text(message));
        public static void LogError(object message) => Engine.Log("Error: " + Text(message));
        static string Text(object m) => m?.ToString() ?? "Null";
    }

    /// <summary>The stand-in's frame loop and registries.</summary>
    public static class Engine
    {
        public const float FrameDelta = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static int? pendingLoad;
        static int deferDepth;
        internal static Scene activeScene = new Scene(null, -1);

        public static bool QuitRequested { get; internal set; }
        public static string ResourcesRoot { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static IEnumerable<GameObject> SceneRoots =>
            objects.Where(g => g.IsLive && g.transform.m_Parent == null).ToArray();

        public static T[] FindAll<T>() where T : Component => FindAll(typeof(T)).Cast<T>().ToArray();
        internal static IEnumerable<Component> FindAll(Type type) =>
            objects.Where(g => g.IsLive && g.activeInHierarchy)
                   .SelectMany(g => g.components.Where(type.IsInstanceOfType)).ToArray();

        public static void RegisterScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        internal static bool RequestLoad(int index)
        {
            if (!scenes.ContainsKey(index)) return false;
            pendingLoad = index;
            return true;
        }
        internal static int SceneIndex(string name) => scenes.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();

        public static GameObject NewPrefab(string name) => new GameObject(name, true);
        public static void RegisterPrefab(string path, GameObject prefab) => prefabs[path] = prefab;
        public static void SetMouse(Vector3 screenPos) => Input.mousePosition = screenPos;
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        /// <summary>One frame of FrameDelta unscaled seconds.</summary>
        public static void Step()
        {
            Time.Advance(FrameDelta);
            RunStarts();
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Call(mb, "Update");
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy) { c.owner.StopAllCoroutines(); continue; }
                if (c.Ready) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Runs(mb)) Call(mb, "LateUpdate");
            // The 2D physics pass runs once per rendered frame, after LateUpdate, whereas Unity
            // steps physics in its fixed-timestep loop before Update.
            Physics2D.TriggerPass();
            ProcessDestroys();
            ProcessLoad();
            Input.pressed.Clear();
        }

        public static void RunSeconds(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / (double)FrameDelta - 1e-6);
            for (int i = 0; i < n && !QuitRequested; i++) Step();
        }

        /// <summary>Pending scene loads, Awake/OnEnable/Start and destroys, without advancing time.</summary>
        public static void Flush()
        {
            for (int i = 0; i < 100 && (pendingLoad != null || destroyQueue.Count > 0 || behaviours.Any(NeedsStart)); i++)
            {
                ProcessLoad();
                RunStarts();
                ProcessDestroys();
            }
        }

        public static void Reset()
        {
            destroyQueue.Clear();
            pendingLoad = null;
            foreach (var root in SceneRoots) DestroyNow(root);
            foreach (var g in objects.Where(g => g.isAsset && g.transform.m_Parent == null).ToArray()) DestroyNow(g);
            prefabs.Clear();
            scenes.Clear();
            Compact();
            coroutines.Clear();
            Physics2D.ResetPairs();
            Resources.ClearCache();
            Time.Reset();
            Input.pressed.Clear();
            Input.mousePosition = Vector3.zero;
            QuitRequested = false;
            activeScene = new Scene(null, -1);
        }

        // ---- lifecycle ----

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.IsLive && mb.gameObject.activeInHierarchy;
        static bool NeedsStart(MonoBehaviour mb) => !mb.started && mb.awoken && Runs(mb);

        static void RunStarts()
        {
            foreach (var mb in behaviours.ToArray())
                if (NeedsStart(mb)) { mb.started = true; Call(mb, "Start"); }
        }

        /// <summary>Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object.</summary>
        internal static void Sync(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.destroyed) return;
            var go = mb.gameObject;
            if (!go.IsLive || !go.activeInHierarchy)
            {
                if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
                if (!go.activeInHierarchy) mb.StopAllCoroutines();
                return;
            }
            if (deferDepth > 0) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
                if (mb.destroyed || !go.activeInHierarchy) return;
            }
            bool want = mb.enabled;
            if (want && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable"); }
            else if (!want && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
        }

        /// <summary>Syncs every behaviour of an object and its descendants, parents first.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var c in go.components.ToArray()) if (c is Behaviour b) Sync(b);
            foreach (var child in go.transform.m_Children.ToArray()) Refresh(child.gameObject);
        }

        internal static void QueueDestroy(Object o)
        {
            if (Object.Alive(o) && !destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            Compact();
        }

        static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            Physics2D.colliders.RemoveAll(c => c.destroyed);
            Camera.all.RemoveAll(c => c.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            switch (o)
            {
                case GameObject go:
                    var all = go.Subtree().ToArray();
                    var mbs = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
                    foreach (var mb in mbs) if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
                    foreach (var mb in mbs) { mb.StopAllCoroutines(); if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy"); }
                    go.transform.m_Parent?.m_Children.Remove(go.transform);
                    go.transform.m_Parent = null;
                    foreach (var g in all)
                    {
                        foreach (var c in g.components) c.destroyed = true;
                        g.destroyed = true;
                    }
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component c:
                    if (c is MonoBehaviour m)
                    {
                        if (m.onEnabled) { m.onEnabled = false; Call(m, "OnDisable"); }
                        m.StopAllCoroutines();
                        if (m.awoken) Call(m, "OnDestroy");
                    }
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    o.destroyed = true;
                    break;
            }
        }

        static void ProcessLoad()
        {
            if (pendingLoad == null) return;
            int index = pendingLoad.Value;
            pendingLoad = null;
            foreach (var root in SceneRoots.Where(r => !r.dontDestroy).ToArray()) DestroyNow(root);
            Compact();
            var (name, build) = scenes[index];
            activeScene = new Scene(name, index);
            deferDepth++;
            try { build?.Invoke(); }
            catch (Exception e) { LogException(e); }
            finally { deferDepth--; }
            foreach (var root in SceneRoots) Refresh(root);
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name + "/" + argCount);
            if (methods.TryGetValue(key, out var mi)) return mi;
            for (var t = type; t != null && mi == null; t = t.BaseType)
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                      .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
            return methods[key] = mi;
        }

        /// <summary>Sends a message to a behaviour if it has the method; exceptions are printed, not thrown.</summary>
        internal static void Call(MonoBehaviour mb, string name, params object[] args)
        {
            var mi = FindMethod(mb.GetType(), name, args.Length);
            if (mi == null) return;
            try { mi.Invoke(mb, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            var at = e.TargetSite != null ? $" (at {e.TargetSite.DeclaringType?.Name}.{e.TargetSite.Name})" : "";
            Log($"{e.GetType().Name}: {e.Message}{at}");
        }

        internal static void Log(string line) => Console.Out.WriteLine(line);
    }
}
