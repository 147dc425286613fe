// Stand-in for the SimpleJSON library: read-only JSON nodes, parsed by System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON {
    public static class JSON {
        public static JSONNode Parse(string aJSON) {
            return JSONNode.Parse(aJSON);
        }
    }

    /// <summary>A JSON value; a missing key or index gives null.</summary>
    public class JSONNode {
        protected readonly JsonElement element;

        protected JSONNode(JsonElement element) {
            this.element = element;
        }

        /// <summary>Null for an empty text.</summary>
        public static JSONNode Parse(string aJSON) {
            return string.IsNullOrWhiteSpace(aJSON) ? null : Wrap(JsonSerializer.Deserialize<JsonElement>(aJSON));
        }

        static JSONNode Wrap(JsonElement e) {
            return e.ValueKind == JsonValueKind.Array ? new JSONArray(e) : new JSONNode(e);
        }

        public JSONNode this[string aKey] {
            // This gives null for a missing key, where SimpleJSON gives a lazy-creator node that
            // still compares equal to null.
            get { return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out JsonElement e) ? Wrap(e) : null; }
        }

        public JSONNode this[int aIndex] {
            get { return aIndex >= 0 && aIndex < Count && element.ValueKind == JsonValueKind.Array ? Wrap(element[aIndex]) : null; }
        }

        public int Count {
            get {
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;
            }
        }

        /// <summary>A string's text, or the JSON text of any other value.</summary>
        public string Value {
            // Here an object or array gives its JSON text, while in SimpleJSON their Value has no
            // text.
            get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); }
        }

        public JSONArray AsArray {
            get { return this as JSONArray; }
        }

        public float AsFloat {
            get { return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f; }
        }

        public static implicit operator string(JSONNode d) {
            return d == null ? null : d.Value;
        }

        /// <summary>The node's JSON text (a string keeps its quotes).</summary>
        public override string ToString() {
            return element.GetRawText();
        }
    }

    public class JSONArray : JSONNode {
        internal JSONArray(JsonElement element) : base(element) { }

        public IEnumerator<JSONNode> GetEnumerator() {
            for (int i = 0; i < Count; i++) {
                yield return this[i];
            }
        }
    }
}
