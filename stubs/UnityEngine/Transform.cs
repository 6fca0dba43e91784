// Stand-in for Unity's UnityEngine.Transform and RectTransform: hierarchy, position and scale (no rotation).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Positions combine only each parent's offset and scale, with none of the rotation Unity
    /// applies, and dividing by a zero scale gives 0. SetAsLastSibling does nothing on a root
    /// object, while Unity also reorders scene roots.
    /// </summary>
    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.ToWorld(localPosition); }
            set { localPosition = _parent == null ? value : _parent.ToLocal(value); }
        }

        Vector3 ToWorld(Vector3 p)
        {
            p = Vector3.Scale(p, localScale) + localPosition;
            return _parent == null ? p : _parent.ToWorld(p);
        }

        Vector3 ToLocal(Vector3 p)
        {
            p = (_parent == null ? p : _parent.ToLocal(p)) - localPosition;
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 w = position;
            Link(p);
            if (worldPositionStays)
                position = w;
            go.Sync(true);
        }

        internal void Unlink()
        {
            if (_parent != null)
                _parent.children.Remove(this);
            else
                GameObject.roots.Remove(go);
        }

        internal void Link(Transform p)
        {
            Unlink();
            _parent = p;
            if (p != null)
                p.children.Add(this);
            else
                GameObject.roots.Add(go);
            go.scene = true;
        }

        // Find("") is this transform.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string n in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                if ((t = t.children.Find(c => c.go._name == n)) == null)
                    return null;
            return t;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsLastSibling()
        {
            List<Transform> l = _parent?.children;
            if (l != null)
            {
                l.Remove(this);
                l.Add(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        // The offset from the parent, kept as localPosition (anchors are not modelled).
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
