// Stand-in for the Unity engine: the player loop that the host drives. It keeps the scene's objects,
// runs the lifecycle messages, coroutines, Invoke calls, delayed destroys, scene loads and the
// simulated clock; the host (the start program or a test) registers scenes, sets input and steps frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public static class Engine
    {
        /// <summary>
        /// Every frame advances unscaled time by exactly 1/60 s, unlike Unity, where deltaTime
        /// follows the real frame time.
        /// </summary>
        internal const float FrameTime = 1f / 60f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static readonly List<string> buildOrder = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int instantiating;
        static string pendingScene;
        static AsyncOperation pendingAsync;
        internal static string activeScene = "";
        internal static double time, unscaledTime, fixedTime;
        internal static int frameCount;

        /// <summary>Raised after a scene has been built and woken.</summary>
        public static event Action<string> SceneLoaded;
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build) { buildOrder.Add(name); builders[name] = build; }

        /// <summary>Keeps a template for Instantiate out of the scene: no code of its runs and no find sees it.</summary>
        public static GameObject Prefab(GameObject template) { template.isPrefab = true; return template; }

        /// <summary>Back to an empty world at time 0, for a fresh start in the same process.</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parent == null) DestroyNow(g);
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); buildOrder.Clear(); builders.Clear();
            pendingScene = null; pendingAsync = null; activeScene = ""; QuitRequested = false; SceneLoaded = null;
            time = unscaledTime = fixedTime = 0; frameCount = 0; Time.timeScale = 1f;
            Input.Clear(); Physics2D.Clear(); PlayerPrefs.Forget();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0 && !QuitRequested; n--) Step();
        }

        /// <summary>One frame, in Unity's order.</summary>
        public static void Step()
        {
            Input.BeginFrame();
            if (pendingAsync != null) pendingAsync.Advance();
            if (pendingScene != null) LoadNow();
            StartPending();

            double dt = FrameTime * Time.timeScale;
            time += dt; unscaledTime += FrameTime; frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            // The loop catches up as many fixed steps as scaled time allows, with no cap. Unity
            // limits a frame's catch-up by Time.maximumDeltaTime.
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-9)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var m in Behaviours(true)) if (m.started) Send(m, "FixedUpdate");
                Physics2D.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = (float)dt;
            StartPending();
            foreach (var m in Behaviours(true)) if (m.started) Send(m, "Update");
            RunCoroutines();
            foreach (var inv in invokes.Where(i => i.due <= time + 1e-9).OrderBy(i => i.due).ToArray())
            {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, FindMethod(inv.owner.GetType(), inv.method), null);
            }
            foreach (var a in SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Animator>().ToArray())
                if (a && a.enabled && a.gameObject.activeInHierarchy) a.Tick(Time.deltaTime);
            StartPending();
            foreach (var m in Behaviours(true)) if (m.started) Send(m, "LateUpdate");
            foreach (var d in destroys.Where(d => d.due <= time + 1e-9).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
        }

        /// <summary>Start, before a behaviour's first update: objects made during the frame start before the next phase.</summary>
        static void StartPending()
        {
            foreach (var m in Behaviours(true)) if (!m.started) { m.started = true; Send(m, "Start"); }
        }

        // ---------------------------------------------------------------- scenes
        internal static void LoadScene(string name)
        {
            // An unknown scene throws here. Unity instead logs an error that the scene is not in
            // the build settings and carries on.
            if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
            pendingScene = name;
        }
        internal static void LoadScene(int index) => LoadScene(SceneName(index));
        internal static string SceneName(int index) => buildOrder[index];
        internal static AsyncOperation LoadSceneAsync(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
            return pendingAsync = new AsyncOperation(name);
        }
        internal static void AsyncDone(AsyncOperation op) { pendingAsync = null; pendingScene = op.scene; }

        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var g in objects.ToArray())
                if (g.transform.parent == null && !g.keepOnLoad && !g.destroyed) DestroyNow(g);
            activeScene = name;
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (var g in SceneObjects()) if (g.activeInHierarchy) Wake(g);
            SceneLoaded?.Invoke(name);
        }

        // ---------------------------------------------------------------- objects
        internal static void Register(GameObject g) => objects.Add(g);
        internal static GameObject[] SceneObjects() => objects.Where(g => g.inScene).ToArray();
        /// <summary>The top objects of the scene, in creation order, as the editor's hierarchy lists them.</summary>
        public static GameObject[] SceneRoots() => SceneObjects().Where(g => g.transform.parent == null).ToArray();
        static IEnumerable<MonoBehaviour> Behaviours(bool enabledOnly) =>
            SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>()
                .Where(m => m.awoken && (!enabledOnly || m.enabled)).ToArray()
                .Where(m => m && m.gameObject.activeInHierarchy && (!enabledOnly || m.enabled));

        static void Wake(GameObject g)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (m.awoken || !g.activeInHierarchy) continue;
                m.awoken = true;
                Send(m, "Awake");
                if (m.enabled && g.activeInHierarchy) Send(m, "OnEnable");
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!building && instantiating == 0 && c.gameObject.inScene && c.gameObject.activeInHierarchy) Wake(c.gameObject);
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (building) return;
            foreach (var t in g.transform.SelfAndDescendants())
            {
                var o = t.gameObject;
                if (active) { if (o.activeInHierarchy) WakeOrEnable(o); }
                else if (o.activeSelf)
                    foreach (var m in o.components.OfType<MonoBehaviour>().ToArray())
                    {
                        StopCoroutines(m);
                        if (m.awoken && m.enabled) Send(m, "OnDisable");
                    }
            }
        }

        static void WakeOrEnable(GameObject o)
        {
            foreach (var m in o.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!m.awoken) { m.awoken = true; Send(m, "Awake"); if (m.enabled && o.activeInHierarchy) Send(m, "OnEnable"); }
                else if (m.enabled && o.activeInHierarchy) Send(m, "OnEnable");
            }
        }

        internal static void KeepOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.root.keepOnLoad = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            destroys.Add((obj, time + Math.Max(t, 0f)));
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                bool active = g.activeInHierarchy;
                foreach (var t in g.transform.SelfAndDescendants().Reverse().ToArray())
                {
                    var o = t.gameObject;
                    foreach (var c in o.components.ToArray())
                    {
                        // Only OnDisable is sent on destroy, here and for a single component. This
                        // stub never sends OnDestroy, which Unity sends to each awoken behaviour.
                        if (active && c is MonoBehaviour m && m.awoken && m.enabled && o.activeInHierarchy && o.inScene) Send(m, "OnDisable");
                        c.destroyed = true;
                    }
                    o.destroyed = true;
                    objects.Remove(o);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour m && m.awoken && m.enabled && c.gameObject.activeInHierarchy) Send(m, "OnDisable");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            coroutines.RemoveAll(co => !co.owner);
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            instantiating++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            }
            finally { instantiating--; }
            if (!building && copy.inScene)
                foreach (var t in copy.transform.SelfAndDescendants().ToArray()) if (t.gameObject.activeInHierarchy) Wake(t.gameObject);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelfFlag = src.activeSelfFlag };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Skip(1))
            {
                // The shallow copy carries over every field, private and non-serialized ones
                // included. Unity's Instantiate copies only serialized fields and leaves the rest
                // at their initial values.
                var c2 = (Component)c.ShallowCopy();
                c2.gameObject = g;
                if (c2 is MonoBehaviour m) { m.awoken = false; m.started = false; }
                c2.Copied();
                g.components.Add(c2);
                map[c] = c2;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    // Only single Object fields and Object arrays are pointed at the copies.
                    // References in lists or other collections keep pointing at the originals,
                    // whereas Unity also remaps serialized lists.
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Object[] arr && arr.Any(e => e is not null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])arr.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] is not null && map.TryGetValue(copy[i], out var e)) copy[i] = e;
                        f.SetValue(c, copy);
                    }
                }
        }

        // ---------------------------------------------------------------- messages
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var mi)) return mi;
            for (var t = type; t != null && mi == null; t = t.BaseType)
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = mi;
        }

        /// <summary>Sends a message as Unity does: the most derived method of that name, with or without its argument.</summary>
        internal static void Send(MonoBehaviour m, string name, object arg = null)
        {
            var mi = FindMethod(m.GetType(), name);
            if (mi != null) Call(m, mi, arg);
        }

        internal static object Call(object target, MethodInfo mi, object arg)
        {
            if (mi == null) return null;
            try { return mi.Invoke(target, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); return null; }
        }

        internal static void Invoke(MonoBehaviour m, string method, float delay) => invokes.Add((m, method, time + delay));

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines.Where(c => c.owner == (object)owner).ToArray()) { co.done = true; coroutines.Remove(co); }
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case null: return frameCount > co.yieldFrame;
                case WaitForSecondsRealtime _: return unscaledTime + 1e-9 >= co.resumeAt;
                case WaitForSeconds _: return frameCount > co.yieldFrame && time + 1e-9 >= co.resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value waits one frame and resumes after the next Update. For
                // values such as WaitForEndOfFrame or WaitForFixedUpdate, that is a different
                // point in the frame from the one Unity uses.
                default: return frameCount > co.yieldFrame;
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (Ready(co)) Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            try
            {
                while (co.stack.Count > 0)
                {
                    var top = co.stack.Peek();
                    if (!top.MoveNext()) { co.stack.Pop(); continue; }
                    var cur = top.Current;
                    if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                    co.wait = cur;
                    co.yieldFrame = frameCount;
                    if (cur is WaitForSeconds w) co.resumeAt = time + w.seconds;
                    if (cur is WaitForSecondsRealtime r) co.resumeAt = unscaledTime + r.seconds;
                    return;
                }
            }
            catch (Exception e) { Console.Error.WriteLine(e); }
            co.done = true;
            coroutines.Remove(co);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForSecondsRealtime { internal readonly float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
}
