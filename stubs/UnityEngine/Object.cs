// Stand-in for Unity's UnityEngine.Object, Component, Behaviour and script attributes: lifetime, lookup, messages by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string _name;
        internal bool dead;

        public string name
        {
            get { return this is Component c ? c.go._name : _name; }
            set
            {
                if (this is Component c)
                    c.go._name = value;
                else
                    _name = value;
            }
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }

        // Destroyed objects compare equal to null, as in Unity.
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.dead;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool x = a, y = b;
            return x || y ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Object x ? this == x : o == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)GameObject.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)GameObject.Clone(original, parent);
        }

        // Immediate: OnDisable and OnDestroy run now; with a delay, at the end of the frame it falls due.
        public static void Destroy(Object o, float t = 0f)
        {
            // Unity defers even a Destroy with no delay to the end of the current frame. Here it
            // happens at once, so the object is already dead for the rest of the caller's code.
            if (t > 0f)
                EngineLoop.doomed.Add((Time.time + t, o));
            else if (o is GameObject g)
                g.Kill();
            else if (o is Component c && !(c is Transform))
                c.Kill();
            else if (!ReferenceEquals(o, null))
                o.dead = true;
        }

        /// <summary>
        /// The body is empty here. Unity keeps the object alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o)
        {
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> l = new List<T>();
            foreach (GameObject g in GameObject.Live())
                l.AddRange(g.comps.OfType<T>());
            return l.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal GameObject go;
        internal bool awoken, started, on;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }

        // Calls the method of that name (any access, 0 or 1 parameter) if the type declares one; exceptions are logged.
        internal void Send(string m, object arg = null)
        {
            (Type, string) k = (GetType(), m);
            if (!methods.TryGetValue(k, out MethodInfo mi))
            {
                for (Type t = GetType(); mi == null && t != typeof(Object); t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == m && x.GetParameters().Length <= 1);
                methods[k] = mi;
            }
            if (mi == null)
                return;
            try
            {
                mi.Invoke(this, mi.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal void Kill()
        {
            if (dead)
                return;
            if (on)
            {
                on = false;
                Send("OnDisable");
            }
            if (awoken)
                Send("OnDestroy");
            go.comps.Remove(this);
            dead = true;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                if (go != null)
                    go.Sync(false);
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && go.activeInHierarchy; } }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// Unity's attribute also takes two or three types, filling m_Type1 and m_Type2. This stub
        /// has only the one-type form.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ContextMenu : Attribute
    {
        public readonly string menuItem;

        public ContextMenu(string itemName)
        {
            menuItem = itemName;
        }
    }
}
