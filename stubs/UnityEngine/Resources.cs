// Stand-in for Unity's Resources and assets (TextAsset, Sprite, Texture2D, AudioClip): files under Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, which loads assets packed into the build, Load reads files under Resources
    /// beside the program, matching names case-insensitively. Sprite, Texture2D and AudioClip
    /// objects here carry no pixel or sound data.
    /// </summary>
    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }

    // A GameObject is parsed from <path>.txt (an inactive template outside the scene); other assets from <path>.<any extension>.
    public static class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object o) && o)
                return o;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            bool prefab = type == typeof(GameObject);
            string file = !Directory.Exists(dir) ? null : Directory.EnumerateFiles(dir, Path.GetFileName(full) + ".*",
                new EnumerationOptions { MatchCasing = MatchCasing.CaseInsensitive }).FirstOrDefault(f => !prefab || f.EndsWith(".txt"));
            if (file == null || !prefab && type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            o = prefab ? PrefabParser.Load(file) : (Object)Activator.CreateInstance(type);
            if (o is TextAsset t)
                t.bytes = File.ReadAllBytes(file);
            o.name = Path.GetFileNameWithoutExtension(file);
            return cache[key] = o;
        }
    }
}
