// Stand-in for Unity's UnityEngine.GameObject: activation with Awake/OnEnable/OnDisable, components, Find, SendMessage, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal List<Component> comps = new List<Component>();
        internal bool active = true, scene = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            _name = name;
            comps.Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            comps[0].go = this;
            roots.Add(this);
            foreach (Type t in components)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        public Transform transform { get { return (Transform)comps[0]; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !dead && (transform._parent == null ? scene : transform._parent.go.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Sync(true);
        }

        // Brings each component's state in line with activation: Awake once, then OnEnable / OnDisable on changes.
        internal void Sync(bool deep)
        {
            foreach (Component c in comps.ToArray())
            {
                if (c.dead)
                    continue;
                if (!c.awoken && activeInHierarchy)
                {
                    c.awoken = true;
                    c.Send("Awake");
                }
                bool want = activeInHierarchy && !c.dead && (!(c is Behaviour b) || b.enabled);
                if (want != c.on)
                {
                    c.on = want;
                    c.Send(want ? "OnEnable" : "OnDisable");
                }
            }
            if (deep)
                foreach (Transform t in transform.children.ToArray())
                    t.go.Sync(true);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Only the first type of each RequireComponent is added in this stub, unlike Unity,
            // whose attribute can name up to three types and adds each one that is missing.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (r.m_Type0 == typeof(RectTransform))
                    UseRect();
                else if (GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.go = this;
            comps.Add(c);
            Sync(false);
            return c;
        }

        // A UI object's transform is a RectTransform: swaps the plain one, keeping place, values and children.
        internal RectTransform UseRect()
        {
            Transform o = transform;
            if (o is RectTransform rt)
                return rt;
            RectTransform r = new RectTransform { go = this, _parent = o._parent, children = o.children, localPosition = o.localPosition, localScale = o.localScale };
            comps[0] = r;
            foreach (Transform c in r.children)
                c._parent = r;
            if (o._parent != null)
                o._parent.children[o._parent.children.IndexOf(o)] = r;
            o.dead = true;
            return r;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in comps)
                if (c is T x)
                    return x;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return comps.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return comps.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<GameObject> l = new List<GameObject>();
            Walk(l, includeInactive);
            return l.SelectMany(g => g.comps.OfType<T>()).ToArray();
        }

        void Walk(List<GameObject> l, bool all)
        {
            if (!all && !activeInHierarchy)
                return;
            l.Add(this);
            foreach (Transform t in transform.children)
                t.go.Walk(l, all);
        }

        // Every active object of the scene, depth first.
        internal static List<GameObject> Live()
        {
            List<GameObject> l = new List<GameObject>();
            foreach (GameObject r in roots.ToArray())
                r.Walk(l, false);
            return l;
        }

        // "/A/B" from a scene root; "A/B" or "A" from any active object named A.
        public static GameObject Find(string path)
        {
            string[] p = path.TrimStart('/').Split(new[] { '/' }, 2);
            IEnumerable<GameObject> from = path.StartsWith("/") ? roots.ToList() : Live();
            foreach (GameObject g in from)
            {
                Transform t = g._name == p[0] && g.activeInHierarchy ? g.transform.Find(p.Length > 1 ? p[1] : "") : null;
                if (t != null && t.go.activeInHierarchy)
                    return t.go;
            }
            return null;
        }

        // To every enabled Behaviour (and other component) that declares the method, on an active object.
        public void SendMessage(string method, object value = null)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component c in comps.ToArray())
                if (!(c is Behaviour b) || b.enabled)
                    c.Send(method, value);
        }

        internal void Kill()
        {
            if (dead)
                return;
            foreach (Transform t in transform.children.ToArray())
                t.go.Kill();
            foreach (Component c in comps.ToArray())
                if (!(c is Transform))
                    c.Kill();
            transform.Unlink();
            dead = transform.dead = true;
        }

        // Instantiate: copies the hierarchy (MemberwiseClone of each component), then points references into it at the copies.
        internal static Object Clone(Object o, Transform parent)
        {
            GameObject src = o as GameObject ?? (o as Component)?.go;
            if (src == null)
                return o.Copy();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject g = src.CloneTree(map);
            // Every instance field, private and non-serialized ones too, is copied and remapped in
            // this stub, unlike Unity's Instantiate, which copies only serialized fields and
            // leaves the rest at their initial values.
            foreach (Object c in map.Values.ToArray())
                if (c is Component k)
                    foreach (FieldInfo f in Fields(k.GetType()))
                        f.SetValue(k, Remap(f.GetValue(k), map));
            g.transform._parent = null;
            g._name = src._name + "(Clone)";
            g.transform.Link(parent);
            g.Sync(true);
            return map[o];
        }

        GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject g = (GameObject)Copy();
            map[this] = g;
            g.comps = new List<Component>();
            foreach (Component c in comps)
            {
                Component k = (Component)c.Copy();
                k.go = g;
                k.awoken = k.started = k.on = false;
                g.comps.Add(k);
                map[c] = k;
            }
            foreach (Transform t in transform.children)
                t.go.CloneTree(map);
            return g;
        }

        static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] Fields(Type type)
        {
            if (!fields.TryGetValue(type, out FieldInfo[] a))
            {
                List<FieldInfo> l = new List<FieldInfo>();
                for (Type t = type; t != typeof(Component); t = t.BaseType)
                    l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fields[type] = a = l.ToArray();
            }
            return a;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object u)
                return map.TryGetValue(u, out Object m) ? m : v;
            if (v is Events.UnityEventBase e)
                return e.Clone(map);
            if (v is Array a)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                    b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l)
                    n.Add(Remap(x, map));
                return n;
            }
            return v;
        }
    }
}
