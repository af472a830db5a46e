/*
 * JSON array node backed by a list. Integer indexing reads or replaces items, while string keys
 * are ignored, so every keyed add appends. Output comes as compact text, indented text or a binary
 * form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable
    {
        private List<JSONNode> m_List = new List<JSONNode>();
        /// <summary>
        /// Out-of-range reads return a JSONLazyCreator bound to this array instead of throwing.
        /// Out-of-range writes append, so a[5] = x on a two-item list stores x at index 2.
        /// </summary>
        public override JSONNode this[int aIndex] { get { if (aIndex<0 || aIndex >= m_List.Count) return new JSONLazyCreator(this); return m_List[aIndex]; } set { if (aIndex<0 || aIndex >= m_List.Count) m_List.Add(value); else m_List[aIndex] = value; } }
        public override JSONNode this[string aKey] { get { return new JSONLazyCreator(this); } set { m_List.Add(value); } }

        public override int Count { get { return m_List.Count; } }

        public override void Add(string aKey, JSONNode aItem) { m_List.Add(aItem); }

        public override JSONNode Remove(int aIndex)
        {
            // An invalid index returns null and leaves the list unchanged.
            if (aIndex < 0 || aIndex >= m_List.Count) return null;
            JSONNode tmp = m_List[aIndex];
            m_List.RemoveAt(aIndex);
            return tmp;
        }
        public override JSONNode Remove(JSONNode aNode)
        {
            m_List.Remove(aNode);
            return aNode;
        }

        public override IEnumerable<JSONNode> Childs
        {
            get
            {
                foreach (JSONNode N in m_List)
                    yield return N;
            }
        }
        public IEnumerator GetEnumerator()
        {
            foreach (JSONNode N in m_List)
                yield return N;
        }
        public override string ToString()
        {
            string result = "[ ";
            foreach (JSONNode N in m_List)
            {
                // The opening "[ " is exactly 2 characters, so no comma is written before the
                // first item.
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
                // The opening "[ " is 2 characters and every added item makes the string longer
                // than 3, so only the first item gets no leading comma.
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
            // Layout: the Array tag byte, the item count as a 4-byte int, then each item in order.
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            for(int i = 0; i < m_List.Count; i++)
                m_List[i].Serialize(aWriter);
        }
    }
   

}
