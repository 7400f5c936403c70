// Stand-in for the engine, written for this project: objects, components, the transform
// hierarchy, Instantiate and coroutine handles. Life.cs drives them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        public virtual string name { get => _name; set => _name = value ?? ""; }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// Clones a GameObject's tree (or a component's object, returning the clone's component, or
        /// an asset). The clone is a scene root; in a loaded scene its active objects wake at once.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject g) return (T)(Object)Cloner.tree(g, new Dictionary<Object, Object>());
            if (original is Component c) { var map = new Dictionary<Object, Object>(); Cloner.tree(c.go, map); return (T)map[c]; }
            var o = original.rawClone();
            o.name = original.name + "(Clone)";
            o.cloned(null);
            return (T)o;
        }

        // As in the engine, an object of an emptied scene, or a destroyed asset, compares equal to null.
        internal bool released;   // destroyed, or its scene was emptied
        internal virtual bool destroyed => released;
        /// <summary>
        /// Only sets the flag, and at once: no OnDestroy runs and the object stays in its hierarchy
        /// and root list, while Unity waits until after the current Update loop and then removes
        /// it. A component's own flag is never read, because a component's destroyed looks only at
        /// its GameObject.
        /// </summary>
        public static void Destroy(Object obj) => obj.released = true;   // the game destroys only textures
        public static bool operator ==(Object a, Object b) { bool an = a is null || a.destroyed, bn = b is null || b.destroyed; return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        internal Object rawClone() => (Object)MemberwiseClone();
        internal virtual void cloned(Dictionary<Object, Object> map) { }   // after the copy's references were remapped
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true, live, scene;   // live: active in the loaded scene; scene: a scene root

        public Transform transform { get; }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform._parent == null || transform._parent.go.activeInHierarchy);
        internal bool inScene => transform._parent == null ? scene : transform._parent.go.inScene;

        public GameObject(string name) : this(name, Life.roots) { scene = true; Life.sync(this); }
        internal GameObject(string name, List<GameObject> register)
        {
            this.name = name;
            // Every object gets a RectTransform here. Unity gives a GameObject made with new a
            // plain Transform, so the RectTransform casts in this stub succeed where Unity's would
            // fail.
            components.Add(transform = new RectTransform { go = this });
            register?.Add(this);
        }

        public void SetActive(bool value) { if (self != value) { self = value; Life.sync(this); } }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (live) Life.activate(c);
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default; }
        public T[] GetComponents<T>() => find<T>(false, true, false);
        public T GetComponentInChildren<T>(bool includeInactive = false) { var a = find<T>(true, includeInactive, true); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => find<T>(true, includeInactive, false);

        // Depth-first in sibling order; unless inactive ones are included, only objects active in hierarchy.
        T[] find<T>(bool deep, bool inactive, bool first)
        {
            var list = new List<T>();
            bool walk(GameObject g, bool active)
            {
                active = active && g.self;
                if (!active && !inactive) return false;
                foreach (var c in g.components) if (c is T t) { list.Add(t); if (first) return true; }
                if (deep) foreach (var k in g.transform.kids) if (walk(k.go, active)) return true;
                return false;
            }
            walk(this, transform._parent == null || transform._parent.go.activeInHierarchy);
            return list.ToArray();
        }

        /// <summary>The first object of that name active in hierarchy, anywhere in the scene.</summary>
        public static GameObject Find(string name)
        {
            GameObject walk(GameObject g)
            {
                if (!g.self) return null;
                // Only whole names match. Unity's GameObject.Find also takes a path such as
                // "Parent/Child", which matches nothing here.
                if (g.name == name) return g;
                foreach (var k in g.transform.kids) if (walk(k.go) is GameObject f) return f;
                return null;
            }
            foreach (var r in Life.roots) if (walk(r) is GameObject f) return f;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, enabledCalled, started;

        internal override bool destroyed => go is not null && go.released;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set { if (_enabled != value) { _enabled = value; Life.enabledChanged(this); } } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Life.start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        /// <summary>Starts the IEnumerator method of that name (private too), passing value if it takes one.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Life.method(GetType(), methodName, -1);
            var ps = m?.GetParameters();
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType) || ps.Length > 1)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return new Coroutine { done = true };
            }
            var args = ps.Length == 0 ? null : new[] { value == null || ps[0].ParameterType.IsInstanceOfType(value) ? value
                : Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            return Life.start(this, (IEnumerator)m.Invoke(this, args), methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Life.stop(c => c.owner == this && c.routine == routine);
        public void StopCoroutine(string methodName) => Life.stop(c => c.owner == this && c.method == methodName);
        public void StopCoroutine(Coroutine routine) => Life.stop(c => c == routine);
        public void StopAllCoroutines() => Life.stop(c => c.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> kids = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>The parent chain's local positions summed (scale ignored).</summary>
        public Vector3 position
        {
            // A parent at (10, 0, 0) scaled by 2 with a child at local (1, 0, 0) gives 11 here but
            // 12 in Unity, because Unity also applies each parent's scale and rotation.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
        public Transform parent { get => _parent; set => SetParent(value); }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        /// <summary>A direct child by name, inactive ones included.</summary>
        public Transform Find(string name) => kids.Find(k => k.go.name == name);
        public Transform FindChild(string name) => Find(name);

        public void SetParent(Transform parent) => SetParent(parent, true);
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == _parent) return;
            for (var p = parent; p != null; p = p._parent) if (p == this) throw new ArgumentException("cannot parent " + name + " under itself");
            var world = position;
            bool wasInScene = go.inScene;
            if (_parent != null) _parent.kids.Remove(this); else { Life.roots.Remove(go); Life.prefabs.Remove(go); }
            _parent = parent;
            if (parent != null) parent.kids.Add(this);
            else { go.scene = wasInScene; (wasInScene ? Life.roots : Life.prefabs).Add(go); }
            if (worldPositionStays) position = world;
            Life.sync(go);
        }

        public void SetAsLastSibling()
        {
            if (_parent != null) { _parent.kids.Remove(this); _parent.kids.Add(this); return; }
            var list = go.scene ? Life.roots : Life.prefabs;
            list.Remove(go); list.Add(go);
        }
    }

    /// <summary>Every object's transform; anchoredPosition is localPosition's x, y (centred anchors).</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A started coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;          // what it yielded last
        internal int frame, eofFrame;  // frame of that yield; frame whose end resumes it
        internal double waited;        // scaled seconds waited on a WaitForSeconds
        internal bool done;
        internal List<Coroutine> waiters;
        internal Coroutine() { }
    }

    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        internal static GameObject tree(GameObject src, Dictionary<Object, Object> map)
        {
            var root = copy(src, map);
            foreach (var k in map.Values)
                if (k is Component c && !(c is Transform))
                {
                    foreach (var f in fieldsOf(c.GetType())) f.SetValue(c, remap(f.GetValue(c), map));
                    c.cloned(map);
                }
            root.name = src.name + "(Clone)";
            root.scene = true;
            Life.roots.Add(root);
            Life.sync(root);
            return root;
        }

        static GameObject copy(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, null) { self = src.self };
            RectTransform t = (RectTransform)g.transform, st = (RectTransform)src.transform;
            t.localPosition = st.localPosition; t.localScale = st.localScale; t.sizeDelta = st.sizeDelta;
            map[src] = g; map[st] = t;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones too. Unity's
                // Instantiate copies only serialized fields and leaves the rest at their initial
                // values.
                var k = (Component)c.rawClone();
                k.go = g; k.awoken = k.started = k.enabledCalled = false;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var kid in src.transform.kids)
            {
                var kt = copy(kid.go, map).transform;
                kt._parent = t;
                t.kids.Add(kt);
            }
            return g;
        }

        // References into the cloned tree point at the clones; arrays are copied, as serialized data is.
        static object remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            // A List or other collection stays shared between the original and the clone, because
            // only Objects and arrays are remapped. Unity copies serialized lists just as it
            // copies arrays.
            if (!(v is Array a)) return v;
            var b = (Array)a.Clone();
            if (!b.GetType().GetElementType().IsValueType) for (int i = 0; i < b.Length; i++) b.SetValue(remap(b.GetValue(i), map), i);
            return b;
        }

        static FieldInfo[] fieldsOf(Type type)
        {
            if (fields.TryGetValue(type, out var f)) return f;
            var list = new List<FieldInfo>();
            for (var t = type; t != typeof(Component); t = t.BaseType)
                list.AddRange(Array.FindAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => !x.IsInitOnly));
            return fields[type] = list.ToArray();
        }
    }
}
