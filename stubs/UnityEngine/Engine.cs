// Stand-in for Unity's player loop, scene loading and coroutine scheduler. Nothing is drawn:
// the host (host/Program.cs) registers scene builders and prefab components and runs frames
// on a simulated clock; this class keeps the scene graph and calls the lifecycle methods in
// Unity's order (Awake/OnEnable on creation, Start before the first Update, Update,
// coroutines, LateUpdate, end-of-frame coroutines, destruction, scene loads).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Action<GameObject>> prefabs = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<Component> building;
        static string pendingScene;
        static AsyncOperation pendingOp;
        static Coroutine current;

        /// <summary>
        /// Fixed at one thirtieth of a second, whereas Unity's Time.deltaTime is measured anew each
        /// frame.
        /// </summary>
        public static float deltaTime = 1f / 30f;
        public static float time;
        public static int frameCount;
        public static string activeScene = "";
        /// <summary>Exceptions thrown by game code inside frames, logged as Unity does.</summary>
        public static readonly List<Exception> errors = new List<Exception>();

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
        /// <summary>The game's components that the prefab at this path carries and no code adds.</summary>
        public static void RegisterPrefab(string path, params Type[] components)
        {
            RegisterPrefab(path, g => { foreach (Type t in components) g.AddComponent(t); });
        }
        /// <summary>Builds what the prefab at this path holds that the code needs and finds by name.</summary>
        public static void RegisterPrefab(string path, Action<GameObject> build)
        {
            prefabs[path] = prefabs.TryGetValue(path, out Action<GameObject> earlier) ? earlier + build : build;
        }
        internal static readonly Dictionary<string, Func<IEnumerable<string>>> folders = new Dictionary<string, Func<IEnumerable<string>>>();
        /// <summary>Names of the assets a Resources folder holds (missing art: Resources.LoadAll gives a blank placeholder for each).</summary>
        public static void RegisterFolder(string path, Func<IEnumerable<string>> names) { folders[path] = names; }
        /// <summary>The host built all that this prefab object holds (a list holding only its template row): Find gives null for any other child, as in Unity.</summary>
        public static void Complete(GameObject g) { g.complete = true; }
        internal static void BuildPrefab(string path, GameObject g)
        {
            if (prefabs.TryGetValue(path, out Action<GameObject> build)) build(g);
        }

        /// <summary>Every GameObject in the loaded scenes, depth first in sibling order.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject r in roots.ToArray())
                foreach (GameObject g in Walk(r)) yield return g;
        }
        static IEnumerable<GameObject> Walk(GameObject g)
        {
            if (g.destroyed) yield break;
            yield return g;
            foreach (Transform c in g.transformValue.children.ToArray())
                foreach (GameObject d in Walk(c.gameObject)) yield return d;
        }
        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        internal static GameObject Blank(string name, Transform parent)
        {
            var g = new GameObject(name, parent != null && parent.gameObject.isAsset);
            g.transform.SetParent(parent, false);
            return g;
        }
        internal static void SetAsset(GameObject g, bool asset)
        {
            foreach (GameObject d in Walk(g)) d.isAsset = asset;
        }

        // ---- components and lifecycle ----
        internal static MethodInfo FindMethod(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType)
                m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = m;
        }
        static object Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return null;
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }
        internal static void Report(Exception e)
        {
            errors.Add(e);
            Debug.LogException(e);
        }

        internal static Component AddComponent(GameObject g, Type t)
        {
            var c = New(t);
            c.gameObjectValue = g;
            c.name = g.name;
            g.components.Add(c);
            Placeholders.Fill(c);
            if (g.isAsset) return c;
            if (building != null) building.Add(c);
            else if (g.activeInHierarchy) Wake(c);
            return c;
        }
        /// <summary>Unity makes a component even when its class has no parameterless constructor.</summary>
        static Component New(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return (Component)Activator.CreateInstance(t, true);
            var c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            if (c is MonoBehaviour m) m.Reinit();
            return c;
        }
        static void Wake(Component c)
        {
            if (c is MonoBehaviour m)
            {
                if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
                if (m.enabledValue && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
            }
        }
        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            foreach (GameObject d in Walk(g).ToArray())
            {
                if (d != g && !d.activeSelfValue) continue;
                if (d.isAsset) continue;
                foreach (Component c in d.components.ToArray())
                {
                    if (!(c is MonoBehaviour m)) continue;
                    if (nowActive) Wake(m);
                    else
                    {
                        if (m.enabledValue) Call(m, "OnDisable");
                        foreach (Coroutine r in m.routines) r.stopped = true;
                    }
                }
            }
        }
        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour m)) return;
            // Enabling calls Awake even on an inactive object, and disabling calls OnDisable
            // whatever the object's state; Unity runs neither while the object is inactive in the
            // hierarchy.
            if (enabled) Wake(m); else Call(m, "OnDisable");
        }

        internal static void Destroy(Object o, bool immediate)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (immediate) DestroyNow(o); else if (!toDestroy.Contains(o)) toDestroy.Add(o);
        }
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour m && m.gameObject.activeInHierarchy && !m.gameObject.isAsset)
                {
                    if (m.enabledValue) Call(m, "OnDisable");
                    if (m.awoken) Call(m, "OnDestroy");
                }
                if (c is MonoBehaviour mb) foreach (Coroutine r in mb.routines) r.stopped = true;
                invokes.RemoveAll(i => i.target == c);
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // to destroy a Transform and logs an error.
                if (c is Transform) DestroyNow(c.gameObject);
                return;
            }
            if (o is GameObject g)
            {
                foreach (GameObject d in Walk(g).Reverse().ToArray())
                {
                    foreach (Component k in d.components.ToArray())
                    {
                        if (k is MonoBehaviour m && !d.isAsset)
                        {
                            if (m.enabledValue && d.activeInHierarchy) Call(m, "OnDisable");
                            if (m.awoken) Call(m, "OnDestroy");
                            foreach (Coroutine r in m.routines) r.stopped = true;
                        }
                        invokes.RemoveAll(i => i.target == k);
                        k.destroyed = true;
                    }
                    d.destroyed = true;
                }
                if (g.transformValue.parentValue != null) g.transformValue.parentValue.children.Remove(g.transformValue);
                roots.Remove(g);
                return;
            }
            o.destroyed = true;
        }

        // ---- cloning (Instantiate) ----
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject g) return CloneTree(g, parent);
            if (original is Component c)
            {
                GameObject copy = CloneTree(c.gameObject, parent);
                int i = c.gameObject.components.IndexOf(c);
                return copy.components[i];
            }
            // Gives a fresh instance built with its constructor and copies no fields, unlike
            // Unity's Instantiate, which copies the object's serialized fields.
            return (Object)Activator.CreateInstance(original.GetType(), true);
        }
        static GameObject CloneTree(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(original, parent, map, true);
            foreach (KeyValuePair<Object, Object> p in map.ToArray())
                if (p.Key is Component src && !(src is Transform)) Placeholders.CopyFields(src, (Component)p.Value, map);
            if (copy.activeInHierarchy)
                foreach (GameObject d in Walk(copy).ToArray())
                    if (d.activeInHierarchy) foreach (Component k in d.components.ToArray()) Wake(k);
            return copy;
        }
        static GameObject CopyObjects(GameObject o, Transform parent, Dictionary<Object, Object> map, bool top)
        {
            bool asset = parent != null && parent.gameObject.isAsset;
            var g = new GameObject(top ? o.name + "(Clone)" : o.name, asset) { tag = o.tag, layer = o.layer };
            g.activeSelfValue = o.activeSelfValue;
            g.complete = o.complete;
            Transform t = g.transformValue, s = o.transformValue;
            t.SetParent(parent, false);
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (s is RectTransform rs && t is RectTransform rt)
            {
                rt.sizeDelta = rs.sizeDelta; rt.anchoredPosition = rs.anchoredPosition; rt.anchorMin = rs.anchorMin;
                rt.anchorMax = rs.anchorMax; rt.pivot = rs.pivot; rt.offsetMin = rs.offsetMin; rt.offsetMax = rs.offsetMax;
            }
            map[o] = g; map[s] = t;
            foreach (Component c in o.components)
            {
                if (c is Transform) continue;
                var k = New(c.GetType());
                k.gameObjectValue = g;
                if (c is Behaviour b) ((Behaviour)k).enabledValue = b.enabledValue;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in s.children.ToArray()) CopyObjects(child.gameObject, t, map, false);
            return g;
        }

        // ---- coroutines and invokes ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            // A routine that restarts itself (a polling loop) does not keep the host busy.
            c.periodic = current != null && current.owner == owner && current.stack.Count > 0 &&
                         current.stack.Last().GetType() == routine.GetType();
            owner.routines.Add(c);
            coroutines.Add(c);
            Step(c);
            return c;
        }
        static void Step(Coroutine c)
        {
            Coroutine outer = current;
            current = c;
            try
            {
                while (!c.stopped && c.stack.Count > 0)
                {
                    IEnumerator top = c.stack.Peek();
                    bool more;
                    try { more = top.MoveNext(); }
                    catch (Exception e) { Report(e); c.stopped = true; break; }
                    if (!more) { c.stack.Pop(); continue; }
                    object y = top.Current;
                    c.frame = frameCount;
                    c.wait = y;
                    if (y is WaitForSeconds w) c.until = time + w.seconds;
                    else if (y is WaitForSecondsRealtime wr) c.until = time + wr.waitTime;
                    else if (y is IEnumerator e && !(y is CustomYieldInstruction)) { c.stack.Push(e); continue; }
                    return;
                }
                c.done = true;
            }
            finally { current = outer; }
        }
        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.wait;
            if (w is WaitForEndOfFrame) return endOfFrame && c.frame <= frameCount;
            if (endOfFrame) return false;
            if (w is WaitForSeconds || w is WaitForSecondsRealtime) return time >= c.until;
            if (w is Coroutine o) return o.done || o.stopped;
            if (w is AsyncOperation a) return a.isDone;
            if (w is CustomYieldInstruction y) return !y.keepWaiting;
            // WaitForFixedUpdate falls through to here and resumes on the next frame like a null
            // yield, whereas Unity resumes it after the physics step.
            return c.frame < frameCount;
        }
        internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { target = target, method = method, at = time + delay, repeat = repeat });
        }

        // ---- the frame ----
        public static void RunFrame()
        {
            frameCount++;
            time += deltaTime;
            List<MonoBehaviour> live = SceneObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in live.Where(m => !m.started).ToArray())
                if (!m.destroyed && m.isActiveAndEnabled && m.awoken)
                {
                    m.started = true;
                    if (Call(m, "Start") is IEnumerator r) StartCoroutine(m, r);
                }
            // No FixedUpdate is ever called in this frame, unlike Unity, which calls it on its
            // fixed timestep.
            foreach (MonoBehaviour m in live) if (!m.destroyed && m.started && m.isActiveAndEnabled) Call(m, "Update");
            foreach (Invocation i in invokes.Where(i => i.at <= time).ToArray())
            {
                if (i.repeat >= 0) i.at = time + Math.Max(i.repeat, deltaTime); else invokes.Remove(i);
                if (!i.target.destroyed) try { i.target.CallByName(i.method, null); } catch (TargetInvocationException e) { Report(e.InnerException); }
            }
            Resume(false);
            foreach (MonoBehaviour m in live) if (!m.destroyed && m.started && m.isActiveAndEnabled) Call(m, "LateUpdate");
            Resume(true);
            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            coroutines.RemoveAll(c => c.done || c.stopped);
            foreach (MonoBehaviour m in live) m.routines.RemoveAll(c => c.done || c.stopped);
            if (pendingScene != null && (pendingOp == null || pendingOp.allowSceneActivation)) LoadNow();
        }
        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && !c.stopped && Ready(c, endOfFrame)) Step(c);
        }

        /// <summary>True while the game has work that runs by itself within the next few frames.</summary>
        public static bool Busy(float horizon)
        {
            if (pendingScene != null) return true;
            if (SceneObjects().Any(g => g.activeInHierarchy && g.components.OfType<MonoBehaviour>().Any(m => !m.started && m.enabledValue))) return true;
            if (invokes.Any(i => i.repeat < 0 && i.at <= time + horizon)) return true;
            foreach (Coroutine c in coroutines)
            {
                if (c.done || c.stopped || c.periodic) continue;
                if (c.wait is WaitForSeconds || c.wait is WaitForSecondsRealtime) { if (c.until <= time + horizon) return true; }
                else return true;
            }
            return false;
        }
        /// <summary>Runs frames until the game waits for the user, or for at most maxSeconds.</summary>
        public static void RunUntilIdle(float maxSeconds = 60f, float horizon = 3f)
        {
            float end = time + maxSeconds;
            int quiet = 0;
            while (time < end && quiet < 2)
            {
                RunFrame();
                quiet = Busy(horizon) ? 0 : quiet + 1;
            }
        }
        public static void RunFor(float seconds)
        {
            float end = time + seconds;
            while (time < end) RunFrame();
        }
        public static void Quit()
        {
            foreach (MonoBehaviour m in SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
                Call(m, "OnApplicationQuit");
        }

        // ---- scenes ----
        internal static void RequestScene(string name, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered");
            pendingScene = name;
            pendingOp = op;
        }
        /// <summary>Loads a registered scene at once (the host's first scene).</summary>
        public static void LoadScene(string name) { RequestScene(name, null); LoadNow(); }
        static void LoadNow()
        {
            string name = pendingScene;
            AsyncOperation op = pendingOp;
            pendingScene = null; pendingOp = null;
            foreach (GameObject r in roots.ToArray()) if (!r.keep) DestroyNow(r);
            activeScene = name;
            building = new List<Component>();
            try { scenes[name](); }
            finally
            {
                List<Component> list = building;
                building = null;
                foreach (Component c in list) if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
            }
            if (op != null) op.Finish();
        }

        /// <summary>Forgets every object, coroutine and scene (for tests that start the game anew).</summary>
        public static void Reset()
        {
            foreach (GameObject r in roots.ToArray()) DestroyNow(r);
            roots.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear(); errors.Clear();
            pendingScene = null; pendingOp = null; activeScene = ""; time = 0; frameCount = 0;
            Resources.cache.Clear();
        }

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at, repeat;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done, stopped, periodic;
        internal object wait;
        internal int frame;
        internal float until;
        internal string method;
        internal bool Runs(IEnumerator r) { return stack.Contains(r); }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        readonly float end;
        public WaitForSecondsRealtime(float time) { waitTime = time; end = Engine.time + time; }
        public override bool keepWaiting { get { return Engine.time < end; } }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        bool done;
        internal float progressValue;
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : progressValue; } }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Finish() { done = true; completed?.Invoke(this); }
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            public string name { get; internal set; }
            public bool isLoaded { get { return name == Engine.activeScene; } }
            /// <summary>
            /// Never set by SceneManager here, so GetActiveScene always reports 0, unlike Unity,
            /// which gives the scene's index in the build settings.
            /// </summary>
            public int buildIndex { get; internal set; }
        }
        public enum LoadSceneMode { Single, Additive }
        public static class SceneManager
        {
            public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
            public static void LoadScene(string name) { Engine.RequestScene(name, null); }
            /// <summary>
            /// The mode is ignored, so Additive also replaces every root not kept, whereas Unity
            /// adds the scene beside those already loaded.
            /// </summary>
            public static void LoadScene(string name, LoadSceneMode mode) { LoadScene(name); }
            public static AsyncOperation LoadSceneAsync(string name)
            {
                var op = new AsyncOperation { progressValue = 0.9f };
                Engine.RequestScene(name, op);
                return op;
            }
            /// <summary>
            /// Unloads nothing and finishes at once, whereas Unity removes the named scene's
            /// objects before the operation completes.
            /// </summary>
            public static AsyncOperation UnloadSceneAsync(string name)
            {
                var op = new AsyncOperation();
                op.Finish();
                return op;
            }
        }
    }
}

namespace UnityEngine.PlayerLoop { }
