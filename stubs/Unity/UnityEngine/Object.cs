// Stand-in for the Unity 3 engine's scene objects (UnityEngine.Object, GameObject, Component,
// Transform): a GameObject tree with names, Unity 3 own "active" flags, components, Instantiate
// (clones a tree; copies public and [SerializeField] fields like the engine's serializer, with
// references inside the tree pointed at the clones), Destroy at the end of the frame and
// Unity's "destroyed object == null" semantics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        string objName = "";
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && !this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (comp != null) go = comp.gameObject;
            if (go == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> made = new List<Component>();
            GameObject clone = CloneTree(go, null, map, made);
            clone.name = go.name + "(Clone)";
            foreach (Component c in made) CopyFields(map[c], c, map, 0);
            clone.EnterScene();
            return comp != null ? map[comp] : clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            GameObject go = o as GameObject;
            Transform t = go != null ? go.transform : ((Component)o).transform;
            t.position = position;
            t.localRotation = rotation;
            return o;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject g = new GameObject(src.name, false);
            g.activeSelf = src.activeSelf;
            g.tag = src.tag;
            map[src] = g;
            map[src.transform] = g.transform;
            Transform st = src.transform, gt = g.transform;
            gt.localPosition = st.localPosition; gt.localScale = st.localScale; gt.localRotation = st.localRotation;
            if (parent != null) gt.SetParentRaw(parent);
            foreach (Component c in src.comps)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)n).enabledFlag = b.enabledFlag;
                g.comps.Add(n);
                map[c] = n;
                made.Add(c);
            }
            foreach (Transform ch in st.children) CloneTree(ch.gameObject, gt, map, made);
            return g;
        }

        static readonly object Skip = new object();

        // Copies the fields the engine serializes: public ones and [SerializeField] ones.
        static void CopyFields(object dst, object src, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))) continue;
                    object v = CopyValue(f.GetValue(src), f.FieldType, map, depth);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Delegate).IsAssignableFrom(type) || typeof(IDictionary).IsAssignableFrom(type) || depth > 8) return Skip;
            if (v == null) return null;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type vt = v.GetType();
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt == typeof(decimal)) return v;
            if (vt.IsArray)
            {
                Array a = (Array)v;
                Type et = vt.GetElementType();
                Array n = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), et, map, depth + 1); if (e != Skip) n.SetValue(e, i); }
                return n;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList a = (IList)v;
                Type et = vt.GetGenericArguments()[0];
                IList n = (IList)Activator.CreateInstance(vt);
                foreach (object x in a) { object e = CopyValue(x, et, map, depth + 1); n.Add(e == Skip ? null : e); }
                return n;
            }
            if (vt.IsValueType) { object box = v; CopyFields(box, v, map, depth + 1); return box; }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is ICollection))
            {
                object n = Activator.CreateInstance(vt, true);
                CopyFields(n, v, map, depth + 1);
                return n;
            }
            return Skip;
        }

        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
        /// <summary>
        /// The delay t is ignored and the object is queued exactly as by Destroy(obj), while Unity
        /// waits t seconds before destroying it.
        /// </summary>
        public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go != null) go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.scene.ToArray())
                if (go.activeSelf) foreach (Component c in go.comps) if (c is T) return (T)(Object)c;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go != null ? go.transform : null; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool active { get { return go.active; } set { go.active = value; } }
        public Collider collider { get { return go.collider; } }
        public Renderer renderer { get { return go.renderer; } }
        public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.awoken && go.activeSelf && go.inScene) mb.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        readonly Transform trans;
        internal bool activeSelf = true, inScene, keep;
        internal long serial;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, !Engine.buildingPrefab) { }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool enterScene)
        {
            this.name = name;
            trans = new Transform();
            trans.go = this;
            comps.Add(trans);
            serial = ++Engine.serialCounter;
            if (enterScene) { inScene = true; Engine.scene.Add(this); }
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }
        public bool active { get { return activeSelf; } set { SetActiveSelf(value); } }
        public void SetActive(bool value) { SetActiveSelf(value); }
        public bool activeInHierarchy { get { return activeSelf && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Unlike Unity, which gives null when no Collider or Renderer is attached, these two add
        /// one on first use and so never return null.
        /// </summary>
        public Collider collider { get { return GetComponent<Collider>() ?? AddComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>() ?? AddComponent<Renderer>(); } }

        public void SetActiveRecursively(bool state)
        {
            SetActiveSelf(state);
            foreach (Transform c in trans.children.ToArray()) c.gameObject.SetActiveRecursively(state);
        }

        internal void SetActiveSelf(bool v)
        {
            if (activeSelf == v || destroyed) return;
            activeSelf = v;
            if (!inScene) return;
            foreach (Component c in comps.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (v) { if (!mb.awoken) mb.DoAwake(); else if (mb.enabled) mb.Call("OnEnable"); }
                else { if (mb.awoken && mb.enabled) mb.Call("OnDisable"); mb.StopAllCoroutines(); }
                if (!activeSelf) break;
            }
        }

        // A tree built outside the scene (a clone, a prefab part) enters it: Awake on the active ones.
        internal void EnterScene()
        {
            List<GameObject> all = new List<GameObject>();
            Collect(all);
            foreach (GameObject g in all) { g.inScene = true; g.serial = ++Engine.serialCounter; Engine.scene.Add(g); }
            foreach (GameObject g in all)
                if (g.activeSelf && !g.destroyed)
                    foreach (Component c in g.comps.ToArray()) { MonoBehaviour mb = c as MonoBehaviour; if (mb != null && !mb.awoken && !mb.destroyed) mb.DoAwake(); }
        }

        internal void Collect(List<GameObject> all)
        {
            all.Add(this);
            foreach (Transform c in trans.children) c.gameObject.Collect(all);
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            // The engine's serializer never leaves a serialized array null: it starts empty.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            comps.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && inScene && activeSelf) mb.DoAwake();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T && !c.destroyed) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in comps) if (c.GetType().Name == type && !c.destroyed) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            List<T> r = new List<T>();
            foreach (Component c in comps) if (c is T && !c.destroyed) r.Add((T)(object)c);
            return r.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            T[] r = GetComponentsInChildren<T>();
            return r.Length > 0 ? r[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> r = new List<T>();
            List<GameObject> all = new List<GameObject>();
            Collect(all);
            foreach (GameObject g in all)
                if (includeInactive || g.activeSelf) r.AddRange(g.GetComponents<T>());
            return r.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            bool any = false;
            foreach (Component c in comps.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && mb.Call(methodName, value)) any = true;
            }
            if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) { return Engine.FindActive(name, null); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Vector3 scale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 localScale { get { return scale; } set { scale = value; } }
        /// <summary>
        /// Here rotation is just the local rotation, with no parent's rotation composed in as Unity
        /// does, and setting it sets localRotation.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 lossyScale
        {
            get { Vector3 p = parentT != null ? parentT.lossyScale : Vector3.one; return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z); }
        }
        /// <summary>
        /// World position combines only the parents' positions and scales; unlike Unity, a parent's
        /// rotation is never applied to the offset.
        /// </summary>
        public Vector3 position
        {
            get
            {
                if (parentT == null) return localPosition;
                Vector3 p = parentT.position, s = parentT.lossyScale;
                return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
            }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 p = parentT.position, s = parentT.lossyScale;
                localPosition = new Vector3(Div(value.x - p.x, s.x), Div(value.y - p.y, s.y), Div(value.z - p.z, s.z));
            }
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 world = position, size = lossyScale;
                SetParentRaw(value);
                position = world;
                Vector3 p = parentT != null ? parentT.lossyScale : Vector3.one;
                scale = new Vector3(Div(size.x, p.x), Div(size.y, p.y), Div(size.z, p.z));
            }
        }
        internal void SetParentRaw(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }
    }
}
