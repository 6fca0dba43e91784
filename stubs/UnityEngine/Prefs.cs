// Stand-in for Unity's PlayerPrefs: kept in <persistentDataPath>/playerprefs.txt, one "key<TAB>i|f|s<TAB>value" a line.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Values sit in a dictionary read from the text file on first access and reach disk only when
    /// Save rewrites the whole file. Unlike Unity's PlayerPrefs, no platform store is used, and
    /// Load is an extra internal entry point that rereads the file.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> d;

        static Dictionary<string, object> D { get { return d ?? Load(); } }
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        internal static Dictionary<string, object> Load()
        {
            d = new Dictionary<string, object>();
            if (File.Exists(FilePath))
                foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                {
                    string v = Unescape(p[2]);
                    d[Unescape(p[0])] = p[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                        : p[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                }
            return d;
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, D.Select(kv => Escape(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s")
                + "\t" + Escape(string.Format(CultureInfo.InvariantCulture, "{0}", kv.Value))));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && ++i < s.Length)
                    c = s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i];
                b.Append(c);
            }
            return b.ToString();
        }

        public static int GetInt(string key, int defaultValue = 0) { return D.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return D.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return D.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { D[key] = value; }
        public static void SetFloat(string key, float value) { D[key] = value; }
        public static void SetString(string key, string value) { D[key] = value; }
        public static bool HasKey(string key) { return D.ContainsKey(key); }
        public static void DeleteKey(string key) { D.Remove(key); }
        public static void DeleteAll() { D.Clear(); }
    }
}
