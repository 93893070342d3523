// Stand-in for UnityEngine (engine): the player loop, lifecycle messages, scenes and host-fed input.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class EngineHost
    {
        sealed class LoopScheduler : TaskScheduler
        {
            protected override void QueueTask(Task task) { queue.Enqueue(task); }
            protected override bool TryExecuteTaskInline(Task task, bool queued) { return Thread.CurrentThread == loopThread && TryExecuteTask(task); }
            protected override IEnumerable<Task> GetScheduledTasks() { return queue.OfType<Task>().ToArray(); }
            internal void Run(Task t) { TryExecuteTask(t); }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object target, float time)> delayedDestroys = new List<(Object, float)>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<Component> pendingWake = new List<Component>();
        static readonly List<(int index, AsyncOperation op)> pendingLoads = new List<(int, AsyncOperation)>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly ConcurrentQueue<object> queue = new ConcurrentQueue<object>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly LoopScheduler scheduler = new LoopScheduler();
        static Thread loopThread;
        static bool inLoop;
        internal static int defer;

        public static Dictionary<string, string> UrlRedirects { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public static bool QuitRequested { get; set; }

        static EngineHost()
        {
            foreach (var pair in (Environment.GetEnvironmentVariable("GAME_URL_REDIRECTS") ?? "").Split(';'))
            {
                int i = pair.IndexOf('=');
                if (i > 0) UrlRedirects[pair.Substring(0, i).Trim()] = pair.Substring(i + 1).Trim();
            }
        }

        public static void Reset(string dataFolder)
        {
            RunOnLoop(() =>
            {
                foreach (var c in components.ToArray()) if (c.awoken && !c.destroyed) Call(c, "OnApplicationQuit");
                var keep = new HashSet<GameObject>(resources.Values.OfType<GameObject>());
                foreach (var go in objects.ToArray()) if (go.transform.parent == null && !keep.Contains(go)) DestroyNow(go);
                routines.Clear(); delayedDestroys.Clear(); pendingDestroys.Clear(); pendingLoads.Clear(); pendingWake.Clear();
                while (queue.TryDequeue(out _)) { }
                Time.Reset();
                Input.Reset();
                QuitRequested = false;
                Application.persistentDataPath = dataFolder;
            });
        }

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void LoadScene(string name) { LoadScene(SceneIndex(name)); }
        public static void LoadScene(int index) { RunOnLoop(() => { DoLoad(index); FlushDestroys(); }); }
        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
            if (asset is GameObject go) go.isAsset = true;
        }
        public static GameObject Prefab(string name) { return new GameObject(name) { isAsset = true }; }

        public static void Post(Action a) { queue.Enqueue(a); }
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            // Game time moves only by the dt handed in, never by the wall clock as in Unity;
            // Run(1) at the default dt steps 60 frames.
            for (int i = (int)Math.Ceiling(seconds / dt - 1e-4); i > 0; i--) Frame(dt);
        }
        public static void Frame(float dt = 1f / 60f) { RunOnLoop(() => FrameBody(dt)); }

        public static void SetTouches(params Touch[] t) { Input.touchList = t.ToArray(); }
        public static void SetKey(KeyCode k, bool down) { Input.SetKey(k, down); }
        // The app goes to the background (true) or comes back (false).
        public static void ApplicationPause(bool paused)
        {
            RunOnLoop(() =>
            {
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour && c.enabledState && !c.destroyed && Method(c.GetType(), "OnApplicationPause", true) is MethodInfo m) Invoke(m, c, new object[] { paused });
            });
        }

        // Work done as the loop does it (a tap between frames): continuations of tasks started there queue to the loop.
        public static void RunOnLoop(Action a)
        {
            if (inLoop && Thread.CurrentThread == loopThread) { a(); return; }
            loopThread = Thread.CurrentThread;
            inLoop = true;
            var t = new Task(a);
            try { t.RunSynchronously(scheduler); }
            finally { inLoop = false; }
            if (t.IsFaulted) ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw();
        }

        static void FrameBody(float dt)
        {
            Time.Advance(dt);
            for (int n = queue.Count; n > 0 && queue.TryDequeue(out var item); n--)
            {
                if (item is Task t) scheduler.Run(t);
                else try { ((Action)item)(); } catch (Exception e) { Debug.LogException(e); }
            }
            // Only OnMouseDown is sent here, for the left button; Unity also sends OnMouseUp,
            // OnMouseDrag and OnMouseEnter.
            if (Input.GetMouseButtonDown(0) && Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out var hit))
                hit.collider.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            foreach (var c in components.ToArray())
                if (!c.started && c.enabledState && !c.destroyed && !c.destroyPending && !c.go.destroyPending)
                {
                    c.started = true;
                    if (Call(c, "Start") is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
                }
            // This loop sends only Start, Update and LateUpdate; Unity also sends FixedUpdate and
            // OnGUI each frame.
            Each("Update");
            Resume(false);
            Each("LateUpdate");
            Resume(true);
            foreach (var d in delayedDestroys.ToArray())
                if (Time.time >= d.time) { delayedDestroys.Remove(d); QueueDestroy(d.target, 0f); }
            FlushDestroys();
            foreach (var l in pendingLoads.ToArray())
            {
                pendingLoads.Remove(l);
                DoLoad(l.index);
                l.op.progress = 1f;
                l.op.isDone = true;
            }
            FlushDestroys();
            Input.EndFrame();
        }

        static void FlushDestroys()
        {
            while (pendingDestroys.Count > 0)
            {
                var o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static void Each(string msg)
        {
            foreach (var c in components.ToArray())
                if (c.started && c.enabledState && !c.destroyed) Call(c, msg);
        }

        // Coroutines
        static void Resume(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
            {
                if (!c.done && (c.owner == null || !c.owner.go.activeInHierarchy)) c.done = true;
                if (c.done) { routines.Remove(c); continue; }
                if ((c.wait is WaitForEndOfFrame) != endOfFrame) continue;
                bool later = Time.frameCount > c.frame;
                bool ready;
                switch (c.wait)
                {
                    case WaitForEndOfFrame _: ready = true; break;
                    case WaitForSeconds w: ready = later && Time.time >= c.since + w.seconds; break;
                    case CustomYieldInstruction y: ready = later && !y.keepWaiting; break;
                    case Coroutine o: ready = later && o.done; break;
                    case AsyncOperation a: ready = later && a.isDone; break;
                    default: ready = later; break;
                }
                if (ready) Step(c);
            }
        }

        internal static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { c.done = true; break; }
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); c.done = true; break; }
                if (c.done) break;
                if (!more) { c.stack.Pop(); continue; }
                if (e.Current is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.wait = e.Current; c.frame = Time.frameCount; c.since = Time.time;
                return;
            }
            routines.Remove(c);
            foreach (var w in routines.ToArray()) if (w.wait == c && !w.done) Step(w);
        }

        // Lifecycle
        internal static Component NewComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            if (type.Assembly != typeof(Object).Assembly) FillSerialized(c, type, 0);
            c.go = go;
            go.comps.Add(c);
            components.Add(c);
            return c;
        }

        // As the engine's serializer does: serialized fields of [Serializable] classes (nested, to its depth limit) and arrays are never null.
        static void FillSerialized(object o, Type type, int depth)
        {
            for (var t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var ft = f.FieldType;
                    if (f.GetValue(o) != null || f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    if (ft.IsArray) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (depth < 7 && ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft != typeof(string) && ft.Assembly != typeof(Object).Assembly)
                    {
                        var v = ft.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(ft) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft);
                        f.SetValue(o, v);
                        if (!ft.IsGenericType) FillSerialized(v, ft, depth + 1);
                    }
                }
        }

        internal static void Wake(Component c)
        {
            if (defer > 0) { pendingWake.Add(c); return; }
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && !c.enabledState && c.EnabledFlag && c.go.activeInHierarchy) { c.enabledState = true; Call(c, "OnEnable"); }
        }

        internal static void EndDefer()
        {
            if (--defer > 0) return;
            var l = pendingWake.ToArray();
            pendingWake.Clear();
            foreach (var c in l) if (!c.destroyed && c.go.activeInHierarchy) Wake(c);
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.destroyed) Wake(c);
            }
            foreach (Transform t in go.transform) if (t.gameObject.activeSelf && go.activeInHierarchy) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                if (c.enabledState) { c.enabledState = false; Call(c, "OnDisable"); }
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
            }
            foreach (Transform t in go.transform) if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }

        internal static void QueueDestroy(Object o, float t)
        {
            if (t > 0f) { delayedDestroys.Add((o, Time.time + t)); return; }
            if (o.destroyPending) return;
            o.destroyPending = true;
            pendingDestroys.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                go.destroyPending = true;
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform t in go.transform) DestroyNow(t.gameObject);
                foreach (var c in go.comps.ToArray()) DestroyNow(c);
                if (go.transform.parentField != null) Drop(go.transform.parentField.children, go.transform);
                Drop(objects, go);
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                // Destroying a Transform takes its whole GameObject here; Unity refuses and logs
                // an error.
                if (c is Transform && !c.go.destroyPending) { DestroyNow(c.go); return; }
                if (c.enabledState) { c.enabledState = false; Call(c, "OnDisable"); }
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                if (!(c is Transform)) Drop(c.go.comps, c);
                Drop(components, c);
            }
            else o.destroyed = true;
        }

        internal static int Find<T>(List<T> l, T x) { return l.FindIndex(e => ReferenceEquals(e, x)); }
        internal static void Drop<T>(List<T> l, T x) { int i = Find(l, x); if (i >= 0) l.RemoveAt(i); }

        // Scenes
        internal static int SceneIndex(string name)
        {
            int i = scenes.FindIndex(s => s.Key == name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }
        internal static bool Loading { get { return pendingLoads.Count > 0; } }

        internal static AsyncOperation QueueLoad(int index)
        {
            var op = new AsyncOperation();
            if (index < 0 || index >= scenes.Count) { op.isDone = true; return op; }
            pendingLoads.Add((index, op));
            return op;
        }

        static void DoLoad(int index)
        {
            if (index < 0 || index >= scenes.Count) return;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad && !go.isAsset && !go.destroyed) DestroyNow(go);
            defer++;
            try { scenes[index].Value(); }
            finally { EndDefer(); }
        }

        // Reflection helpers
        internal static MethodInfo Method(Type type, string name, bool oneArg)
        {
            var key = (type, name, oneArg);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= (oneArg ? 1 : 0));
            return methods[key] = m;
        }

        internal static object Call(Component c, string msg)
        {
            var m = Method(c.GetType(), msg, false);
            return m == null ? null : Invoke(m, c, null);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static Object Resource(string path) { return resources.TryGetValue(path, out var o) ? o : null; }
    }
}
