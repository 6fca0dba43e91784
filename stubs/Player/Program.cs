// The start: boots the scene, then reads one command a line from standard input and runs a frame after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    /// <summary>
    /// Frames advance only from this loop, one after each command line, and not on a clock of their
    /// own as in a Unity player.
    /// </summary>
    public static void Main()
    {
        Boot.Scene();
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Try(() => Run(line.Trim()));
            Try(() => EngineLoop.Step());
        }
        if (!Application.QuitRequested)
            Application.Quit();
    }

    static void Try(Action a)
    {
        try
        {
            a();
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
        }
    }

    // The purchase check stays in force: the inspector commands reach nothing that grants no-ads.
    static readonly string[] Paid = { "Purchase", "Purchaser", "PlayerRecords", "isOpenAd", "isRemoveBanner", "RmoveAdsCallBack" };

    public static void Run(string line)
    {
        string[] w = Split(line);
        if (w.Length == 0)
            return;
        if ((w[0] == "call" || w[0] == "set" || w[0] == "add") && w.Skip(1).Take(2).Any(x => Paid.Any(x.Contains)))
            throw new Exception("the purchase is not reachable from the inspector");
        switch (w[0])
        {
            case "show":
                Show(w.Length > 1 ? Find(w[1]).transform : null);
                break;
            case "click":
                Button b = Find(w[1]).GetComponent<Button>();
                if (b == null || !b.isActiveAndEnabled || !b.IsInteractable())
                    throw new Exception("no interactable button at " + w[1]);
                b.onClick.Invoke();
                break;
            case "gui":
                GUI.SimulateClick(new Vector2(Num(w[1]), Num(w[2])));
                break;
            case "key":
                Input.SimulateKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
                break;
            case "touch":
                Input.SimulateTouch(new Vector2(Num(w[1]), Num(w[2])));
                break;
            case "release":
                Input.SimulateRelease();
                break;
            case "wait":
                EngineLoop.Run(Num(w[1]));
                break;
            case "add":
                Find(w[1]).AddComponent(FindType(w[2]));
                break;
            case "set":
                Set(Find(w[1]), w[2], line.Substring(line.IndexOf(w[2], line.IndexOf(w[1]) + w[1].Length) + w[2].Length).Trim());
                break;
            case "call":
                if (w[1].Contains('/') || !w[1].Contains('.'))
                    Call(Find(w[1]), w[2], w.Skip(3).ToArray());
                else
                    Call(null, w[1], w.Skip(2).ToArray());
                break;
            default:
                throw new Exception("unknown command " + w[0]);
        }
    }

    static string[] Split(string line)
    {
        List<string> words = new List<string>();
        for (int i = 0; i < line.Length; i++)
        {
            if (line[i] == ' ')
                continue;
            int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOf(' ', i);
            if (end < 0)
                end = line.Length;
            words.Add(line[i] == '"' ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
            i = end;
        }
        return words.ToArray();
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null)
            throw new Exception("no active object at " + path);
        return go;
    }

    static Type FindType(string name)
    {
        return PrefabParser.FindType(name) ?? throw new Exception("no type " + name);
    }

    // "Type.Member" -> the type and the member name.
    static Type TypeOf(string typeAndMember, out string member)
    {
        int dot = typeAndMember.LastIndexOf('.');
        member = typeAndMember.Substring(dot + 1);
        return FindType(typeAndMember.Substring(0, dot));
    }

    static Component Get(GameObject go, Type type)
    {
        return go.GetComponent(type) ?? throw new Exception(go.name + " has no " + type.Name);
    }

    static void Set(GameObject go, string typeAndMember, string text)
    {
        Type type = TypeOf(typeAndMember, out string name);
        Component c = Get(go, type);
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, All | BindingFlags.DeclaredOnly);
            PropertyInfo p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
            if (f != null)
                f.SetValue(c, PrefabParser.ParseValue(text, f.FieldType, go.transform));
            else if (p != null)
                p.SetValue(c, PrefabParser.ParseValue(text, p.PropertyType, go.transform));
            else
                continue;
            return;
        }
        throw new Exception(type.Name + " has no member " + name);
    }

    static void Call(GameObject go, string typeAndMethod, string[] args)
    {
        Type type = TypeOf(typeAndMethod, out string name);
        MethodInfo m = null;
        for (Type t = type; t != null && m == null; t = t.BaseType)
            m = t.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && Fits(x, args.Length));
        if (m == null)
            throw new Exception(type.Name + " has no method " + name + " taking " + args.Length + " arguments");
        object target = null;
        if (go != null)
            target = Get(go, type);
        else if (!m.IsStatic)
            target = Instance(type);
        object result = m.Invoke(target, Convert(m.GetParameters(), args));
        if (m.ReturnType != typeof(void))
            Console.WriteLine("= " + result);
    }

    static bool Fits(MethodInfo m, int count)
    {
        ParameterInfo[] ps = m.GetParameters();
        bool rest = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute));
        int required = ps.Count(p => !p.HasDefaultValue) - (rest ? 1 : 0);
        return count >= required && (rest || count <= ps.Length);
    }

    static object Instance(Type type)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            PropertyInfo p = t.GetProperty("Instance", All | BindingFlags.DeclaredOnly);
            FieldInfo f = t.GetField("Instance", All | BindingFlags.DeclaredOnly);
            if (p != null && p.GetMethod.IsStatic)
                return p.GetValue(null);
            if (f != null && f.IsStatic)
                return f.GetValue(null);
        }
        throw new Exception(type.Name + " has no static Instance");
    }

    static object[] Convert(ParameterInfo[] ps, string[] args)
    {
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type t = ps[i].ParameterType;
            if (i == ps.Length - 1 && ps[i].IsDefined(typeof(ParamArrayAttribute)))
                values[i] = args.Skip(i).Cast<object>().ToArray();
            else if (i >= args.Length)
                values[i] = ps[i].DefaultValue;
            else if (t == typeof(string))
                values[i] = args[i];
            else if (t.IsEnum)
                values[i] = Enum.Parse(t, args[i], true);
            else if (t.IsPrimitive)
                values[i] = System.Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
            else
                values[i] = PrefabParser.ParseValue(args[i], t, null);
        }
        return values;
    }

    static void Show(Transform root)
    {
        if (root != null)
            Show(root, 0);
        else
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                Show(t, 0);
        foreach (string label in GUI.LastLabels)
            Console.WriteLine("label: " + label);
    }

    static void Show(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        if (!go.activeInHierarchy)
            return;
        string s = new string(' ', depth * 2) + go.name;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Text text)
                s += " Text \"" + text.text.Replace("\n", "\\n") + "\"";
            if (c is Image img)
                s += " Image(" + (img.sprite != null ? img.sprite.name : "none") + (img.enabled ? "" : ", disabled") + ")";
            if (c is Slider sl)
                s += " Slider(" + sl.value.ToString(CultureInfo.InvariantCulture) + ")";
            if (c is Selectable sel)
                s += (c is Button ? " Button" : "") + (sel.interactable ? "" : " (not interactable)");
            if (c is CanvasGroup g)
                s += " CanvasGroup(alpha " + g.alpha.ToString(CultureInfo.InvariantCulture) + ")";
            if (c is Rigidbody2D rb)
                s += " Rigidbody2D(position " + rb.position + ", velocity " + rb.velocity + ")";
        }
        Console.WriteLine(s);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), depth + 1);
    }
}
