// Stand-in for Unity's runtime API (UnityEngine): Object, GameObject, Component, Transform, RectTransform, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string m_Name = "";
        internal bool destroyed;

        public string name { get => GetName(); set => SetName(value ?? ""); }
        internal virtual string GetName() => m_Name;
        internal virtual void SetName(string value) => m_Name = value;

        internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            return la && lb ? ReferenceEquals(a, b) : la == lb;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => id;
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, parent != null);

        /// <summary>Destroys at the end of the current frame (or at Engine.Flush()).</summary>
        public static void Destroy(Object obj) => Engine.QueueDestroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (Alive(go)) go.transform.Root.gameObject.dontDestroy = true;
        }

        /// <summary>Any live component of that type on an active object, else null.</summary>
        public static Object FindAnyObjectByType(Type type) => Engine.FindAll(type).FirstOrDefault();
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            // Only the constructor runs here, whereas Unity also calls Awake and OnEnable on a
            // newly created ScriptableObject.
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }
    }

    public enum Space { World = 0, Self = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, dontDestroy;
        bool m_Active = true;
        int m_Layer;
        string m_Tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset, bool rect = false)
        {
            this.name = name;
            isAsset = asset;
            AttachTransform(rect ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        void AttachTransform(Transform t)
        {
            t.m_GameObject = this;
            if (components.Count > 0) components[0] = t; else components.Add(t);
        }

        /// <summary>Swaps the plain Transform for a RectTransform (UI objects), keeping place and hierarchy.</summary>
        internal void EnsureRectTransform()
        {
            var old = transform;
            if (old is RectTransform) return;
            var rt = new RectTransform
            {
                m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale,
                m_Parent = old.m_Parent,
            };
            rt.m_Children.AddRange(old.m_Children);
            foreach (var c in rt.m_Children) c.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            AttachTransform(rt);
            old.destroyed = true;
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any number is stored here, whereas Unity accepts only layers 0 to 31 and logs an error
        /// otherwise.
        /// </summary>
        public int layer { get => m_Layer; set => m_Layer = value; }
        /// <summary>
        /// Any string is taken here, with null becoming "Untagged", whereas Unity throws for a tag
        /// that is not defined in its tag list.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => m_Active && (transform.m_Parent == null || transform.m_Parent.gameObject.activeInHierarchy);
        internal bool IsLive => !isAsset && !destroyed;

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            m_Active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform)) { EnsureRectTransform(); return transform; }
            var c = AddRaw(type);
            Serialized.Fill(c); // as a component loaded from a scene has them
            if (c is Behaviour b) Engine.Sync(b);
            return c;
        }

        /// <summary>Attaches a new component without any lifecycle call.</summary>
        internal Component AddRaw(Type type)
        {
            if (type.Namespace == "UnityEngine.UI") EnsureRectTransform();
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            c.OnAttached();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        public T GetComponentInChildren<T>() => InChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => InChildren<T>().ToArray();
        public void GetComponentsInChildren<T>(List<T> results) { results.Clear(); results.AddRange(InChildren<T>()); }

        /// <summary>Depth-first, self first; inactive objects (and their subtrees) skipped.</summary>
        internal IEnumerable<T> InChildren<T>()
        {
            if (!activeInHierarchy) yield break;
            foreach (var c in components.OfType<T>().ToArray()) yield return c;
            foreach (var child in transform.m_Children.ToArray())
                foreach (var c in child.gameObject.InChildren<T>()) yield return c;
        }

        /// <summary>This object and all its descendants, parents first.</summary>
        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var child in transform.m_Children.ToArray())
                foreach (var g in child.gameObject.Subtree()) yield return g;
        }

        internal void CopyStateFrom(GameObject o) { m_Active = o.m_Active; m_Layer = o.m_Layer; m_Tag = o.m_Tag; }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
        internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

        /// <summary>Called once when added to a GameObject (registries of colliders, cameras).</summary>
        internal virtual void OnAttached() { }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(results);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Engine.Sync(this); }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
    }

    /// <summary>Position is the parent's position plus the local one (no parent rotation or scale applied);
    /// rotation is the parent's rotation times the local one.</summary>
    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.position + m_LocalPosition;
            set => m_LocalPosition = m_Parent == null ? value : value - m_Parent.position;
        }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent == null ? value : m_Parent.rotation.Inverse * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            // Only value's x and y are used here, to set a rotation about z; Unity's setter turns
            // the transform so that its right axis points along value in 3D.
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
        }
        public Vector3 up
        {
            get => rotation * Vector3.up;
            // Only value's x and y are used here, to set a rotation about z; Unity's setter turns
            // the transform so that its up axis points along value in 3D.
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg);
        }

        public Transform parent { get => m_Parent; set => SetParent(value); }
        void SetParent(Transform p)
        {
            // A Transform replaced by a RectTransform (a UI component was added) hands over to its successor.
            if (p is { destroyed: true } && Alive(p.m_GameObject)) p = p.m_GameObject.transform;
            if (ReferenceEquals(p, m_Parent)) return;
            for (var t = p; t != null; t = t.m_Parent) if (ReferenceEquals(t, this)) return; // no cycles
            Vector3 wp = position; Quaternion wr = rotation;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
            if (p != null && p.gameObject.isAsset)
                foreach (var g in gameObject.Subtree()) g.isAsset = true;
            position = wp; rotation = wr;
            Engine.Refresh(gameObject);
        }

        internal Transform Root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount => m_Children.Count;
        public Transform GetChild(int index) => m_Children[index];

        /// <summary>A direct child by name; "a/b" walks down one level per part.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.m_Children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void Rotate(Vector3 axis, float angle) =>
            m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_OffsetMax;
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        /// <summary>Centred on the pivot: (-w/2, -h/2, w, h).</summary>
        public Rect rect => new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y);
        /// <summary>
        /// Stored apart from sizeDelta here; in Unity, offsetMax is derived from the anchored
        /// position, size and pivot, and setting it changes them.
        /// </summary>
        public Vector2 offsetMax { get => m_OffsetMax; set => m_OffsetMax = value; }
    }

    /// <summary>Which fields Unity serializes: instance, not readonly, not [NonSerialized], public or [SerializeField],
    /// of a serializable type; walked from the type up to (not including) UnityEngine.Object.</summary>
    internal static class Serialized
    {
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            lock (cache)
            {
                if (cache.TryGetValue(type, out var fs)) return fs;
                var list = new List<FieldInfo>();
                var chain = new List<Type>();
                for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) chain.Add(t);
                chain.Reverse(); // base class fields first, as Unity writes them
                foreach (var t in chain)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                            list.Add(f);
                return cache[type] = list.ToArray();
            }
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t == typeof(object)) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            if (t.IsValueType) return !t.IsGenericType || t.Namespace == "UnityEngine";
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            bool bcl = t.Namespace != null && (t.Namespace == "System" || t.Namespace.StartsWith("System."));
            return !bcl && !t.IsAbstract && !t.IsInterface && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false);
        }
        static bool IsElement(Type t) => !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(t);

        /// <summary>Unity's serializer defaults: each null string, array, list, UnityEvent or serializable class field gets its empty value.</summary>
        internal static void Fill(object target, int depth = 0)
        {
            if (depth > 7) return; // Unity's serialization depth limit
            foreach (var f in Fields(target.GetType()))
            {
                var t = f.FieldType;
                if (t.IsValueType || t.IsAbstract || typeof(Object).IsAssignableFrom(t)) continue;
                var v = f.GetValue(target);
                if (v == null)
                    f.SetValue(target, v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : New(t));
                if (v != null && t != typeof(string) && !t.IsArray && !(v is IList) && !(v is Events.UnityEventBase)) Fill(v, depth + 1);
            }
        }

        internal static object New(Type t) =>
            t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
    }

    /// <summary>Instantiate: a deep copy of a GameObject hierarchy (or of a ScriptableObject), with references into the
    /// copied hierarchy remapped to the copies.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool hasParent)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (original is ScriptableObject so)
            {
                var copy = ScriptableObject.CreateInstance(so.GetType());
                map[so] = copy;
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var o = (Object)Serialized.New(original.GetType());
                CopyFields(original, o, map);
                o.name = original.name + "(Clone)";
                return o;
            }
            bool asset = hasParent && parent != null && parent.gameObject.isAsset;
            var root = Build(src, map, asset);
            root.name = src.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            var rt = root.transform;
            if (hasParent) { rt.m_Parent = parent; parent?.m_Children.Add(rt); rt.m_LocalPosition = src.transform.m_LocalPosition; rt.m_LocalRotation = src.transform.m_LocalRotation; }
            else { rt.m_LocalPosition = src.transform.position; rt.m_LocalRotation = src.transform.rotation; }
            Engine.Refresh(root);
            return map[original];
        }

        static GameObject Build(GameObject src, Dictionary<Object, Object> map, bool asset)
        {
            var go = new GameObject(src.name, asset, src.transform is RectTransform);
            go.CopyStateFrom(src);
            map[src] = go;
            map[src.transform] = go.transform;
            CopyFields(src.transform, go.transform, map);
            foreach (var c in src.components.Skip(1)) map[c] = go.AddRaw(c.GetType());
            foreach (var child in src.transform.m_Children)
            {
                var cgo = Build(child.gameObject, map, asset);
                cgo.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(cgo.transform);
            }
            return go;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Serialized.Fields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, depth));
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Events.UnityEventBase e: return e.CloneWith(o => map.TryGetValue(o, out var m2) ? m2 : o);
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map, depth), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in l) list.Add(Copy(item, map, depth));
                    return list;
            }
            var t = v.GetType();
            if (t.IsValueType && (t.IsPrimitive || t.IsEnum || t.Namespace == "UnityEngine")) return v;
            if (depth >= 10) return null; // Unity's serialization depth limit
            var copy = Serialized.New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
