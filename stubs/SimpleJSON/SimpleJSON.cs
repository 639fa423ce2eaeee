// Replaces the SimpleJSON plugin (old API: JSONNode, JSONArray, JSONClass, JSONData, JSON.Parse); a working replacement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    /// <summary>
    /// Base of every node. Values are kept as strings (JSONData), as in the old SimpleJSON.
    /// Reading a missing key gives a lazy node that compares equal to null and attaches itself
    /// to its parent when it is assigned.
    /// </summary>
    public class JSONNode
    {
        public virtual void Add(string aKey, JSONNode aItem) { }
        public virtual void Add(JSONNode aItem) { Add("", aItem); }

        public virtual JSONNode this[string aKey] { get { return null; } set { } }

        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }

        public virtual JSONNode Remove(JSONNode aNode) { return aNode; }

        public override string ToString() { return "JSONNode"; }

        public virtual int AsInt
        {
            get
            {
                int v;
                // Parsing and formatting use the invariant culture here, where the old SimpleJSON
                // uses the current culture. Reading AsInt or AsFloat of a missing key only gives 0
                // and leaves the parent unchanged; the old SimpleJSON lazy node adds the key with
                // that 0 when it is read.
                return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            get
            {
                float v;
                return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
            }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual JSONArray AsArray { get { return this as JSONArray; } }
        public virtual JSONClass AsObject { get { return this as JSONClass; } }

        public static implicit operator string(JSONNode d)
        {
            return (d == null) ? null : d.Value;
        }

        /// <summary>
        /// Only a lazy node that has not yet created anything counts as null here; in the old
        /// SimpleJSON, a lazy node equals null even after something has been assigned through it.
        /// </summary>
        public static bool operator ==(JSONNode a, object b)
        {
            if ((object)a == null)
                return b == null || IsUnsetLazy(b);
            if (b == null)
                return IsUnsetLazy(a);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        private static bool IsUnsetLazy(object o)
        {
            JSONLazyCreator lazy = o as JSONLazyCreator;
            return (object)lazy != null && (object)lazy.Created == null;
        }

        internal static string Escape(string s)
        {
            if (s == null) return "";
            StringBuilder sb = new StringBuilder(s.Length + 2);
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else
                            sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        internal static string Quote(string s)
        {
            return "\"" + Escape(s) + "\"";
        }

        public static JSONNode Parse(string aJSON)
        {
            return new JSONParser(aJSON).ParseRoot();
        }
    }

    public class JSONArray : JSONNode, IEnumerable
    {
        private List<JSONNode> m_List = new List<JSONNode>();

        public JSONNode this[int aIndex]
        {
            get
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                    return new JSONLazyCreator(this);
                return m_List[aIndex];
            }
            set
            {
                if (aIndex < 0 || aIndex >= m_List.Count)
                    m_List.Add(value);
                else
                    m_List[aIndex] = value;
            }
        }

        public override JSONNode this[string aKey]
        {
            get { return new JSONLazyCreator(this); }
            set { m_List.Add(value); }
        }

        public override int Count { get { return m_List.Count; } }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            m_List.Remove(aNode);
            return aNode;
        }

        public IEnumerator GetEnumerator()
        {
            // This walks a copy of the list, so adding or removing nodes inside a foreach does not
            // throw; the old SimpleJSON iterates the live list.
            foreach (JSONNode n in m_List.ToArray())
                yield return n;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("[");
            for (int i = 0; i < m_List.Count; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append((object)m_List[i] == null ? "null" : m_List[i].ToString());
            }
            sb.Append(']');
            return sb.ToString();
        }
    }

    public class JSONClass : JSONNode, IEnumerable
    {
        // Insertion order is kept, as the saved files list keys in the order they were added.
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
        private List<string> m_Keys = new List<string>();

        public override JSONNode this[string aKey]
        {
            get
            {
                JSONNode n;
                if (aKey != null && m_Dict.TryGetValue(aKey, out n))
                    return n;
                return new JSONLazyCreator(this, aKey);
            }
            set { Add(aKey, value); }
        }

        public override int Count { get { return m_Keys.Count; } }

        public override void Add(string aKey, JSONNode aItem)
        {
            if (string.IsNullOrEmpty(aKey))
                aKey = Guid.NewGuid().ToString();
            if (!m_Dict.ContainsKey(aKey))
                m_Keys.Add(aKey);
            m_Dict[aKey] = aItem;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            foreach (string k in m_Keys)
            {
                if (ReferenceEquals(m_Dict[k], aNode))
                {
                    m_Dict.Remove(k);
                    m_Keys.Remove(k);
                    break;
                }
            }
            return aNode;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (string k in m_Keys.ToArray())
                yield return new KeyValuePair<string, JSONNode>(k, m_Dict[k]);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            for (int i = 0; i < m_Keys.Count; i++)
            {
                if (i > 0) sb.Append(',');
                JSONNode n = m_Dict[m_Keys[i]];
                sb.Append(Quote(m_Keys[i])).Append(':').Append((object)n == null ? "null" : n.ToString());
            }
            sb.Append('}');
            return sb.ToString();
        }
    }

    public class JSONData : JSONNode
    {
        private string m_Data;

        public override string Value
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        public JSONData(string aData) { m_Data = aData; }
        public JSONData(int aData) { AsInt = aData; }

        // Every value is written as a JSON string, as the old SimpleJSON does; numbers read back
        // through AsInt/AsFloat.
        public override string ToString()
        {
            return Quote(m_Data);
        }
    }

    /// <summary>
    /// What reading a missing key or index returns. It equals null until something is assigned
    /// through it; then it adds the new node to its parent (under its key) and acts as that node.
    /// </summary>
    internal class JSONLazyCreator : JSONNode
    {
        private JSONNode m_Node;
        private string m_Key;
        internal JSONNode Created;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
            m_Key = null;
        }

        public JSONLazyCreator(JSONNode aNode, string aKey)
        {
            m_Node = aNode;
            m_Key = aKey;
        }

        /// <summary>
        /// The old SimpleJSON builds a fresh node on every assignment through a lazy reference.
        /// This one keeps Created and reuses it, so repeated writes fill one container. For an
        /// array slot, it takes out the node it added before and appends the new one.
        /// </summary>
        private T Set<T>(T aVal) where T : JSONNode
        {
            if (m_Key == null)
            {
                if ((object)Created != null)
                    m_Node.Remove(Created);
                m_Node.Add(aVal);
            }
            else
            {
                m_Node.Add(m_Key, aVal);
            }
            Created = aVal;
            return aVal;
        }

        private JSONData Data()
        {
            JSONData d = Created as JSONData;
            return d ?? Set(new JSONData(""));
        }

        private JSONArray Array()
        {
            JSONArray a = Created as JSONArray;
            return a ?? Set(new JSONArray());
        }

        private JSONClass Obj()
        {
            JSONClass c = Created as JSONClass;
            return c ?? Set(new JSONClass());
        }

        public override JSONNode this[string aKey]
        {
            get { return (object)Created != null ? Created[aKey] : new JSONLazyCreator(this, aKey); }
            set { Obj()[aKey] = value; }
        }

        public override void Add(JSONNode aItem)
        {
            Array().Add(aItem);
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            Obj().Add(aKey, aItem);
        }

        public override string Value
        {
            get { return (object)Created != null ? Created.Value : ""; }
            set { Data().Value = value; }
        }

        public override int Count { get { return (object)Created != null ? Created.Count : 0; } }

        public override JSONNode Remove(JSONNode aNode) { return (object)Created != null ? Created.Remove(aNode) : aNode; }

        // Reading AsArray/AsObject of a missing key creates that container (so it can be filled).
        public override JSONArray AsArray { get { return (object)Created != null && !(Created is JSONArray) ? null : Array(); } }
        public override JSONClass AsObject { get { return (object)Created != null && !(Created is JSONClass) ? null : Obj(); } }

        public override string ToString()
        {
            return (object)Created != null ? Created.ToString() : "";
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }

    /// <summary>
    /// Reads JSON text. Numbers, true/false and null are kept as their text in a JSONData, as the
    /// old SimpleJSON does. Empty input gives null.
    /// </summary>
    internal class JSONParser
    {
        private readonly string s;
        private int i;

        public JSONParser(string text)
        {
            s = text ?? "";
        }

        public JSONNode ParseRoot()
        {
            SkipWs();
            if (i >= s.Length)
                return null;
            JSONNode n = ParseValue();
            SkipWs();
            if (i < s.Length)
                throw Error("unexpected '" + s[i] + "' after the end");
            return n;
        }

        private Exception Error(string what)
        {
            return new Exception("JSON Parse: " + what + " at position " + i);
        }

        private void SkipWs()
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
        }

        private JSONNode ParseValue()
        {
            SkipWs();
            if (i >= s.Length)
                throw Error("unexpected end");
            char c = s[i];
            if (c == '{') return ParseObject();
            if (c == '[') return ParseArray();
            if (c == '"' || c == '\'') return new JSONData(ParseString());
            return new JSONData(ParseToken());
        }

        private JSONClass ParseObject()
        {
            JSONClass obj = new JSONClass();
            i++; // {
            SkipWs();
            if (i < s.Length && s[i] == '}') { i++; return obj; }
            while (true)
            {
                SkipWs();
                if (i >= s.Length) throw Error("unterminated object");
                string key = (s[i] == '"' || s[i] == '\'') ? ParseString() : ParseToken();
                SkipWs();
                if (i >= s.Length || s[i] != ':') throw Error("':' expected");
                i++;
                obj.Add(key, ParseValue());
                SkipWs();
                if (i >= s.Length) throw Error("unterminated object");
                if (s[i] == ',') { i++; continue; }
                if (s[i] == '}') { i++; return obj; }
                throw Error("',' or '}' expected");
            }
        }

        private JSONArray ParseArray()
        {
            JSONArray arr = new JSONArray();
            i++; // [
            SkipWs();
            if (i < s.Length && s[i] == ']') { i++; return arr; }
            while (true)
            {
                arr.Add(ParseValue());
                SkipWs();
                if (i >= s.Length) throw Error("unterminated array");
                if (s[i] == ',') { i++; continue; }
                if (s[i] == ']') { i++; return arr; }
                throw Error("',' or ']' expected");
            }
        }

        private string ParseString()
        {
            char quote = s[i++];
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                if (i >= s.Length) throw Error("unterminated string");
                char c = s[i++];
                if (c == quote) return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (i >= s.Length) throw Error("unterminated string");
                char e = s[i++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        if (i + 4 > s.Length) throw Error("bad \\u escape");
                        sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture));
                        i += 4;
                        break;
                    default: sb.Append(e); break; // \" \\ \/ and anything else as itself
                }
            }
        }

        private string ParseToken()
        {
            int start = i;
            while (i < s.Length && s[i] != ',' && s[i] != ']' && s[i] != '}' && s[i] != ':' && !char.IsWhiteSpace(s[i]))
                i++;
            if (i == start) throw Error("value expected");
            return s.Substring(start, i - start);
        }
    }
}
