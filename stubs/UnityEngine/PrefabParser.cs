// Stand-in for Unity's prefab assets: builds a GameObject template from a prefab text file (src/Resources/**/*.txt).
// One object a line, children indented two spaces more than their parent; a line starting with '#' is a comment.
//   Line      := Indent ['!'] Name { ' ' Component }        '!' = inactive; Name: a run of non-spaces or "quoted"
//   Component := TypeName [ '(' Member '=' Value { ',' Member '=' Value } ')' ]
//   Value     := number | true | false | "text" (\" \n \\) | (x,y) | (x,y,z) | #RRGGBB | #RRGGBBAA
//              | Identifier (an enum member; for a Sprite Resources Sprites/<name>, for an AudioClip Sound/<name>)
//              | [Value, ...] (array or List) | {Member=Value, ...} (a small [Serializable] object)
//              | &Path (the object at Path below the root, & alone the root: as GameObject, Transform or component)
//              | Component.Method (for a UnityEvent member: a persistent call to Method of that component on the object)
// TypeName: engine or game type, full or short name. Members: fields (any access) or settable properties.
// Components are added in order (a type the object already has is not added again). Transform / RectTransform
// name the object's own. An object with a UI component, or under a RectTransform, gets a RectTransform.
// Values are set once the whole tree is built, so references may point forward.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class PrefabParser
    {
        class Node
        {
            public char k;
            public string s;
            public List<Node> items = new List<Node>();
            public List<string> keys = new List<string>();
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static GameObject Load(string file)
        {
            GameObject root = null;
            List<GameObject> stack = new List<GameObject>();
            List<(object, string, Node, GameObject, int)> sets = new List<(object, string, Node, GameObject, int)>();
            string[] lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
            {
                if (lines[n].Trim().Length == 0 || lines[n].TrimStart().StartsWith("#"))
                    continue;
                try
                {
                    Reader r = new Reader(lines[n]);
                    int depth = r.Skip() / 2;
                    if (depth > stack.Count || depth == 0 && root != null)
                        throw new FormatException("bad indent");
                    bool off = r.Eat('!');
                    GameObject g = new GameObject(r.Peek('"') ? r.Str() : r.Word(" "));
                    if (depth == 0)
                    {
                        root = g;
                        GameObject.roots.Remove(g);
                        g.scene = false;
                    }
                    else
                    {
                        g.transform.Link(stack[depth - 1].transform);
                        if (stack[depth - 1].transform is RectTransform)
                            g.UseRect();
                    }
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(g);
                    g.active = !off;
                    for (r.Skip(); !r.End; r.Skip())
                    {
                        string tn = r.Word(" (");
                        Type t = FindType(tn) ?? throw new FormatException("no type " + tn);
                        // A Unity prefab object may hold several components of one type. Here, a
                        // type the object already has names that component, so its members are set
                        // again. Transform and RectTransform name the object itself.
                        object c = typeof(Transform).IsAssignableFrom(t) ? g : (object)g.comps.Find(x => x.GetType() == t) ?? g.AddComponent(t);
                        if (t == typeof(RectTransform))
                            g.UseRect();
                        if (!r.Eat('('))
                            continue;
                        do
                        {
                            r.Skip();
                            string m = r.Word("= ");
                            r.Skip();
                            r.Need('=');
                            sets.Add((c, m, r.Value(), g, n + 1));
                            r.Skip();
                        }
                        while (r.Eat(','));
                        r.Need(')');
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(file + ":" + (n + 1) + ": " + e.Message, e);
                }
            }
            foreach ((object o, string m, Node v, GameObject g, int n) in sets)
                try
                {
                    Set(o is GameObject go ? go.transform : o, m, v, root.transform, g);
                }
                catch (Exception e)
                {
                    throw new FormatException(file + ":" + n + ": " + m + ": " + e.Message, e);
                }
            return root;
        }

        // A value written as in the format; &Path is below root (from the scene root when root is null).
        public static object ParseValue(string text, Type type, Transform root)
        {
            return Convert(new Reader(text).Value(), type, root, root?.gameObject, null);
        }

        // Among the engine and the assemblies that use it: full name, else a unique short name.
        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found))
                return found;
            if (types.Count == 0)
                try { Assembly.Load("Assembly-CSharp"); } catch (IOException) { }
            List<Type> hits = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(x => x.Name == "UnityEngine"))
                    foreach (Type t in Types(a))
                        if (t.FullName == name)
                            return types[name] = t;
                        else if (t.Name == name)
                            hits.Add(t);
            if (hits.Count > 1)
                throw new FormatException("ambiguous type " + name);
            return types[name] = hits.FirstOrDefault();
        }

        static Type[] Types(Assembly a)
        {
            try
            {
                return a.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        static void Set(object o, string m, Node v, Transform root, GameObject self)
        {
            FieldInfo f = null;
            for (Type t = o.GetType(); f == null && t != null; t = t.BaseType)
                f = t.GetField(m, Any);
            PropertyInfo p = f != null ? null : o.GetType().GetProperty(m) ?? throw new FormatException(o.GetType().Name + " has no member " + m);
            object cur = f != null ? f.GetValue(o) : p.CanRead ? p.GetValue(o) : null;
            object val = Convert(v, f?.FieldType ?? p.PropertyType, root, self, cur);
            if (f != null)
                f.SetValue(o, val);
            else
                p.SetValue(o, val);
        }

        static object Convert(Node v, Type t, Transform root, GameObject self, object cur)
        {
            if (typeof(UnityEventBase).IsAssignableFrom(t))
            {
                UnityEventBase e = (UnityEventBase)(cur ?? Activator.CreateInstance(t));
                foreach (Node w in v.k == '[' ? v.items : new List<Node> { v })
                {
                    int dot = w.s.LastIndexOf('.');
                    Type ct = FindType(w.s.Substring(0, Math.Max(dot, 0))) ?? throw new FormatException("no type in " + w.s);
                    // Unity's persistent listeners may target any object. Here each call targets a
                    // component of the named type on this same object, found with GetComponent,
                    // and the call keeps only the method name.
                    e.calls.Add((self.GetComponent(ct) ?? throw new FormatException("no " + ct.Name + " on " + self.name), w.s.Substring(dot + 1)));
                }
                return e;
            }
            switch (v.k)
            {
                case '&':
                    GameObject g = v.s.Length == 0 ? root.gameObject : root == null ? GameObject.Find(v.s) : root.Find(v.s)?.gameObject;
                    if (g == null)
                        throw new FormatException("no object " + v.s);
                    return t.IsAssignableFrom(typeof(GameObject)) ? g : (object)g.GetComponent(t);
                case '(':
                    float[] f = v.items.Select(n => float.Parse(n.s, CultureInfo.InvariantCulture)).ToArray();
                    if (t == typeof(Vector2))
                        return new Vector2(f[0], f[1]);
                    return t == typeof(Rect) ? new Rect(f[0], f[1], f[2], f[3]) : (object)new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
                case '[':
                    Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    IList l = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                    foreach (Node n in v.items)
                        l.Add(Convert(n, et, root, self, null));
                    if (!t.IsArray)
                        return l;
                    Array a = Array.CreateInstance(et, l.Count);
                    l.CopyTo(a, 0);
                    return a;
                case '{':
                    object o = Activator.CreateInstance(t);
                    for (int i = 0; i < v.items.Count; i++)
                        Set(o, v.keys[i], v.items[i], root, self);
                    return o;
            }
            string s = v.s;
            if (t == typeof(string) || t == typeof(object))
                return s;
            if (t == typeof(bool))
                return bool.Parse(s);
            if (t.IsEnum)
                return Enum.Parse(t, s);
            if (t == typeof(Color))
            {
                uint u = uint.Parse(s.Substring(1), NumberStyles.HexNumber);
                u = s.Length == 7 ? u << 8 | 0xFF : u;
                return new Color((u >> 24) / 255f, (u >> 16 & 255) / 255f, (u >> 8 & 255) / 255f, (u & 255) / 255f);
            }
            // A Unity prefab refers to its assets directly, wherever they lie. Here an asset value
            // is loaded by name from Resources, under Sprites/ for a Sprite and Sound/ for an
            // AudioClip, and a name Resources cannot find gives null.
            if (typeof(Object).IsAssignableFrom(t))
                return Resources.Load((t == typeof(Sprite) ? "Sprites/" : t == typeof(AudioClip) ? "Sound/" : "") + s, t);
            return System.Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
        }

        class Reader
        {
            const string Stop = " ,)]}";
            string s;
            int i;

            public Reader(string s)
            {
                this.s = s;
            }

            public bool End { get { return i >= s.Length; } }
            public bool Peek(char c) { return i < s.Length && s[i] == c; }

            public int Skip()
            {
                int b = i;
                while (Peek(' '))
                    i++;
                return i - b;
            }

            public bool Eat(char c)
            {
                if (!Peek(c))
                    return false;
                i++;
                return true;
            }

            public void Need(char c)
            {
                if (!Eat(c))
                    throw new FormatException("'" + c + "' expected at column " + (i + 1));
            }

            public string Word(string stop)
            {
                int b = i;
                while (i < s.Length && stop.IndexOf(s[i]) < 0)
                    i++;
                return s.Substring(b, i - b);
            }

            public string Str()
            {
                Need('"');
                StringBuilder b = new StringBuilder();
                while (s[i] != '"')
                {
                    char c = s[i++];
                    if (c == '\\')
                        c = s[i++] == 'n' ? '\n' : s[i - 1];
                    b.Append(c);
                }
                i++;
                return b.ToString();
            }

            public Node Value()
            {
                Skip();
                Node n = new Node { k = End ? 'w' : s[i] };
                if (n.k == '"')
                    n.s = Str();
                else if (n.k == '&')
                {
                    i++;
                    n.s = Peek('"') ? Str() : Word(Stop);
                }
                else if ("([{".IndexOf(n.k) >= 0)
                {
                    char close = ")]}"["([{".IndexOf(n.k)];
                    i++;
                    Skip();
                    if (!Eat(close))
                    {
                        do
                        {
                            Skip();
                            if (n.k == '{')
                            {
                                n.keys.Add(Word("= "));
                                Skip();
                                Need('=');
                            }
                            n.items.Add(Value());
                            Skip();
                        }
                        while (Eat(','));
                        Need(close);
                    }
                }
                else
                {
                    n.k = 'w';
                    n.s = Word(Stop);
                }
                return n;
            }
        }
    }
}
