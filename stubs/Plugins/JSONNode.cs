// Stand-in for the Adjust SDK's SimpleJSON base: JSONNode, a string leaf, JSONLazyCreator and JSONBinaryTag, as JSONArray needs them.
using System.Collections.Generic;
using System.IO;

namespace com.adjust.sdk
{
    public enum JSONBinaryTag
    {
        Array = 1,
        Class = 2,
        Value = 3
    }

    public class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }

        public virtual JSONNode this[string aKey] { get { return null; } set { } }

        public virtual string Value { get { return ""; } set { } }

        public virtual int Count { get { return 0; } }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public void Add(JSONNode aItem)
        {
            Add("", aItem);
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Childs
        {
            get { yield break; }
        }

        public override string ToString()
        {
            return "JSONNode";
        }

        public virtual string ToString(string aPrefix)
        {
            return ToString();
        }

        public virtual void Serialize(BinaryWriter aWriter)
        {
        }

        public static implicit operator JSONNode(string s)
        {
            return new JSONData(s);
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }
    }

    // A string value; ToString quotes it.
    public class JSONData : JSONNode
    {
        private string m_Data;

        public JSONData(string aData)
        {
            m_Data = aData;
        }

        public override string Value { get { return m_Data; } set { m_Data = value; } }

        public override string ToString()
        {
            // Escapes only backslash, quote and newline; SimpleJSON's escape also covers tab,
            // carriage return, backspace and form feed.
            return "\"" + m_Data.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }

        public override string ToString(string aPrefix)
        {
            return ToString();
        }

        public override void Serialize(BinaryWriter aWriter)
        {
            aWriter.Write((byte)JSONBinaryTag.Value);
            aWriter.Write(m_Data);
        }
    }

    // Stands for a missing element: reads as an empty value; the first write puts a new array
    // holding the written node into the node it was read from.
    public class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
        }

        public override JSONNode this[int aIndex]
        {
            get { return new JSONLazyCreator(this); }
            set { Add("", value); }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this); }
            // Writing a key here wraps the value in an array and adds it to the parent under that
            // key. SimpleJSON instead puts the key and value in a new object and adds that under
            // the key the element was read by.
            set { Add(aKey, value); }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            var array = new JSONArray();
            array.Add(aItem);
            if (m_Node != null)
            {
                m_Node.Add(aKey, array);
            }
            m_Node = null;
        }

        public override string ToString()
        {
            return "";
        }
    }
}
