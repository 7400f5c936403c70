// Stand-in for the engine, written for this project: the life cycle (Awake, OnEnable, Start,
// Update, OnDisable), coroutines, Time, Input, and the Host API through which the example program
// and the tests play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static IReadOnlyList<GameObject> roots => Life.roots;
        public static bool loaded => Life.loaded;
        public static bool quitRequested;
        public static Action<string> onOpenURL = printURL;
        public static readonly List<string> openedUrls = new List<string>(), sounds = new List<string>();
        public static int vibrations;
        public static readonly List<Exception> errors = new List<Exception>();
        internal static SystemLanguage? language;
        static void printURL(string url) => Console.WriteLine("open url: " + url);

        /// <summary>Empties the scene; clears coroutines, time, input and all that was recorded.</summary>
        public static void reset()
        {
            foreach (var g in Life.all()) { g.live = g.scene = false; g.released = true; }
            Life.roots.Clear(); Life.prefabs.Clear(); Life.running.Clear();
            Life.loaded = Life.inFrame = Life.inEof = false;
            Time.reset(); Input.reset(); Camera.reset();
            quitRequested = false; onOpenURL = printURL; vibrations = 0;
            openedUrls.Clear(); sounds.Clear(); errors.Clear();
            // The engine's runtime formats and parses with the invariant culture, whatever the device language.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }
        /// <summary>An object outside the scene (never found, updated or awakened), for Instantiate.</summary>
        public static GameObject prefab(string name) => new GameObject(name, Life.prefabs);
        /// <summary>
        /// Every serialized reference left null on scene and prefab components gets a new child
        /// named after the field (or a blank asset); arrays get arrayLength(componentType, field)
        /// elements named field_i. New children are filled too.
        /// </summary>
        public static void fill(Func<Type, string, int> arrayLength = null) { foreach (var g in Life.all()) Life.fill(g, arrayLength, 0); }
        /// <summary>Awake, then OnEnable, for the components of active objects; the scene is loaded.</summary>
        public static void load() => Life.load();
        /// <summary>One frame of that real length (deltaTime = seconds * timeScale).</summary>
        public static void frame(float seconds) => Life.frame(seconds);
        /// <summary>Frames of 1/fps until that much unscaled time has passed or quit was asked.</summary>
        public static void run(float seconds, float fps = 60f)
        {
            int n = (int)Math.Ceiling(seconds * fps - 1e-4);
            for (int i = 0; i < n && !quitRequested; i++) Life.frame(1f / fps);
        }
        /// <summary>The key reads as down during the next frame only.</summary>
        public static void pressKey(KeyCode key) => Input.pending.Add(key);
        /// <summary>Pointer held state and position from the next frame on.</summary>
        public static void setPointer(bool held, float x, float y) { Input.nextHeld = held; Input.nextPos = new Vector3(x, y, 0f); }
        public static void focus(bool focused)
        {
            foreach (var m in Life.behaviours(false)) if (m.go.live && m.enabled && m.awoken) Life.call(m, "OnApplicationFocus", focused);
        }
        /// <summary>Overrides Application.systemLanguage; null goes back to LANG.</summary>
        public static void setLanguage(SystemLanguage? lang) => language = lang;
        /// <summary>PlayerPrefs now live in that file, read at once.</summary>
        public static void usePrefs(string path) => PlayerPrefs.use(path);
        public static void seed(int seed) => Random.rng = new System.Random(seed);
    }

    internal static class Life
    {
        internal static readonly List<GameObject> roots = new List<GameObject>(), prefabs = new List<GameObject>();
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static bool loaded, inFrame, inEof;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A method by name (private ones and base classes' too); argc -1 takes any.
        internal static MethodInfo method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = Array.Find(t.GetMethods(declared), x => x.Name == name && (argc < 0 || x.GetParameters().Length == argc));
            return methods[(type, name, argc)] = m;
        }
        // A life-cycle call: an exception is logged and counted, and the game carries on.
        internal static object call(Component c, string name, params object[] args)
        {
            var m = method(c.GetType(), name, args.Length);
            try { return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { report(e); return null; }
        }
        internal static void report(Exception e) { Console.Error.WriteLine(e); Host.errors.Add(e); }

        static void awake(Component c) { if (!c.awoken) { c.awoken = true; call(c, "Awake"); } }
        static void enable(Component c) { if (c.go.live && c is Behaviour b && b.enabled && !c.enabledCalled) { c.enabledCalled = true; call(c, "OnEnable"); } }
        static void disable(Component c) { if (c.enabledCalled) { c.enabledCalled = false; call(c, "OnDisable"); } }
        internal static void activate(Component c) { awake(c); enable(c); }
        internal static void enabledChanged(Behaviour b) { if (b.go.live && b.awoken) { if (b.enabled) enable(b); else disable(b); } }

        // Brings g and its subtree in line with "active in hierarchy in the loaded scene".
        internal static void sync(GameObject g)
        {
            var p = g.transform._parent;
            bool want = g.self && (p == null ? g.scene && loaded : p.go.live);
            if (want == g.live) return;
            g.live = want;
            foreach (var c in g.components.ToArray())
            {
                if (g.live != want) return;   // a callback flipped it back and dealt with the rest
                if (want) activate(c);
                else { disable(c); if (c is MonoBehaviour m) stop(co => co.owner == m); }
            }
            foreach (var k in g.transform.kids.ToArray()) sync(k.go);
        }

        internal static void load()
        {
            if (loaded) return;
            loaded = true;
            var list = new List<Component>();
            void mark(GameObject g) { if (!g.self) return; g.live = true; list.AddRange(g.components); foreach (var k in g.transform.kids) mark(k.go); }
            foreach (var r in roots) mark(r);
            foreach (var c in list) if (c.go.live) awake(c);
            foreach (var c in list) enable(c);
        }

        internal static List<GameObject> all()
        {
            var list = new List<GameObject>();
            void walk(GameObject g) { list.Add(g); foreach (var k in g.transform.kids) walk(k.go); }
            roots.ForEach(walk); prefabs.ForEach(walk);
            return list;
        }
        // Live MonoBehaviours in hierarchy order (with loopOnly, those having Start or Update).
        internal static List<MonoBehaviour> behaviours(bool loopOnly)
        {
            var list = new List<MonoBehaviour>();
            void walk(GameObject g)
            {
                if (!g.live) return;
                foreach (var c in g.components)
                    if (c is MonoBehaviour m && (!loopOnly || method(m.GetType(), "Update", 0) != null || method(m.GetType(), "Start", 0) != null)) list.Add(m);
                foreach (var k in g.transform.kids) walk(k.go);
            }
            roots.ForEach(walk);
            return list;
        }

        // Start for new components, Update, coroutines, then those waiting for the end of frame.
        internal static void frame(float seconds)
        {
            load();
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += seconds;
            Input.beginFrame();
            inFrame = true;
            try
            {
                var list = behaviours(true);
                foreach (var m in list)
                    if (m.go.live && m.enabled && !m.started) { m.started = true; if (call(m, "Start") is IEnumerator e) start(m, e, "Start"); }
                foreach (var m in list) if (m.go.live && m.enabled && m.started) call(m, "Update");
                foreach (var co in running.ToArray()) resume(co);
                inEof = true;
                foreach (var co in running.ToArray()) if (!co.done && co.wait is WaitForEndOfFrame && co.eofFrame <= Time.frameCount) step(co);
            }
            finally { inEof = inFrame = false; Input.endFrame(); }
        }

        // Runs at once up to the first yield, like the engine.
        internal static Coroutine start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null || !owner.go.activeInHierarchy || !owner.go.inScene)
            {
                Debug.LogError(routine == null ? "StartCoroutine: routine is null" : "Coroutine couldn't be started because the the game object '" + owner.go.name + "' is inactive!");
                return new Coroutine { done = true };
            }
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            running.Add(co);
            step(co);
            return co;
        }

        static void resume(Coroutine co)
        {
            if (co.done || co.frame >= Time.frameCount) return;   // yielded during this frame
            switch (co.wait)
            {
                case WaitForEndOfFrame _: case Coroutine _: return;
                case WaitForSeconds w: co.waited += Time.deltaTime; if (co.waited < w.seconds - 1e-5) return; break;
                case WWW w: if (!w.isDone) return; break;
            }
            step(co);
        }

        static void step(Coroutine co)
        {
            while (!co.done)
            {
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e) { report(e); more = false; }
                if (co.done) return;   // stopped from inside
                if (!more) { finish(co); return; }
                object y = co.routine.Current;
                if (y is IEnumerator nested) y = start(co.owner, nested, null);
                co.wait = y; co.frame = Time.frameCount; co.waited = 0;
                if (y is Coroutine c)
                {
                    if (c.done) continue;   // already over: go straight on
                    (c.waiters ??= new List<Coroutine>()).Add(co);
                }
                else if (y is WaitForEndOfFrame) co.eofFrame = inFrame && !inEof ? Time.frameCount : Time.frameCount + 1;
                return;
            }
        }

        // Those waiting on it go on in the same frame.
        static void finish(Coroutine co)
        {
            co.done = true;
            running.Remove(co);
            foreach (var w in co.waiters?.ToArray() ?? new Coroutine[0]) if (!w.done && w.wait == co) step(w);
        }

        internal static void stop(Func<Coroutine, bool> which)
        {
            foreach (var co in running.ToArray()) if (which(co)) { co.done = true; running.Remove(co); }
        }

        // ---- Host.fill ----
        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] assets = { typeof(Sprite), typeof(Font), typeof(AudioClip), typeof(Material), typeof(Texture), typeof(Texture2D) };

        // Public or [SerializeField], not [HideInInspector]/[NonSerialized], of the game's classes.
        static FieldInfo[] fieldsOf(Type type)
        {
            if (serialized.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                list.InsertRange(0, Array.FindAll(t.GetFields(declared), x => (x.IsPublic || x.IsDefined(typeof(SerializeField)))
                    && !x.IsInitOnly && !x.IsDefined(typeof(HideInInspector)) && !x.IsDefined(typeof(NonSerializedAttribute))
                    && fillable(x.FieldType.IsArray ? x.FieldType.GetElementType() : x.FieldType)));
            return serialized[type] = list.ToArray();
        }
        static bool fillable(Type t) => t == typeof(GameObject) || Array.IndexOf(assets, t) >= 0 || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;

        internal static void fill(GameObject g, Func<Type, string, int> arrayLength, int depth)
        {
            if (depth > 16) return;
            foreach (var c in g.components.ToArray())
                foreach (var f in fieldsOf(c.GetType()))
                {
                    if (!f.FieldType.IsArray)
                    {
                        if (f.GetValue(c) == null) f.SetValue(c, make(f.FieldType, f.Name, c, arrayLength, depth));
                        continue;
                    }
                    var et = f.FieldType.GetElementType();
                    var a = (Array)f.GetValue(c);
                    if (a == null) f.SetValue(c, a = Array.CreateInstance(et, Math.Max(0, arrayLength?.Invoke(c.GetType(), f.Name) ?? 0)));
                    for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(make(et, f.Name + "_" + i, c, arrayLength, depth), i);
                }
        }

        static Object make(Type t, string name, Component owner, Func<Type, string, int> arrayLength, int depth)
        {
            if (Array.IndexOf(assets, t) >= 0)
            {
                var asset = t == typeof(Texture2D) ? new Texture2D(64, 64) : (Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            // Built and filled outside the scene, then parented, so it wakes (if at all) complete.
            var child = new GameObject(name, prefabs);
            Object r = t == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(t) ? child.transform : child.AddComponent(t);
            fill(child, arrayLength, depth + 1);
            child.transform.SetParent(owner.transform, false);
            return r;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        internal static void reset() { deltaTime = unscaledDeltaTime = time = unscaledTime = 0f; frameCount = 0; timeScale = 1f; }
    }

    /// <summary>Keyboard and pointer as the host feeds them; there is no gamepad.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), pending = new HashSet<KeyCode>();
        internal static bool held, pressed, released, nextHeld;
        internal static Vector3 pos, nextPos;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static float GetAxis(string axisName) => 0f;
        public static bool GetButtonDown(string buttonName) => false;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
        public static Vector3 mousePosition => pos;

        internal static void beginFrame()
        {
            (down, pending) = (pending, down);
            pressed = nextHeld && !held; released = held && !nextHeld;
            held = nextHeld; pos = nextPos;
        }
        internal static void endFrame() { down.Clear(); pressed = released = false; }
        internal static void reset() { down.Clear(); pending.Clear(); held = pressed = released = nextHeld = false; pos = nextPos = Vector3.zero; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
    }
}
