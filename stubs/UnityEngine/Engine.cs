// Stand-in for the Unity player loop: scenes, frames (Awake/Start/FixedUpdate/Update/LateUpdate), coroutines, Destroy, Instantiate and the main-thread SynchronizationContext.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class StubEngine
    {
        /// <summary>
        /// Each call to Frame() advances a fixed 1/60 s of unscaled time, whatever the wall clock
        /// does. Unity instead measures how long each frame took.
        /// </summary>
        const float FrameTime = 1f / 60;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly EngineContext context = new EngineContext();
        static string pendingScene;
        static float fixedAccum;

        /// <summary>True while Frame() runs; InFixed while FixedUpdate and the fixed-step hooks run.</summary>
        internal static bool InFrame, InFixed;

        /// <summary>Hooks for physics (after each fixed step) and animation (after Update); the argument is the step's scaled time.</summary>
        internal static event Action<float> AfterFixedStep, AfterUpdate;

        public static bool QuitRequested { get; private set; }

        /// <summary>A fresh start: no objects, time 0, prefs read from <paramref name="prefsPath"/>.</summary>
        public static void Reset(string prefsPath, bool offline, int seed)
        {
            foreach (var go in objects.ToList())
                foreach (var c in go.components.ToList())
                {
                    c.OnEngineDetach();
                    c.destroyed = true;
                }
            foreach (var go in objects) go.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            context.Clear();
            pendingScene = null;
            fixedAccum = 0;
            InFrame = InFixed = false;
            QuitRequested = false;
            Time.Reset();
            PlayerPrefs.Load(prefsPath);
            Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            Random.InitState(seed);
            Input.Clear();
            SynchronizationContext.SetSynchronizationContext(context);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Replaces the scene: at once between frames, at the end of the frame inside one.</summary>
        public static void LoadScene(string name)
        {
            // Between frames, the new scene is built before this call returns. Inside a frame, it
            // is built at the end of that same frame. Unity instead completes LoadScene in the
            // next frame.
            if (InFrame) pendingScene = name;
            else DoLoad(name);
        }

        static void DoLoad(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var root in Roots())
                if (!root.dontDestroy) DestroyTree(root);
            pendingDestroy.RemoveAll(o => o.destroyed);
            Time.timeSinceLevelLoad = 0;
            build();
        }

        /// <summary>Live root objects in creation order.</summary>
        public static List<GameObject> Roots() => objects.Where(g => !g.destroyed && g.tr.parentT == null).ToList();

        /// <summary>One frame of 1/60 s of unscaled time.</summary>
        public static void Frame()
        {
            if (SynchronizationContext.Current != context) SynchronizationContext.SetSynchronizationContext(context);
            InFrame = true;
            try
            {
                Input.BeginFrame();
                Time.BeginFrame(FrameTime);
                FlushDestroys();
                RunStarts();
                fixedAccum += Time.deltaTime;
                while (fixedAccum >= Time.fixedDeltaTime - 1e-6f)
                {
                    fixedAccum -= Time.fixedDeltaTime;
                    InFixed = true;
                    try
                    {
                        Each(Messages.FixedUpdate);
                        AfterFixedStep?.Invoke(Time.fixedDeltaTime);
                    }
                    finally { InFixed = false; }
                }
                context.Drain();
                Each(Messages.Update);
                // As Unity's delayed calls after Update: what Update made starts before the animation runs.
                RunStarts();
                AfterUpdate?.Invoke(Time.deltaTime);
                RunCoroutines(false);
                Each(Messages.LateUpdate);
                RunCoroutines(true);
                FlushDestroys();
            }
            finally { InFrame = false; }
            if (pendingScene != null)
            {
                var s = pendingScene;
                pendingScene = null;
                DoLoad(s);
            }
        }

        /// <summary>Frames until that much unscaled time has passed (or the game quits).</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        /// <summary>What Unity does when the application quits: pause and quit messages, then the prefs are saved.</summary>
        public static void Quit()
        {
            // The pause and quit messages run at once, inside this call, and no object is disabled
            // or destroyed. In a Unity player build, the application quits later, and OnDisable
            // and OnDestroy follow OnApplicationQuit.
            var live = behaviours.Where(b => b.awoken && Live(b)).ToList();
            foreach (var b in live) Messages.Call(b, Messages.OnApplicationPause, true);
            foreach (var b in live) Messages.Call(b, Messages.OnApplicationQuit);
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabledValue && b.go.activeInHierarchy;

        static long awakes;

        /// <summary>Start for each behaviour awoken since, in the order they woke.</summary>
        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (var b in behaviours.OrderBy(b => b.awakeOrder).ToArray())
                    if (b.awoken && !b.started && Live(b))
                    {
                        b.started = true;
                        any = true;
                        if (Messages.Call(b, Messages.Start) is IEnumerator e) b.StartCoroutine(e);
                    }
            }
        }

        static void Each(int message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && Live(b)) Messages.Call(b, message);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                if (co.Ready(endOfFrame)) co.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- object life ----

        /// <summary>Awake (once) and OnEnable for a behaviour whose object is active.</summary>
        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                b.awakeOrder = ++awakes;
                Messages.Call(b, Messages.Awake);
            }
            if (b.enabledValue && !b.destroyed && b.go.activeInHierarchy) Messages.Call(b, Messages.OnEnable);
        }

        /// <summary>The objects under <paramref name="go"/> that change state with it, once it became active or inactive in the hierarchy.</summary>
        internal static void Activation(GameObject go, bool nowActive)
        {
            var list = new List<GameObject>();
            Collect(go, list);
            foreach (var g in list)
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed || g.activeInHierarchy != nowActive) continue;
                    if (nowActive) Wake(b);
                    else
                    {
                        if (b.awoken && b.enabledValue) Messages.Call(b, Messages.OnDisable);
                        foreach (var co in coroutines) if (co.owner == b) co.done = true;
                    }
                }
        }

        static void Collect(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (var child in g.tr.children)
                if (child.gameObject.activeSelfValue) Collect(child.gameObject, list);
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go: DestroyTree(go); break;
                case Transform _: Debug.LogError("Destroying the transform component is not allowed."); break;
                case Component c: DestroyComponent(c); break;
                default: obj.destroyed = true; break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            var tree = go.Tree(true).ToList();
            if (go.activeInHierarchy)
            {
                var list = new List<GameObject>();
                Collect(go, list);
                foreach (var g in list)
                    foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                        if (b.awoken && b.enabledValue && !b.destroyed) Messages.Call(b, Messages.OnDisable);
            }
            foreach (var g in tree)
                foreach (var c in g.components.ToList())
                {
                    if (c is MonoBehaviour b)
                    {
                        if (b.awoken) Messages.Call(b, Messages.OnDestroy);
                        foreach (var co in coroutines) if (co.owner == b) co.done = true;
                        behaviours.Remove(b);
                    }
                    c.OnEngineDetach();
                    c.destroyed = true;
                }
            go.tr.parentT?.children.Remove(go.tr);
            go.tr.parentT = null;
            foreach (var g in tree)
            {
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.awoken && Live(b)) Messages.Call(b, Messages.OnDisable);
                if (b.awoken) Messages.Call(b, Messages.OnDestroy);
                foreach (var co in coroutines) if (co.owner == b) co.done = true;
                behaviours.Remove(b);
            }
            c.go.components.Remove(c);
            c.OnEngineDetach();
            c.destroyed = true;
        }
    }

    /// <summary>Finds and calls Unity's message methods (Awake, Update, ...) on behaviours.</summary>
    internal static class Messages
    {
        internal const int Awake = 0, Start = 1, Update = 2, FixedUpdate = 3, LateUpdate = 4, OnEnable = 5, OnDisable = 6,
            OnDestroy = 7, OnApplicationQuit = 8, OnApplicationPause = 9;
        static readonly string[] names = { "Awake", "Start", "Update", "FixedUpdate", "LateUpdate", "OnEnable", "OnDisable", "OnDestroy", "OnApplicationQuit", "OnApplicationPause" };
        static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Methods of that name declared by the behaviour's class chain below MonoBehaviour, most derived first.</summary>
        static MethodInfo[] Find(Type t, string name)
        {
            lock (cache)
            {
                if (cache.TryGetValue((t, name), out var found)) return found;
                var list = new List<MethodInfo>();
                for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                    list.AddRange(k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
                return cache[(t, name)] = list.ToArray();
            }
        }

        internal static object Call(MonoBehaviour b, int message, object arg = null)
        {
            int n = message == OnApplicationPause ? 1 : 0;
            var m = Find(b.GetType(), names[message]).FirstOrDefault(x => x.GetParameters().Length == n);
            return m == null ? null : Invoke(b, m, n == 1 ? new[] { arg } : null);
        }

        /// <summary>Calls the named method (no argument, or one that takes <paramref name="arg"/>); false when there is none.</summary>
        internal static bool Send(MonoBehaviour b, string name, object arg)
        {
            foreach (var m in Find(b.GetType(), name))
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) { Invoke(b, m, null); return true; }
                var pt = ps[0].ParameterType;
                if (arg == null ? true : pt.IsInstanceOfType(arg))
                {
                    Invoke(b, m, new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) });
                    return true;
                }
            }
            return false;
        }

        static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done;
        int resumeFrame;
        float resumeTime;
        bool endOfFrame;
        Coroutine inner;
        List<Coroutine> waiters;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Stop() => done = true;

        internal bool Ready(bool atEndOfFrame)
        {
            if (endOfFrame) return atEndOfFrame && Time.frameCount >= resumeFrame;
            if (atEndOfFrame) return false;
            if (inner != null) return inner.done;
            return Time.frameCount >= resumeFrame && Time.time + 1e-5f >= resumeTime;
        }

        /// <summary>Runs the routine to its next yield and notes what it waits for.</summary>
        internal void Step()
        {
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || done)
            {
                done = true;
                // what waits for this one goes on at once, as in Unity
                if (more) return;
                foreach (var w in waiters ?? new List<Coroutine>())
                    if (!w.done && w.inner == this && !w.owner.destroyed && w.owner.go.activeInHierarchy) w.Step();
                return;
            }
            var y = routine.Current;
            resumeFrame = Time.frameCount + 1;
            resumeTime = float.NegativeInfinity;
            endOfFrame = false;
            inner = null;
            switch (y)
            {
                case WaitForSeconds w: resumeTime = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: endOfFrame = true; resumeFrame = StubEngine.InFrame ? Time.frameCount : Time.frameCount + 1; break;
                case Coroutine c: inner = c; break;
                case IEnumerator e: inner = owner.StartCoroutine(e) ?? new Coroutine(owner, e) { done = true }; break;
            }
            if (inner != null && !inner.done) (inner.waiters ??= new List<Coroutine>()).Add(this);
        }
    }

    /// <summary>The "main thread": posted callbacks run inside Frame().</summary>
    sealed class EngineContext : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback cb, object state)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
        /// <summary>
        /// Send only queues the callback and returns without running it or waiting for it. The
        /// SynchronizationContext contract and Unity's context both run Send synchronously.
        /// </summary>
        public override void Send(SendOrPostCallback d, object state) => queue.Enqueue((d, state));
        public override SynchronizationContext CreateCopy() => this;

        internal void Drain()
        {
            for (int n = queue.Count; n > 0 && queue.TryDequeue(out var item); n--)
            {
                try { item.cb(item.state); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        internal void Clear() { while (queue.TryDequeue(out _)) { } }
    }

    /// <summary>Instantiate: copies an object tree and its components' fields, references into the tree pointing into the copy.</summary>
    static class Clone
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object Skip = new object();
        static readonly HashSet<string> bookkeeping = new HashSet<string> { "awoken", "started", "parentT", "children" };

        internal static Object Make(Object original, Transform parent, bool worldSpace, (Vector3 pos, Quaternion rot)? at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var o = original.CloneRaw();
                o.name = original.name + "(Clone)";
                return o;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var root = CopyTree(src, null, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            foreach (var (_, to) in pairs)
            {
                to.OnEngineAttach();
                if (to is MonoBehaviour mb) StubEngine.behaviours.Add(mb);
            }

            root.name = src.name + "(Clone)";
            bool active = root.activeSelfValue;
            root.activeSelfValue = false;
            var rt = root.tr;
            if (parent == null || worldSpace)
            {
                rt.localPosition = src.tr.position;
                rt.localRotation = src.tr.rotation;
            }
            if (parent != null) rt.SetParent(parent, worldSpace);
            if (at != null)
            {
                rt.position = at.Value.pos;
                rt.rotation = at.Value.rot;
            }
            root.activeSelfValue = active;
            if (root.activeInHierarchy) StubEngine.Activation(root, true);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name, false) { activeSelfValue = src.activeSelfValue, tag = src.tag, layer = src.layer };
            map[src] = g;
            foreach (var c in src.components)
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.go = g;
                if (n is Transform t) g.tr = t;
                g.components.Add(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            g.tr.parentT = parent;
            parent?.children.Add(g.tr);
            foreach (var child in src.tr.children) CopyTree(child.gameObject, g.tr, map, pairs);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
        {
            // Every instance field down the class chain is copied, private and unserialized ones
            // included, except the listed bookkeeping fields. Unity's Instantiate copies only
            // serialized fields and leaves the rest at their defaults.
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields))
                {
                    if (t.Assembly == typeof(StubEngine).Assembly && bookkeeping.Contains(f.Name) && (t == typeof(MonoBehaviour) || t == typeof(Transform))) continue;
                    var v = Value(f.GetValue(from), f.FieldType, map, depth);
                    if (v != Skip) f.SetValue(to, v);
                }
        }

        /// <summary>The clone's value for a field: references into the tree remapped, serializable data copied, the rest shared or left fresh.</summary>
        static object Value(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (t.IsValueType) return v;
            if (v is Delegate) return Skip;
            // The clone gets a new, empty event, so listeners set on the original are not carried
            // over. Unity copies an event's serialized persistent listeners into the clone.
            if (v is UnityEventBase) return Activator.CreateInstance(t);
            if (v is Array a)
            {
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    var e = Value(a.GetValue(i), t.GetElementType(), map, depth + 1);
                    copy.SetValue(e == Skip ? null : e, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v)
                {
                    var e = Value(item, t.GetGenericArguments()[0], map, depth + 1);
                    list.Add(e == Skip ? null : e);
                }
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !t.IsGenericType)
            {
                if (depth >= 10) return v;
                var copy = t.GetConstructor(Fields, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true)
                    : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
