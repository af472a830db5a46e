// Stand-in for the rest of the SimpleJSON library that src/SimpleJSON/JSONArray.cs extends: the
// node base class, the placeholder for missing entries and the binary tags.
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array = 1
    }

    public class JSONNode
    {
        public virtual JSONNode this[int aIndex] { get { return null; } set { } }
        public virtual JSONNode this[string aKey] { get { return null; } set { } }
        public virtual int Count { get { return 0; } }
        public virtual void Add(string aKey, JSONNode aItem) { }
        public virtual JSONNode Remove(int aIndex) { return null; }
        public virtual JSONNode Remove(JSONNode aNode) { return aNode; }
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }
        public virtual string ToString(string aPrefix) { return ToString(); }
        public virtual void Serialize(BinaryWriter aWriter) { }
    }

    // Stands for an entry that is not there; it prints as nothing.
    public class JSONLazyCreator : JSONNode
    {
        public JSONLazyCreator(JSONNode aNode) { }
        public override string ToString() { return ""; }
    }
}
