// Replacement for the SimpleJSON library (namespace SimpleJSON), parsing with System.Text.Json.
// Kept as the game's callers use it: a missing key (or an index out of range) gives a node that
// compares equal to null, whose Value is "" and whose AsInt/AsBool are 0/false, and that can be
// indexed further; (string)node is null for a missing key or a JSON null, else Value; a JSON
// null node also compares equal to null; AsBool is true for "true", false for "false", otherwise
// true for any non-empty value (as SimpleJSON: send booleans, not 0/1); ToString() is the node's
// JSON text (a string node gives its quoted, escaped text). Parse gives null for empty or
// malformed text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON)) return null;
            try
            {
                using (JsonDocument d = JsonDocument.Parse(aJSON, options)) return JSONNode.From(d.RootElement);
            }
            catch (JsonException e)
            {
                UnityEngine.Debug.LogWarning("JSON Parse: " + e.Message);
                return null;
            }
        }
    }

    public abstract class JSONNode
    {
        /// <summary>
        /// Nodes here are read-only: no indexer has a setter, while SimpleJSON lets callers assign
        /// through its indexers.
        /// </summary>
        public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(); } }
        public virtual JSONNode this[int aIndex] { get { return new JSONLazyCreator(); } }
        public virtual string Value { get { return ""; } }
        public virtual int Count { get { return 0; } }
        public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

        public virtual double AsDouble
        {
            get { return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0.0; }
        }
        public virtual int AsInt
        {
            get { return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : (int)AsDouble; }
        }
        public virtual float AsFloat { get { return (float)AsDouble; } }
        public virtual bool AsBool
        {
            get { return bool.TryParse(Value, out bool v) ? v : !string.IsNullOrEmpty(Value); }
        }
        public virtual JSONArray AsArray { get { return this as JSONArray; } }
        public virtual JSONObject AsObject { get { return this as JSONObject; } }

        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b)) return true;
            bool aNull = ReferenceEquals(a, null) || a is JSONNull || a is JSONLazyCreator;
            bool bNull = ReferenceEquals(b, null) || b is JSONNull || b is JSONLazyCreator;
            return aNull ? bNull : a.Equals(b);
        }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
        public override int GetHashCode() { return base.GetHashCode(); }

        internal static JSONNode From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var o = new JSONObject();
                    foreach (JsonProperty p in e.EnumerateObject()) o.Set(p.Name, From(p.Value));
                    return o;
                case JsonValueKind.Array:
                    var a = new JSONArray();
                    foreach (JsonElement x in e.EnumerateArray()) a.list.Add(From(x));
                    return a;
                case JsonValueKind.String: return new JSONString(e.GetString());
                case JsonValueKind.Number: return new JSONNumber(e.GetRawText());
                case JsonValueKind.True: return new JSONBool(true);
                case JsonValueKind.False: return new JSONBool(false);
                default: return new JSONNull();
            }
        }

        internal static string Quote(string s)
        {
            var b = new StringBuilder("\"");
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': b.Append("\\\""); break;
                    case '\\': b.Append("\\\\"); break;
                    case '\n': b.Append("\\n"); break;
                    case '\r': b.Append("\\r"); break;
                    case '\t': b.Append("\\t"); break;
                    case '\b': b.Append("\\b"); break;
                    case '\f': b.Append("\\f"); break;
                    default:
                        if (c < ' ') b.Append("\\u").Append(((int)c).ToString("x4")); else b.Append(c);
                        break;
                }
            }
            return b.Append('"').ToString();
        }
    }

    public class JSONObject : JSONNode
    {
        readonly List<string> order = new List<string>();
        readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

        internal void Set(string key, JSONNode value)
        {
            if (!dict.ContainsKey(key)) order.Add(key);
            dict[key] = value;
        }
        public override JSONNode this[string aKey] { get { return aKey != null && dict.TryGetValue(aKey, out JSONNode n) ? n : new JSONLazyCreator(); } }
        public override JSONNode this[int aIndex] { get { return aIndex >= 0 && aIndex < order.Count ? dict[order[aIndex]] : new JSONLazyCreator(); } }
        public override int Count { get { return order.Count; } }
        public override IEnumerable<JSONNode> Childs { get { return order.Select(k => dict[k]); } }
        public IEnumerable<string> keys { get { return order; } }
        public override string ToString() { return "{" + string.Join(",", order.Select(k => Quote(k) + ":" + dict[k].ToString())) + "}"; }
    }

    public class JSONArray : JSONNode, IEnumerable<JSONNode>
    {
        internal readonly List<JSONNode> list = new List<JSONNode>();

        public override JSONNode this[int aIndex] { get { return aIndex >= 0 && aIndex < list.Count ? list[aIndex] : new JSONLazyCreator(); } }
        public override int Count { get { return list.Count; } }
        public override IEnumerable<JSONNode> Childs { get { return list; } }
        public IEnumerator<JSONNode> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
        public override string ToString() { return "[" + string.Join(",", list) + "]"; }
    }

    public class JSONString : JSONNode
    {
        readonly string data;
        public JSONString(string aData) { data = aData; }
        public override string Value { get { return data; } }
        public override string ToString() { return Quote(data); }
    }

    public class JSONNumber : JSONNode
    {
        readonly string raw;
        internal JSONNumber(string raw) { this.raw = raw; }
        public override string Value { get { return raw; } }
        public override string ToString() { return raw; }
    }

    public class JSONBool : JSONNode
    {
        readonly bool data;
        public JSONBool(bool aData) { data = aData; }
        public override string Value { get { return data ? "true" : "false"; } }
        public override bool AsBool { get { return data; } }
        public override string ToString() { return Value; }
    }

    public class JSONNull : JSONNode
    {
        public override string Value { get { return "null"; } }
        public override bool AsBool { get { return false; } }
        public override string ToString() { return "null"; }
    }

    /// <summary>What a missing key or index gives: equal to null, empty, and indexable further.</summary>
    internal class JSONLazyCreator : JSONNode
    {
        /// <summary>
        /// The new array (or object, below) is not stored under the missing key, unlike SimpleJSON,
        /// where the lazy creator adds it to its parent node.
        /// </summary>
        public override JSONArray AsArray { get { return new JSONArray(); } }
        public override JSONObject AsObject { get { return new JSONObject(); } }
        public override string ToString() { return ""; }
    }
}
