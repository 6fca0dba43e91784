// Stand-in for Unity's renderer and device pieces (SpriteRenderer, Mesh, MeshFilter, MeshRenderer, Material, Shader, AudioSource, Handheld, AndroidJavaClass/Object): no drawing; sound, vibration and Java calls are printed.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Mesh : Object
    {
        Vector3[] _vertices = new Vector3[0];
        int[] _triangles = new int[0];
        Vector2[] _uv = new Vector2[0];

        public Vector3[] vertices { get { return _vertices; } set { _vertices = value ?? new Vector3[0]; } }
        public Vector2[] uv
        {
            get { return _uv; }
            set
            {
                if (value != null && value.Length != 0 && value.Length != _vertices.Length)
                    Debug.LogError("Mesh.uv is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                else
                    _uv = value ?? new Vector2[0];
            }
        }

        // As Unity: indices past the vertex array are refused with an error and the triangles are left as they were.
        public int[] triangles
        {
            get { return _triangles; }
            set
            {
                if (value.Any(i => i < 0 || i >= _vertices.Length))
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + value.Length + ", VertexCount: " + _vertices.Length);
                else
                    _triangles = value;
            }
        }

        public void Clear()
        {
            _vertices = new Vector3[0];
            _triangles = new int[0];
            _uv = new Vector2[0];
        }

        /// <summary>
        /// These three do nothing in this stub, unlike Unity, which computes normals, bounds and
        /// tangents from the vertices and triangles.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() { }
        public void RecalculateTangents() { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// A name that matches no shader still gives a new Shader in this stub, unlike Unity, which
        /// returns null.
        /// </summary>
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture2D mainTexture;
        public Color color = Color.white;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetColor(string name, Color value)
        {
            if (name == "_Color")
                color = value;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip c, float volumeScale = 1f)
        {
            if (c != null && !mute)
                Console.WriteLine("AudioSource: play " + c.name + " (volume " + volume * volumeScale + ")");
        }

        /// <summary>
        /// Empty in this stub, unlike Unity, where Stop halts the clip the source is playing.
        /// </summary>
        public void Stop()
        {
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("Handheld: vibrate");
        }
    }

    // Each object is the text of the Java expression that made it; each call prints that text.
    public class AndroidJavaObject
    {
        protected string expr;

        protected AndroidJavaObject()
        {
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            expr = Print("new " + className + "(" + Args(args) + ")");
        }

        public void Call(string method, params object[] args)
        {
            Print(expr + "." + method + "(" + Args(args) + ")");
        }

        public T Call<T>(string method, params object[] args)
        {
            return Value<T>(expr + "." + method + "(" + Args(args) + ")");
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            return Value<T>(expr + "." + method + "(" + Args(args) + ")");
        }

        public T GetStatic<T>(string field)
        {
            return Value<T>(expr + "." + field);
        }

        static string Print(string text)
        {
            Console.WriteLine("AndroidJava: " + text);
            return text;
        }

        static T Value<T>(string text)
        {
            Print(text);
            // Only string and AndroidJavaObject results carry the expression text. Every other
            // type gives its default in this stub, unlike Unity, which returns what the Java call
            // returned.
            object v = typeof(T) == typeof(string) ? text : typeof(T) == typeof(AndroidJavaObject) ? new AndroidJavaObject { expr = text } : null;
            return v == null ? default(T) : (T)v;
        }

        static string Args(object[] args)
        {
            return string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.expr : a is string s ? "\"" + s + "\"" : Convert.ToString(a)));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            expr = className;
        }
    }
}
