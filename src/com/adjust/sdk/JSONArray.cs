/*
 * Implements the array node of a JSON tree as an ordered list of child nodes. Out-of-range reads
 * return a JSONLazyCreator bound to this array instead of null, and out-of-range writes append, so
 * index arguments never throw. Key-based access ignores the key: reads always give a lazy creator
 * and writes append. ToString produces compact or indented text, and Serialize writes a binary
 * form.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace com.adjust.sdk
{
    public class JSONArray : JSONNode, IEnumerable
    {
        private List<JSONNode> m_List = new List<JSONNode>();

        public JSONArray() { }

        public override JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                {
                    return new JSONLazyCreator(this);
                }
                return m_List[aIndex];
            }
            set
            {
                // Any out-of-range index, negative included, appends. For example, setting index
                // 10 on a two-element array stores the value at index 2.
                if (aIndex < 0 || aIndex >= m_List.Count)
                {
                    m_List.Add(value);
                }
                else
                {
                    m_List[aIndex] = value;
                }
            }
        }

        public override JSONNode this[string aKey]
        {
            get
            {
                return new JSONLazyCreator(this);
            }
            set
            {
                m_List.Add(value);
            }
        }

        public override int Count
        {
            get
            {
                return m_List.Count;
            }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        public override JSONNode Remove(int aIndex)
        {
            // An invalid index returns null rather than throwing.
            if (aIndex < 0 || aIndex >= m_List.Count)
                return null;
            JSONNode tmp = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return tmp;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            // The argument is returned whether or not it was present. Only the first matching
            // occurrence is removed.
            m_List.Remove(aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Childs
        {
            get
            {
                foreach (JSONNode N in m_List)
                {
                    yield return N;
                }
            }
        }
        public IEnumerator GetEnumerator()
        {
            foreach (JSONNode N in m_List)
            {
                yield return N;
            }
        }

        public override string ToString()
        {
            string result = "[ ";
            foreach (JSONNode N in m_List)
            {
                // "[ " is two characters long, so the separator is added only once an element has
                // been appended, giving "[ 1, 2 ]".
                if (result.Length > 2)
                    result += ", ";
                result += N.ToString();
            }
            result += " ]";
            return result;
        }

        public override string ToString(string aPrefix)
        {
            string result = "[ ";
            foreach (JSONNode N in m_List)
            {
                if (result.Length > 3)
                    result += ", ";
                result += "\n" + aPrefix + "   ";
                result += N.ToString(aPrefix + "   ");
            }
            result += "\n" + aPrefix + "]";
            return result;
        }

        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            // Layout: the Array tag byte, the element count as a four-byte int, then each child's
            // own serialization in order. A reader needs the count to know how many children
            // follow.
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            for (int i = 0; i < m_List.Count; i++)
            {
                m_List[i].Serialize(aWriter);
            }
        }
    } // End of JSONArray
}
